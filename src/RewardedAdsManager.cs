using System;
using Custom;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Callers set type before ShowAd. Only failure handling reads it, to choose which panel's button
/// shows the error.
/// </summary>
public class RewardedAdsManager : MonoBehaviour
{
    public string AndroidAdUnitID = "ANDROID_AD_UNIT_ID";
    public string IosAdUnitID = "IOS_AD_UNIT_ID";
    public string type = string.Empty;

    public void Start()
    {
        RequestRewardedVideo();
    }
    private void RequestRewardedVideo()
    {
        try
        {
        }
        catch
        {

        }

    }
    public void ShowAd()
    {
        try
        {
        }
        catch 
        {
        }
    }
    /// <summary>
    /// Another video is requested as soon as one closes.
    /// </summary>
    public void OnClosed(object sender, EventArgs args)
    {
        RequestRewardedVideo();
    }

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
