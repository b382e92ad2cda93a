/*
 * Routes mobile ad requests through three networks (an FBAd helper, Google AdMob and Unity Ads)
 * from one persistent scene object, and keeps a shared video cooldown in PlayerPrefs. Awake copies
 * the reward unit id and, on Android, starts FBAd and the Mobile Ads SDK; Start then calls OnInit,
 * which creates the banner, interstitial and rewarded ads once. Failed interstitial and rewarded
 * loads are retried by two polling loops that Update runs every frame. Show calls try FBAd first,
 * then AdMob, and for video fall back to a Unity Ads placement. Unity Ads results are sent to
 * handlers held in static fields.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Globalization;
using GoogleMobileAds.Android;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;

/// <summary>
/// Singleton component: Awake keeps the first instance alive across scene loads and destroys later
/// copies, and Instance finds one in the scene if none is set yet.
/// </summary>
public class CytarenSdk : MonoBehaviour
{
    public const int POS_TOP = 0;
    public const int POS_BTOM = 1;
    public const int TYPE_BIG = 0;
    public const int TYPE_SMALL = 1;
    /// <summary>
    /// Static coin total; in this file only TestPaySuc changes it.
    /// </summary>
    private static int curCoin;
    static int pause_index;
    static int resume_index;
    public string curGamePackage = string.Empty;
    static bool homeAd;
    static bool handAd;
    private static string lastWatchVideoTime = string.Empty;
    private static string watchVideoTimeTag = "watchVideoTime";
    /// <summary>
    /// Video cooldown length in seconds; 3600 gives one hour.
    /// </summary>
    static float collingDownTime = 3600; //1 howour
    static DateTime lastWatchDateTime;
    /// <summary>
    /// Moment the video cooldown ends. InitVideoAd reads it from PlayerPrefs and SetLastWatchTime
    /// writes it.
    /// </summary>
    static DateTime nextWatchDateTime;
    AndroidJavaObject currentActivity;
    AndroidJavaClass jc;
    public static bool IsInitSuc;
    /// <summary>
    /// Static guard so OnInit creates the ad objects only once, even if it is called more than
    /// once.
    /// </summary>
    public static bool IsAdInitDone;
    private static string debug_test = string.Empty;

    [Header("google ad canshu")]
    public string appId;


    [Space(10)]
    public string ad_chaping;
    [Space(10)]
    public string ad_video_jili;
    [Space(10)]
    public string ad_hengfu;

    [Space(10)]
    [Header("unity ad canshu")]
    public string ad_unity_video;

    [Space(10)]
    [Header("fb ad canshu")]
    public string fb_ad_chaping;
    [Space(10)]
    public string fb_ad_video;

    static BannerClient bannerAd = null;

    static InterstitialAd interstitial;
    static BannerView bannerView;
    private GameObject curMoreGameObj;
    static RewardedAd rewardedAd;
    /// <summary>
    /// Callback for the AdMob rewarded video in progress. ShowVideoAd sets it and
    /// HandleUserEarnedReward invokes it.
    /// </summary>
    static Action admobVideoComplete = null;

    /// <summary>
    /// Static copy of ad_video_jili made in Awake, so the static CreateVideoAd can read the unit
    /// id.
    /// </summary>
    static string ad_video;

    public static event Action VideoComplete = null;
    public static event Action<string> PaySuccess;

    public string logInfo
    {
        get
        {
            return _log;
        }
    }










    private string _log = string.Empty;
    private string dev_name = "Sample+Apps+Team";
    public GameObject moregameObj;

    AndroidJavaObject mActivity;
    /// <summary>
    /// Joined with dev_name to open the developer's Google Play page. dev_name already has its
    /// spaces written as plus signs for the query string.
    /// </summary>
    private const string pre_url = "https://play.google.com/store/apps/developer?id=";



    /// <summary>
    /// Arms the interstitial retry loop after a delay, not right away.
    /// </summary>
    void StartRequestAd()
    {
        StartCoroutine(requestAd());
    }

    /// <summary>
    /// After 60 seconds it marks the interstitial as failed with a zero retry count. The next
    /// Update restarts the clock, so UpdateRequestAd's first load comes about 30 seconds later,
    /// roughly 90 seconds after CreateInterstitialAd.
    /// </summary>
    IEnumerator requestAd()
    {
        yield return new WaitForSeconds(60);

        need_request = true;
        request_error = true;
        request_count = 0;
    }

    /// <summary>
    /// Counts one failed attempt. Setting need_request makes the next UpdateRequestAd restart the
    /// 30-second wait.
    /// </summary>
    void AddRequestAd()
    {
        request_count++;
        need_request = true;
    }

    /// <summary>
    /// Called from the AdMob loaded event. It stops retries and resets the failure count.
    /// </summary>
    void RequestSuc()
    {
        request_error = false;
        last_request_time = Time.realtimeSinceStartup;
        request_count = 0;
    }

    /// <summary>
    /// Called from the AdMob failed-to-load event. It flags the error so UpdateRequestAd retries,
    /// and counts the failure.
    /// </summary>
    void RequestFail()
    {
        request_error = true;
        last_request_time = Time.realtimeSinceStartup;
        AddRequestAd();
    }

    /// <summary>
    /// Clears the error flag before loading, so the polling loop waits for the load result and
    /// sends no second request meanwhile.
    /// </summary>
    void RequestAd()
    {
        request_error = false;
        last_request_time = Time.realtimeSinceStartup;
        LoadInterstitialAd();
    }

    /// <summary>
    /// Interstitial retry loop, polled every frame from Update.
    /// </summary>
    void UpdateRequestAd()
    {
        if (need_request)
        {
            need_request = false;
            last_request_time = Time.realtimeSinceStartup;
        }
        float realtime = Time.realtimeSinceStartup;
        // Retries only after a reported failure, with fewer than 10 failures counted, and at least
        // 30 seconds after the last attempt. After three failures in a row, for example, the
        // fourth attempt still goes out 30 seconds after the third.
        if (request_error && request_count < 10 && (realtime - last_request_time > 30))
        {
            last_request_time = Time.realtimeSinceStartup;
            RequestAd();
        }
        else if (request_count == 10)
        {
            request_count = 11;
        }
    }

    bool isFirst = false;

    /// <summary>
    /// State for the interstitial retry loop; see UpdateRequestAd.
    /// </summary>
    bool need_request = false;
    bool request_error = false;
    float last_request_time = 0f;
    int request_count = 0;

    /// <summary>
    /// Static copy of the interstitial retry state, used for the AdMob rewarded video so the static
    /// video callbacks can reach it.
    /// </summary>
    static bool video_need_request = false;
    static bool video_request_error = false;
    static float video_last_request_time = 0f;
    static int video_request_count = 0;

    /// <summary>
    /// Marks the video as failed with a zero count. The next VideoUpdateRequestAd restarts the
    /// clock, and a load follows 30 seconds later.
    /// </summary>
    void VideoStartRequestAd()
    {
        video_need_request = true;
        video_request_error = true;
        video_request_count = 0;
    }

    static void VideoAddRequestAd()
    {
        video_request_count++;
        video_need_request = true;
    }

    static void VideoRequestSuc()
    {
        video_request_error = false;
        video_last_request_time = Time.realtimeSinceStartup;
        video_request_count = 0;
    }

    static void VideoRequestFail()
    {
        video_request_error = true;
        video_last_request_time = Time.realtimeSinceStartup;
        VideoAddRequestAd();
    }

    /// <summary>
    /// Same as RequestAd, for the rewarded video. It assumes CreateVideoAd has already set
    /// rewardedAd.
    /// </summary>
    static void VideoRequestAd()
    {
        video_request_error = false;
        video_last_request_time = Time.realtimeSinceStartup;
        LoadAdmobVideoAd();
    }

    /// <summary>
    /// Video retry loop, with the same rules as UpdateRequestAd: at most 10 failed attempts, 30
    /// seconds apart.
    /// </summary>
    void VideoUpdateRequestAd()
    {
        if (video_need_request)
        {
            video_need_request = false;
            video_last_request_time = Time.realtimeSinceStartup;
        }
        float realtime = Time.realtimeSinceStartup;
        if (video_request_error && video_request_count < 10 && (realtime - video_last_request_time > 30))
        {
            video_last_request_time = Time.realtimeSinceStartup;
            VideoRequestAd();
        }
        else if (video_request_count == 10)
        {
            video_request_count = 11;
        }
    }


    /// <summary>
    /// Each call adds a new copy of the more-games prefab to the scene, and OnInit calls it every
    /// time, not just once.
    /// </summary>
    private void InitMoreGame()
    {
        if (moregameObj != null)
        {
            curMoreGameObj = GameObject.Instantiate(moregameObj);
        }
    }


    #region public method

    /// <summary>
    /// 展示Banner广告
    /// </summary>
    public void ShowBannerAd()
    {
        // Creates a top banner if none exists yet, so Show always has a banner to act on.
        if (bannerView == null)
        {
            CreateBannerAd(AdPosition.Top);
        }
        bannerView.Show();
    }
    /// <summary>
    /// 展示插屏广告
    /// </summary>
    public void ShowInterstitial()
    {
        ShowAdmobInterstitialAd();
    }
    public void RateApp()
    {
        MoreGames.RateCurApp();
    }
    public void OpenMoreGame()
    {
        Application.OpenURL(pre_url + dev_name);
    }
    public void CloseMoreGame()
    {
    }
    public void OnQuitGame()
    {
        QuitGameNormal.Instance.ShowUI();
    }
    public void CloseQuitGame()
    {
        QuitGameNormal.Instance.UnShowUI();
    }

    #endregion


    public void OnInit()
    {
        // Videos are set up before the banner and interstitial. Ads are created only on the first
        // call, but the more-games object is created on every call.
        if (!IsAdInitDone)
        {
            IsAdInitDone = true;
            InitVideoAd();
            InitAd();
        }

        InitMoreGame();
    }

    public void InitVideoAd()
    {
       // Starts Unity Ads with ad_unity_video as its id and test mode off.
       Advertisement.Initialize(ad_unity_video,false);
        // With no saved value, the cooldown end defaults to now, so IsCoolingDownOver turns true
        // right after the first start. The invariant culture matches the format SetLastWatchTime
        // writes.
        nextWatchDateTime = DateTime.Parse(PlayerPrefs.GetString(watchVideoTimeTag, DateTime.Now.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);
        
        CreateVideoAd();
    }

    public void TestVideoSuc()
    {
    }

    public void OnAdFailedToLoad(object sender, EventArgs e){
        RequestFail();
    }

    void OnAdLoaded(object sender, EventArgs e){
        RequestSuc();
    }

    /// <summary>
    /// After a close the old interstitial object is replaced, and a load is sent at once instead of
    /// waiting for the delayed retry loop.
    /// </summary>
    public void OnAdClosed(object sender, EventArgs e){
        CreateInterstitialAd();
        RequestAd();
    }

    /// <summary>
    /// Each close builds a new rewarded ad, which then loads itself.
    /// </summary>
    public static void OnVideoAdClose(object sender, EventArgs e)
    {
        CreateVideoAd();
    }

    public static void OnVideoAdLoaded(object sender, EventArgs e)
    {
        VideoRequestSuc();
    }

    /// <summary>
    /// Runs whatever completion callback ShowVideoAd stored last; the reward type and amount are
    /// only logged.
    /// </summary>
    public static void HandleUserEarnedReward(object sender, Reward args)
    {
        string t = args.Type;
        double amount = args.Amount;
        MonoBehaviour.print("HandleRewardedAdRewarded event received for "
                                    + amount.ToString() + " " + t);
        if (admobVideoComplete != null)
        {
            admobVideoComplete();
        }
    }

    static void OnVideoAdFailedToLoad(object sender, EventArgs args)
    {
        VideoRequestFail();
    }


    /// <summary>
    //////////admob
    /// //////
    /// </summary>


    static void CreateVideoAd()
    {
        // A new RewardedAd object is built on each call, replacing the previous one.
        rewardedAd = new RewardedAd(ad_video);

        // Removing each handler before adding it keeps it from being attached twice.
        rewardedAd.OnAdLoaded -= OnVideoAdLoaded;
        rewardedAd.OnAdLoaded += OnVideoAdLoaded;

        rewardedAd.OnAdFailedToLoad -= OnVideoAdFailedToLoad;
        rewardedAd.OnAdFailedToLoad += OnVideoAdFailedToLoad;

        rewardedAd.OnAdClosed -= OnVideoAdClose;
        rewardedAd.OnAdClosed += OnVideoAdClose;

        rewardedAd.OnUserEarnedReward -= HandleUserEarnedReward;
        rewardedAd.OnUserEarnedReward += HandleUserEarnedReward;
        // Sends the first load right away; failures go through VideoRequestFail to the retry loop.
        VideoRequestAd();
    }

    static void LoadAdmobVideoAd()
    {
        AdRequest request = new AdRequest.Builder().Build();
        rewardedAd.LoadAd(request);
    }

    static void PlayAdmobVideoAd()
    {
        // If no video is loaded it sends a new load instead of showing anything, so the caller's
        // request is dropped.
        if (rewardedAd.IsLoaded())
        {
            rewardedAd.Show();
        }
        else
        {
            VideoRequestAd();
        }
    }

    private void CreateBannerAd(AdPosition _adPos)
    {
        // Each call makes a new BannerView and loads it at once.
        bannerView = new BannerView(ad_hengfu, AdSize.Banner, _adPos);

        AdRequest request = new AdRequest.Builder().Build();
        bannerView.LoadAd(request);
    }

    public void LoadBannerAd()
    {
        // This request is used only when a banner already exists; CreateBannerAd builds its own.
        var request = new AdRequest.Builder();

        AdRequest adRequest = request.Build();

        // Load the biner with the request.
        if (bannerView == null)
        {
            CreateBannerAd(AdPosition.Top);
        }
        else
        {
            bannerView.LoadAd(adRequest);
        }
    }

    public void HideBannerAd()
    {
        if (bannerView != null)
        {
            bannerView.Hide();
        }
    }

    void CreateInterstitialAd()
    {
        // Handlers are attached before StartRequestAd, so the load results reach RequestSuc and
        // RequestFail.
        interstitial = new InterstitialAd(ad_chaping);
        // Called when the ad is closed.
        interstitial.OnAdClosed -= OnAdClosed;
        interstitial.OnAdClosed += OnAdClosed;

        interstitial.OnAdLoaded -= OnAdLoaded;
        interstitial.OnAdLoaded += OnAdLoaded;

        interstitial.OnAdFailedToLoad -= OnAdFailedToLoad;
        interstitial.OnAdFailedToLoad += OnAdFailedToLoad;
        
        StartRequestAd();
    }

    void LoadInterstitialAd()
    {
        AdRequest request = new AdRequest.Builder().Build();
        // load the interstitial with the request.
        interstitial.LoadAd(request);
    }

    void ShowAdmobInterstitialAd()
    {
        // FBAd.ShowInterstitial returns whether it handled the request; AdMob is tried only when
        // it returns false.
        if (FBAd.Instance.ShowInterstitial())
        {

        }
        else
        {
            if (interstitial.IsLoaded())
            {
                interstitial.Show();
            }
            else
            {
                // Nothing is shown on this path; it only sends a load so that a later call can
                // succeed.
                RequestAd ();
            }
        }
    }






    public static void PlayVideo(Action _videoComplete = null)
    {
        ShowVideoAd(_videoComplete);
    }

    string adTag()
    {
        string retStr = string.Empty;
        // retStr is always empty here, so the method always returns "default".
        if (retStr == null || retStr.Trim().Length == 0)
        {
            retStr = "default";
        }
        return retStr;
    }


    private static CytarenSdk _instance;
    public static CytarenSdk Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(CytarenSdk)) as CytarenSdk;
            }

            return _instance;
        }
    }

    void Awake()
    {
        name = "CytarenSdk";

        // A second instance destroys its own object, and the first stays the singleton.
        if (_instance != null && _instance != this)
        {
            Destroy(gameObject);
        }
        else
        {
            _instance = this;
            DontDestroyOnLoad(this);
        }
        // Set before Start runs OnInit, so CreateVideoAd sees the unit id.
        ad_video = ad_video_jili;
        if (Application.platform == RuntimePlatform.Android)
        {
            FBAd.Instance.Init();
            MobileAds.Initialize(appId);
        }
    }

    void InitAd()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            CreateBannerAd(AdPosition.Top);
            CreateInterstitialAd();
            FBAd.Instance.LoadInterstitialAd(gameObject, fb_ad_chaping);
            FBAd.Instance.LoadVideoAd(gameObject, fb_ad_video);
        }
    }


    /// <summary>
    /// Ready if the Unity Ads "rewardedVideo" placement is ready or the AdMob video is loaded. FBAd
    /// is not checked here, although ShowVideoAd tries it first.
    /// </summary>
    public static bool IsVideoReady()
    {
        if (IsReady("rewardedVideo"))
        {
            return true;
        }
        else
        {
            if (rewardedAd != null && rewardedAd.IsLoaded())
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }


    public bool IsInterstitialAdReady()
    {
        if (FBAd.Instance.IsInterstitialAdReady())
        {
            return true;
        }
        else
        {
            if (interstitial != null && interstitial.IsLoaded())
            {
                return true;
            }
            else
            {
                // Side effect: a not-ready check sends a new interstitial load.
                if (interstitial != null)
                {
                    RequestAd ();
                }
                return false;
            }
        }

    }

    public void ShowInterstitialAndVideoAd()
    {
        // Prefers a video when one is ready and falls back to an interstitial otherwise.
        if (IsVideoReady())
        {
            CytarenSdk.PlayVideo();
        }
        else
        {
            ShowInterstitial();
        }
    }

    public void CloseBanner()
    {
        HideBannerAd();
    }

    public void OnExit()
    {
    }

    void VideoSuc() {
        Debug.Log ("Video Suc!!!");
    }

    public void ToastTextTest(string _text) {
        if (currentActivity != null)
        {
            currentActivity.CallStatic("ToastText", _text);
        }
    }

    void OnDestroy()
    {
        Debug.Log("destroy ad.............");
    }

    private float curTime;
    const int AD_DURATION = 120;
 

    void OnGUI()
    {
    }

    void Start()
    {
        OnInit();
    }

    public void TestPaySuc(string _id)
    {
        // Adds 100 per call; the total lives in a static field, so it is not saved between runs.
        curCoin += 100;
        showToast("get total coin===" + curCoin);
    }

    void Update()
    {
        // Both ad retry loops are polled every frame.
        UpdateRequestAd();
        VideoUpdateRequestAd();
    }

    public static void showToast(string msg)
    {
        // Does nothing on platforms other than Android.
        if (Application.platform != RuntimePlatform.Android)
            return;

        AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject mContext = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        // Android toasts must be made on the UI thread, so the call is posted through
        // runOnUiThread on the current activity.
        mContext.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            using (AndroidJavaClass ajc = new AndroidJavaClass("android.widget.Toast"))
            {
                // Duration 1 is Toast.LENGTH_LONG.
                AndroidJavaObject toast = ajc.CallStatic<AndroidJavaObject>("makeText", mContext, msg, 1);
                toast.Call("show");
            }
        }));
    }

    #region public properties

    /// <summary>
    /// Gets a value indicating whether an ad is showing.
    /// </summary>
    /// <value>True if a ad is showing; otherwise, false.</value>
    public static bool isShowing { get { return Advertisement.isShowing; } }

    /// <summary>
    /// Gets a value indicating whether the Ads service or a third-party ads service is available.
    /// </summary>
    /// <value>True if the service is supported; otherwise, false.</value>
    public static bool isSupported { get { return Advertisement.isSupported; } }
	/// <summary>
	/// Gets a value indicating whether the Advertisement service is initialized.
	/// </summary>
	/// <value>True if the service is initialized; otherwise, false.</value>
	public static bool isInitialized { get { return Advertisement.isInitialized; } }
    #endregion


    public static bool IsReady()
    {
        return IsReady(null);
    }

    public static bool IsReady(string zoneID)
    {
        // Empty strings are changed to null, which Unity Ads reads as the default placement.
        if (String.IsNullOrEmpty(zoneID))
            zoneID = null;
        return Advertisement.IsReady(zoneID);
    }


    public static void ShowVideoAd(Action handleFinished)
    {
        // FBAd gets first try; the callback is handed to FBAd only when it accepted the show.
        if (FBAd.Instance.ShowRewardedVideo())
        {
            FBAd.videoComplete = handleFinished;
        }
        else {
            // If the AdMob video is loaded it is shown, and the callback runs when the reward
            // event arrives.
            if (rewardedAd != null && rewardedAd.IsLoaded())
            {
                Debug.Log("admob AD ShowRewardedVideo...1111111.");
                PlayAdmobVideoAd();
                admobVideoComplete = handleFinished;
            }
            else
            {
                Debug.Log("admob AD ShowRewardedVideo...222222.");
                // Before falling back to Unity Ads, a new AdMob load is sent so a later call can
                // use AdMob.
                VideoRequestAd();
                // If no network can play, the user sees a toast and handleFinished is never
                // called.
                if (!IsReady("rewardedVideo"))
                {
                    showToast("Sorry,video is not ready ,please wait !");
                    return;
                }
                Debug.Log("unity AD ShowRewardedVideo...111111.");
                ShowAd("rewardedVideo", handleFinished);
            }
        }
    }

    public static void SetLastWatchTime()
    {
        // Next allowed watch is now plus collingDownTime seconds, stored as text in the invariant
        // culture.
        nextWatchDateTime = DateTime.Now.AddSeconds(collingDownTime);
        PlayerPrefs.SetString(watchVideoTimeTag,
            nextWatchDateTime.ToString(CultureInfo.InvariantCulture));
    }

    public static bool IsCoolingDownOver()
    {
        // True only once the current time is strictly later than the saved end.
        if (DateTime.Compare(DateTime.Now, nextWatchDateTime) > 0)
        {
            return true;
        }
        return false;
    }

    public static string GetCoolingDownTime()
    {
        TimeSpan interval = nextWatchDateTime - DateTime.Now;
        if (interval < TimeSpan.Zero)
        {
            interval = TimeSpan.Zero;
        }
        // Minutes are not wrapped at 60. For example, 90 minutes 5 seconds left gives "90:05", and
        // a past end is clamped to "00:00".
        return string.Format("{0:D2}:{1:D2}", (int)interval.TotalMinutes, interval.Seconds);
    }

    /// <summary>
    /// Calls `Show` on the Ads service, defaulting to the "video" placement if placementId == null.
    /// </summary>
    public static void ShowAd()
    {
        ShowAd(null, null, null, null, null);
    }

    /// <summary>
    /// Calls `Show` on the Ads service, that has a non-default Zone ID like Ad Unit set.
    /// </summary>
    /// <param name="zoneID">The placement ID to request an ad for.</param>
    public static void ShowAd(string zoneID)
    {
        ShowAd(zoneID, null, null, null, null);
    }

    /// <summary>
    /// Request display of an ad from the "video" placement, and call a function when the ad is completed.
    /// </summary>
    /// <param name="handleFinished">A callback function you specify to execute when the ad completes.</param>
    public static void ShowAd(string zoneID, Action handleFinished)
    {
        ShowAd(zoneID, handleFinished, null, null, null);
    }

    /// <summary>
    /// Request display of an ad from a particular placement and call a function when the ad completes.
    /// </summary> 
    /// <param name="zoneID">The placement ID to request an ad for, or `null` for the default placement.</param>
    /// <param name="handleFinished">A callback function you specify to execute when the ad completes.</param>
    public static void ShowAd(string zoneID, Action handleFinished, Action handleSkipped, Action handleFailed, Action onContinue)
    {
        // Empty zone ids go to the default placement.
        if (String.IsNullOrEmpty(zoneID))
            zoneID = null;
        // The handlers are kept in static fields, so each call replaces those of any earlier call,
        // even one still showing.
        _handleFinished = handleFinished;
        _handleSkipped = handleSkipped;
        _handleFailed = handleFailed;
        _onContinue = onContinue;
        // If the placement is not ready, only a warning is logged and no handler is called.
        if (Advertisement.IsReady(zoneID))
            Advertisement.Show(zoneID, new ShowOptions { resultCallback = HandleShowResult });
        else
            Debug.LogWarning(string.Format("Unable to show ad. The ad placement zone {0} is not ready.", ReferenceEquals(zoneID, null) ? "default" : zoneID));
    }

    static Action _handleFinished = null;
    static Action _handleSkipped = null;
    static Action _handleFailed = null;
    static Action _onContinue = null;

    /// <summary>
    /// Runs the handler that matches the result; a missing handler is skipped.
    /// </summary>
    static void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                if (!ReferenceEquals(_handleFinished, null))
                    _handleFinished();
                break;
            case ShowResult.Skipped:
                Debug.LogWarning("The ad was skipped before reaching the end.");
                if (!ReferenceEquals(_handleSkipped, null))
                    _handleSkipped();
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                if (!ReferenceEquals(_handleFailed, null))
                    _handleFailed();
                break;
        }
        // onContinue runs after every result, whichever branch was taken.
        if (!ReferenceEquals(_onContinue, null))
            _onContinue();
    }
}
