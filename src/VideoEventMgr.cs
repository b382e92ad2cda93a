/*
 * Limits rewarded-video events either by a running count or by a cooldown, chosen per component.
 * Both are kept in PlayerPrefs under the tags set in the Inspector. Start loads the saved count
 * and, in cooldown mode, the saved end time. PlayVideoEvent records one event, and the query
 * methods report whether the limit is reached and how much cooldown remains.
 */
using UnityEngine;
using System.Globalization;

public class VideoEventMgr : MonoBehaviour
{
    public enum Event_type{
        TYPE_CISHU,
        TYPE_CD_TIME,
    }
    public Event_type cur_event_tpe;
    public float total_minutes_cd_time;
    public string cdtime_save_tag;
    public int total_cishu;
    public string cishu_save_tag;
    int cur_cishu;
    private System.DateTime nextResetTime;
    // Use this for initialization
    void Start()
    {
        cur_cishu = GetCurCishu();
        if (cur_event_tpe == Event_type.TYPE_CD_TIME)
        {
            // If nothing is saved, the reset time defaults to now, so the cooldown counts as
            // already over.
            nextResetTime = System.DateTime.Parse(PlayerPrefs.GetString(cdtime_save_tag, System.DateTime.Now.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);
        }
    }

    // Update is called once per frame
    void Update()
    {
     }

    public void PlayVideoEvent() 
    {
        if (cur_event_tpe == Event_type.TYPE_CD_TIME)
        {
            // Cooldown mode: the next reset is now plus total_minutes_cd_time; the count is left
            // unchanged.
            nextResetTime = System.DateTime.Now.AddMinutes(total_minutes_cd_time);
            if (string.IsNullOrEmpty(cdtime_save_tag))
            {
                cdtime_save_tag = cdtime_save_tag.ToString();
            }
            PlayerPrefs.SetString(cdtime_save_tag, nextResetTime.ToString(CultureInfo.InvariantCulture));
        }
        else {
            // Count mode: the count goes up by one and is saved at once.
            cur_cishu++;
            if (string.IsNullOrEmpty(cishu_save_tag))
            {
                cishu_save_tag = cishu_save_tag.ToString();
            }
            PlayerPrefs.SetInt(cishu_save_tag, cur_cishu);
        }
    }

    public bool IsCDTimeOver(){
        if (System.DateTime.Compare(System.DateTime.Now, nextResetTime) > 0)
        {
            return true;
        }
        return false;
    }
    public string GetCDTime(){
        System.TimeSpan interval = nextResetTime - System.DateTime.Now;
        if (interval < System.TimeSpan.Zero)
        {
            interval = System.TimeSpan.Zero;
        }
        // Formatted as total minutes and seconds, clamped at "00:00". For example, 75.5 minutes
        // left gives "75:30".
        return string.Format("{0:D2}:{1:D2}", (int)interval.TotalMinutes, interval.Seconds);
    }

    public int GetCurCishu(){
        return PlayerPrefs.GetInt(cishu_save_tag, 0);
    }

    /// <summary>
    /// Requires an exact match. With total_cishu 3, a saved count of 4 returns false.
    /// </summary>
    public bool IsCishuEnough(){
        return GetCurCishu() == total_cishu;
    }
}
