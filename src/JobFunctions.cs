/*
 * Ends a delivery: it shows the autopark UI, pays the reward and XP, clears the job and trailer,
 * and can pay the reward again once after a rewarded ad.
 */
using UnityEngine;
using UnityEngine.UI;

public class JobFunctions : MonoBehaviour
{
    float pay;

    public void ShowParkUi(string part)
    {
        Transform autopark = GameObject.Find("UI").transform.Find("Autopark");
        autopark.gameObject.SetActive(true);
        // "buton", "slider" and "wrong" each show one child. Any other string opens the panel with
        // none of them shown.
        autopark.Find("Bg/Button").gameObject.SetActive(part == "buton");
        autopark.Find("Bg/Slider").gameObject.SetActive(part == "slider");
        autopark.Find("Bg/Wrong").gameObject.SetActive(part == "wrong");
    }

    public void AutoPark(bool isAuto)
    {
        // The pay is the reward scaled by trailer condition. For example, a reward of 1000 with
        // TrailerDamage 0.8 pays 800. The field is kept for DoubleReward.
        pay = Prefs.Job.Reward * Mathf.Clamp01(Prefs.TrailerDamage);
        // Auto-park halves the XP with integer division, so Km 75 gives 37.
        int xp = isAuto ? Prefs.Job.Km / 2 : Prefs.Job.Km;
        Prefs.Money += pay;
        Prefs.MoneyEarnt += pay;
        Prefs.CompetedJobs++;
        Prefs.Xp += xp;
        // XpToLevelUp is subtracted once per level, so one large gain can raise several levels.
        while (Prefs.Xp >= Prefs.XpToLevelUp)
        {
            Prefs.Xp -= Prefs.XpToLevelUp;
            Prefs.Level++;
        }
        FindObjectOfType<RCC_CarControllerV3>().transform.Find("Static").gameObject.SetActive(true);
        Destroy(GameObject.FindWithTag("Trailer"));
        Prefs.IsTrailerContacted = false;
        Prefs.TrailerDamage = 1;
        Prefs.Job.JobID = 0;
        Camera.main.GetComponent<Init>().FinishJob();
        Camera.main.GetComponent<VehicleCameraController>().mouseOrbit.SetTrailer();
        GameObject.Find("UI/DashBoard/BottomBg/CurrentJob").GetComponent<Text>().text = string.Empty;
        if (Prefs.CurrentCity != string.Empty)
        {
            GameObject.Find("Map").transform.Find("Cities/" + Prefs.CurrentCity + "/" + Prefs.CurrentCity + "Repair/Jobs").gameObject.SetActive(true);
        }
        transform.Find("Panel/Reward/Value").GetComponent<Text>().text = TsTools.MoneyStr(pay);
        transform.Find("Panel/Xp/Value").GetComponent<Text>().text = "+" + xp + " XP";
        transform.Find("Panel/Double/Text").GetComponent<Text>().text = "Double";
        transform.Find("Panel/Double").GetComponent<Button>().interactable = true;
        gameObject.SetActive(true);
    }

    public void WatchAd()
    {
        RewardedAdsManager rewarded = GameObject.Find("Assets/Ads/RewardedVideo").GetComponent<RewardedAdsManager>();
        // The type is set before ShowAd so the rewarded manager knows which reward to grant.
        rewarded.type = "Double";
        rewarded.ShowAd();
    }

    public void DoubleReward()
    {
        // This adds the stored pay a second time. Disabling the button limits it to once per
        // payout, and AutoPark turns it back on.
        Prefs.Money += pay;
        Prefs.MoneyEarnt += pay;
        transform.Find("Panel/Reward/Value").GetComponent<Text>().text = TsTools.MoneyStr(pay * 2);
        transform.Find("Panel/Double").GetComponent<Button>().interactable = false;
    }
}
