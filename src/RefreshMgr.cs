using UnityEngine;
using System;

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
        // current culture.
        DateTime resetTime = DateTime.Parse(PlayerPrefs.GetString(resetTag, DateTime.Now.ToString()));
        nextResetTime = resetTime;
        // Resets once today's day-of-year is past the stored date's, or the year is later.
        if ((DateTime.Now.DayOfYear - resetTime.DayOfYear) > 0 || (DateTime.Now.Year - resetTime.Year) > 0)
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
        PlayerPrefs.SetString(resetTag, nextResetTime.ToString());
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
        PlayerPrefs.SetString(nextRefreshTimeTag, nextRefreshTime.ToString());
        PlayerPrefs.SetString(resetTag, nextResetTime.ToString());
        return true;
    }

    /// <summary>
    /// nextRefreshTime is only set by RefreshTimes here. Before the first refresh in a session it
    /// is DateTime.MinValue, so this returns true.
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
        // Hours are dropped. For example, 1h05m10s shows "05:10".
        return string.Format("{0:D2}:{1:D2}", interval.Minutes, interval.Seconds);
    }


}
