using UnityEngine;
using System;
using System.Globalization;

/// <summary>
/// Limits refreshes to totalTimes per period. Each use starts a cooldown of refreshTimeMinutes.
/// </summary>
public class RefreshMgr : MonoBehaviour
{

    public int resetTimesDay;
    public int refreshTimeMinutes;
    int leftTimes;
    public int totalTimes;
    DateTime nextRefreshTime;
    DateTime nextResetTime;

    const string resetTag = "resetTimes";
    const string isResetTag = "isReset";
    const string leftTimesTag = "leftTimes";
    const string nextRefreshTimeTag = "nextRefreshTime";

    private static RefreshMgr _instance;

    public static RefreshMgr Instance
    {
        get
        {
            return _instance;
        }
    }

    /// <summary>
    /// Instance stays null until this Start has run InitTimes.
    /// </summary>
    void Start()
    {
        InitTimes();
        _instance = this;
    }
    // Update is called once per frame
    void Update()
    {

    }

    public void InitTimes()
    {

        // isReset is 0 only before the first ResetTimes, so the first launch fills the counter.
        if (PlayerPrefs.GetInt(isResetTag, 0) == 0)
        {
            ResetTimes();
            return;
        }
        // The stored value is nextResetTime, written with ToString and read back with Parse in the
        // invariant culture.
        DateTime resetTime = DateTime.Parse(PlayerPrefs.GetString(resetTag, DateTime.Now.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);
        nextResetTime = resetTime;
        nextRefreshTime = DateTime.Parse(PlayerPrefs.GetString(nextRefreshTimeTag, DateTime.Now.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);
        // Resets once today is past the stored date's day.
        if (DateTime.Now.Date > resetTime.Date)
        {
            ResetTimes();
        }


    }

    public int GetLeftRefreshTimes()
    {
        // Before anything is saved, this falls back to totalTimes.
        return PlayerPrefs.GetInt(leftTimesTag, totalTimes);
    }

    public void ResetTimes()
    {
        leftTimes = totalTimes;
        nextResetTime = DateTime.Now.AddDays(resetTimesDay);
        PlayerPrefs.SetString(resetTag, nextResetTime.ToString(CultureInfo.InvariantCulture));
        PlayerPrefs.SetInt(isResetTag, 1);
        PlayerPrefs.SetInt(leftTimesTag, leftTimes);
    }

    public bool RefreshTimes()
    {
        leftTimes = GetLeftRefreshTimes();
        // At zero, nothing is decremented or saved.
        if (leftTimes == 0)
        {
            return false;
        }
        leftTimes--;
        PlayerPrefs.SetInt(leftTimesTag, leftTimes);
        nextRefreshTime = DateTime.Now.AddMinutes(refreshTimeMinutes);
        PlayerPrefs.SetString(nextRefreshTimeTag, nextRefreshTime.ToString(CultureInfo.InvariantCulture));
        PlayerPrefs.SetString(resetTag, nextResetTime.ToString(CultureInfo.InvariantCulture));
        return true;
    }

    /// <summary>
    /// nextRefreshTime is set by RefreshTimes and loaded back by InitTimes. Before the first refresh
    /// it is no later than the start, so this returns true.
    /// </summary>
    public bool IsRefreshOver()
    {
        if (DateTime.Compare(DateTime.Now, nextRefreshTime) > 0)
        {
            return true;
        }
        return false;

    }

    public string GetCDTime()
    {
        TimeSpan interval = nextRefreshTime - DateTime.Now;
        if (interval < TimeSpan.Zero)
        {
            interval = TimeSpan.Zero;
        }
        // Hours count as minutes. For example, 1h05m10s shows "65:10".
        return string.Format("{0:D2}:{1:D2}", (int)interval.TotalMinutes, interval.Seconds);
    }


}
