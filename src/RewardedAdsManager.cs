/*
 * Loads and shows one Google Mobile Ads rewarded ad at a time and routes its reward to the game
 * system named by type. A load is requested on Start and again after each close. ShowAd shows the
 * ad only if one is loaded; otherwise it requests a new one and shows nothing, so the player has
 * to tap again. Failed loads disable the matching button until that screen re-enables it.
 */
using System;
using static Custom;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Callers set type before ShowAd. The reward goes to that type's method, and a failed load shows
/// the error on that type's button.
/// </summary>
public class RewardedAdsManager : MonoBehaviour
{
    /// <summary>
    /// Chosen by platform in RequestRewardedVideo; on any platform other than Android or iPhone the
    /// unit id stays empty.
    /// </summary>
    public string AndroidAdUnitID = "ANDROID_AD_UNIT_ID";
    public string IosAdUnitID = "IOS_AD_UNIT_ID";
    /// <summary>
    /// Matched against fixed strings; an unmatched value gives no reward and changes no button on
    /// failure.
    /// </summary>
    public string type = string.Empty;
    private RewardedAd rewardedAd;

    public void Start()
    {
        RequestRewardedVideo();
    }
    /// <summary>
    /// Each call builds a new RewardedAd, subscribes the three handlers and starts a load. Any
    /// exception is swallowed, so callers see no error.
    /// </summary>
    private void RequestRewardedVideo()
    {
        try
        {
            var unitId = string.Empty;
            if (Application.platform == RuntimePlatform.Android)
            {
                unitId = AndroidAdUnitID;
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                unitId = IosAdUnitID;
            }
            rewardedAd = new RewardedAd(unitId);
            rewardedAd.OnAdFailedToLoad += OnAdFailedToLoad;
            rewardedAd.OnAdClosed += OnClosed;
            rewardedAd.OnUserEarnedReward += OnRewarded;
            rewardedAd.LoadAd(new AdRequest.Builder().Build());
        }
        catch
        {

        }

    }
    /// <summary>
    /// Exceptions are swallowed here too, including when no ad object exists yet.
    /// </summary>
    public void ShowAd()
    {
        try
        {
            if (rewardedAd.IsLoaded())
            {
                rewardedAd.Show();
            }
            else
            {
                RequestRewardedVideo();
            }
        }
        catch 
        {
        }
    }
    /// <summary>
    /// Repair and Gas go to the station nearest the truck, the one whose offer is open.
    /// </summary>
    public void OnRewarded(object sender, Reward args)
    {
        if (type == "Rescue")
        {
            GameObject.Find("UI/RescueMenu").GetComponent<RescueTruck>().Rescue(true);
        }
        else if (type == "Repair" || type == "Gas")
        {
            Vector3 truck = FindObjectOfType<RCC_CarControllerV3>().transform.position;
            RepairAndGas station = null;
            foreach (RepairAndGas item in FindObjectsOfType<RepairAndGas>())
            {
                // Keeps the station nearest the truck; the first one found is taken while station
                // is still null.
                if (!station || Vector3.Distance(item.transform.position, truck) < Vector3.Distance(station.transform.position, truck))
                {
                    station = item;
                }
            }
            if (type == "Repair")
            {
                station.Repair(true);
            }
            else
            {
                station.Gas(true);
            }
        }
        else if (type == "GasService")
        {
            GameObject.Find("UI/DashBoard").GetComponent<DashboardButtons>().GasService(true, 0);
        }
        else if (type == "RepairService")
        {
            GameObject.Find("UI/DashBoard").GetComponent<DashboardButtons>().RepairService(true, 0);
        }
        else if (type == "GetJob")
        {
            GameObject.Find("UI/SettingsPanel/Navigation").GetComponent<JobList>().GetJobFromAd(false);
        }
        else if (type == "Double")
        {
            GameObject.Find("UI/JobDone").GetComponent<JobFunctions>().DoubleReward();
        }
    }
    /// <summary>
    /// Starts loading the next ad as soon as the current one closes, so a later ShowAd can find it
    /// loaded.
    /// </summary>
    public void OnClosed(object sender, EventArgs args)
    {
        RequestRewardedVideo();
    }

    /// <summary>
    /// Labels the ad button of the flow named by type "Video Error" and disables it. GasService and
    /// RepairService reuse the RepairGas panel's Watch button. Failed lookups are swallowed by the
    /// catch.
    /// </summary>
    public void OnAdFailedToLoad(object sender, EventArgs args)
    {
        try
        {
            if (type == "Rescue")
            {
                GameObject.Find("UI/RescueMenu/Window/Video/Text").GetComponent<Text>().text = "Video Error";
                GameObject.Find("UI/RescueMenu/Window/Video").GetComponent<Button>().interactable = false;
            }
            else if (type == "Repair" || type == "Gas" || type == "GasService" || type == "RepairService")
            {
                GameObject.Find("UI/RepairGas/Bg/Watch/Text").GetComponent<Text>().text = "Video Error";
                GameObject.Find("UI/RepairGas/Bg/Watch/").GetComponent<Button>().interactable = false;
            }
            else if (type == "GetJob")
            {
                GameObject.Find("UI/SettingsPanel/Navigation/Jobs/Warn/NotOk/Ad/Text").GetComponent<Text>().text = "Video Error";
                GameObject.Find("UI/SettingsPanel/Navigation/Jobs/Warn/NotOk/Ad").GetComponent<Button>().interactable = false;
            }
            else if (type == "Double")
            {
                GameObject.Find("JobDone/Panel/Double/Text").GetComponent<Text>().text = "Video Error";
                GameObject.Find("JobDone/Panel/Double").GetComponent<Button>().interactable = false;
            }
        }
        catch
        {

        }
    }
}
