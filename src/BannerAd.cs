/*
 * Runs a coroutine that ticks once per second and decides when to request a bottom banner through
 * Google Mobile Ads. A request stops the coroutine, and the ad's loaded or failed callback starts
 * it again, so counting pauses while a load is pending. While isShowing is set, the timer counts
 * how long the current banner has been up. After that it counts how long until the next request.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;
public class BannerAd : MonoBehaviour
{
    public string AndroidAdUnitID = "ca-app-pub-0000000000000000/0000000000";

    public string IosAdUnitID = "ca-app-pub-0000000000000000/1111111111";

    public bool SetCustomSize;

    public int width = 320;

    public int height = 50;

    /// <summary>
    /// Counts coroutine ticks, which are about one second each because of shortWait.
    /// </summary>
    private int timer;

    /// <summary>
    /// The first request comes after 30 ticks; every later request uses the 77 set when a banner is
    /// requested.
    /// </summary>
    private int showAfter = 30;

    private int showTime = 45;

    public bool isShowing;

    private bool isRequested;

    /// <summary>
    /// A single wait object that every loop iteration yields.
    /// </summary>
    private readonly WaitForSeconds shortWait = new WaitForSeconds(1f);

    /// <summary>
    /// Keeps the update loop running, and marks whether the coroutine is active so the ad callbacks
    /// restart it only when it has been stopped.
    /// </summary>
    private bool isCorotineActive = true;

    // Use this for initialization
    private void Start()
    {
        StartCoroutine(BannerUpdate());
    }

    private IEnumerator BannerUpdate()
    {
        while (this.isCorotineActive)
        {
            if (this.isShowing)
            {
                if (this.timer >= this.showTime)
                {
                    this.timer = 0;
                    this.isShowing = false;
                    this.isRequested = false;
                }
            }
            else if (this.timer >= this.showAfter && !this.isRequested)
            {
                this.isRequested = true;
                this.isShowing = true;
                // Example: the first request is made at tick 30. After 45 showing ticks the flags
                // clear, and the next request comes 77 ticks later.
                this.showAfter = 77;
                this.timer = 0;
                this.RequestBanner();
            }
            this.timer++;
            yield return shortWait;
        }
    }

    private void RequestBanner()
    {
        try
        {
            // The flag is cleared and the coroutine stopped before the view is built, so that the
            // load callbacks can see it is inactive and restart it.
            isCorotineActive = false;
            StopAllCoroutines();
            // On platforms other than Android and iOS the unit id stays empty.
            var unitId = string.Empty;
            if (Application.platform == RuntimePlatform.Android)
            {
                unitId = AndroidAdUnitID;
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                unitId = IosAdUnitID;
            }
            // Width and height are used only when SetCustomSize is set; otherwise the standard
            // banner size is used.
            var bannerView = new BannerView(unitId, SetCustomSize ? new AdSize(width, height) : AdSize.Banner, AdPosition.Bottom);
            bannerView.OnAdLoaded += OnAdLoaded;
            bannerView.OnAdFailedToLoad += OnAdFailed;
            bannerView.LoadAd(new AdRequest.Builder().Build());
        }
        catch
        {
        }
    }

    private void OnAdLoaded(object sender, EventArgs args)
    {
        // This guard keeps a second coroutine from starting if the callback fires while the loop
        // is already running.
        if (!isCorotineActive)
        {
            StopAllCoroutines();
            isCorotineActive = true;
            StartCoroutine(BannerUpdate());
        }
    }

    private void OnAdFailed(object sender, EventArgs args)
    {
        try
        {
            if (!isCorotineActive)
            {
                StopAllCoroutines();
                isCorotineActive = true;
                StartCoroutine(BannerUpdate());
            }
        }
        catch
        {
        }
    }

    private void OnDisable()
    {
    }
}
