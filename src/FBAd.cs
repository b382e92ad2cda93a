/*
 * Keeps one lazily created instance that holds Audience Network interstitial and rewarded video ad
 * fields with their ids and flags. As shown, Init returns at once on platforms other than Android,
 * the load methods do nothing, and the ready and show methods always return false, so callers
 * always take their "no ad" path.
 */
using System;
using UnityEngine;
using AudienceNetwork;

public class FBAd
{
	private static FBAd _instance = null;

	/// <summary>
	/// Created on the first read and reused after that.
	/// </summary>
	public static FBAd Instance {
		get {
			if (_instance == null) {
				_instance = new FBAd ();
			}

			return _instance;
		}
	}

	private AudienceNetwork.InterstitialAd interstitialAd;
    private GameObject curObj;

    private string inter_ad_id;

    #region inter_logic
    private bool isLoaded;
	private bool didClose;

    private AudienceNetwork.RewardedVideoAd rewardedVideoAd;
    public static System.Action videoComplete;

    private string video_ad_id;
    private bool video_isLoaded;
    private bool video_didClose;



    #endregion

    public void Init()
	{
        if (Application.platform != RuntimePlatform.Android) {
            return;
        }
    }


	public void LoadInterstitialAd (GameObject _obj, string _adId)
	{
    }

	public bool IsInterstitialAdReady() {
		return false;
	}

	public bool ShowInterstitial()
	{
		return false;
	}

    #region video
    public void LoadVideoAd(GameObject _obj, string _ad_id)
    {
    }

    public bool ShowRewardedVideo()
	{
        return false;
    }

    #endregion

}
