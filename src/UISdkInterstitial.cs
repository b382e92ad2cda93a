/*
 * Runs a three-page ad carousel of promoted games inside a panel that also offers Quit, No and
 * More Games buttons. Each time the panel is enabled it makes up three review-count labels and,
 * after a short delay, loads the large images from MoreGames. Every frame UpdateScroll advances a
 * timer, slides the content strip between three positions and sets the static page index. That
 * index then picks the icon, title and review text shown, and the page that download and banner
 * clicks open.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UISdkInterstitial : MonoBehaviour
{
    private static UISdkInterstitial _instance = null;
    [HideInInspector]
    public GameObject thisGame;
    [HideInInspector]
    public GameObject[] sprites;
    [HideInInspector]
    public GameObject[] dots;
    [HideInInspector]
    public GameObject iconObj;
    [HideInInspector]
    public GameObject btnDownload;
    [HideInInspector]
    public GameObject btnClose;
    [HideInInspector]
    public GameObject lable_gameName;
    [HideInInspector]
    public GameObject lable_pinglunNum;
    [HideInInspector]
    public bool isQuit = false;
    private float timer;
    [HideInInspector]
    public GameObject[] bigPic;
    [HideInInspector]
    public string[] bigURL;

    public Transform content;
    public float distance;
    Vector3 contentVec;
    public float time;
    public Image dot1;
    public Image dot2;
    public Image dot3;
    private float bounceFri = 3000;
    private string[] pinglunNum = new string[3];
    public RawImage[] pop_image;
    public RawImage pop_icon;
    public Text pop_name;
    public Text pop_pinglun;
    /// <summary>
    /// Current page, 0 to 2; static, so it is shared by all instances. OnDisable resets it.
    /// </summary>
    public static int _index = 0;

    /// <summary>
    /// Null until the first instance's Start has run.
    /// </summary>
    public static UISdkInterstitial Instance
    {
        get
        {
            return _instance;
        }
    }

    void Start()
    {
        _instance = this;
        InvokeRepeating("UpdateCurBanner", 2f, 2f);
        InvokeRepeating("CheckDot", 0f, 0.5f);
    }

    void Update()
    {
        UpdateScroll();
    }

    void UpdateCurBanner()
    {
    }
    void OnEnable()
    {
        time = 0f;
        for (int i = 0; i < 3; i++)
        {
            // One made-up count per page, so the label stays the same for a page until the panel
            // is enabled again.
            pinglunNum[i] = GetPinglunNum();
        }
        StartCoroutine(Init());

    }
    void OnDisable()
    {
        _index = 0;
        time = 0f;
    }

    /// <summary>
    /// Nine-second cycle on scaled time, with slides on unscaled time at 3000 units per second. The
    /// strip starts at x = 892 (page 0). After 3 seconds it slides to 0 (page 1), taking about 0.3
    /// seconds for 892 units. Between 6 and 9 seconds it slides to -892 (page 2). After 9 seconds
    /// it jumps back to 892 and restarts. The gray dot marks the current page.
    /// </summary>
    public void UpdateScroll()
    {
        time += Time.deltaTime;
        // The distance > 0 check stops this block once the strip reaches 0, so it does not fight
        // the 6-to-9 second slide that follows.
        if (time > 3 && distance > 0)
        {
            distance -= Time.unscaledDeltaTime * bounceFri;
            if (distance < 0)
            {
                distance = 0;
            }
            dot1.color = Color.white;
            dot2.color = Color.gray;
            dot3.color = Color.white;
            _index = 1;
        }
        if (time > 6 && time < 9)
        {
            distance -= Time.unscaledDeltaTime * bounceFri;
            if (distance < -892)
            {
                distance = -892;
            }
            dot1.color = Color.white;
            dot2.color = Color.white;
            dot3.color = Color.gray;
            _index = 2;
        }
        if (time > 9)
        {
            distance = 892;
            dot3.color = Color.white;
            dot2.color = Color.white;
            dot1.color = Color.gray;
            time = 0;
            _index = 0;
        }
        contentVec = new Vector3(distance, 0f, 0f);
        content.localPosition = contentVec;
        UpdateCurGamePage();
    }

    /// <summary>
    /// The 0.1-second wait comes before the images are read. It needs MoreGames.big_sprite to have
    /// at least as many entries as pop_image.
    /// </summary>
    IEnumerator Init()
    {
        yield return new WaitForSeconds(0.1f);
        for (int i = 0; i < pop_image.Length; i++)
        {
            pop_image[i].texture = MoreGames.Instance.big_sprite[i];
        }
        distance = 892;
        _index = 0;
        contentVec = new Vector3(distance, 0f, 0f);
        content.localPosition = contentVec;
        dot1.color = Color.gray;
        dot2.color = Color.white;
        dot3.color = Color.white;
    }

    void UpdateCurGamePage()
    {
        pop_icon.texture = MoreGames.Instance.GetBannerIconTexture(_index);
        pop_name.text = MoreGames.Instance.GetBannerTitle(_index);
        pop_pinglun.text = pinglunNum[_index];
    }

    /// <summary>
    /// Random.Range with ints excludes the upper bound, so the value is 1000 to 4999. For example,
    /// 3047 gives b = 3 and a = 47, formatted "(3,047)".
    /// </summary>
    string GetPinglunNum()
    {
        int a, b;
        a = UnityEngine.Random.Range(1000, 5000);
        b = a / 1000;
        a = a % 1000;
        return "(" + b + "," + a.ToString("000") + ")";
    }

    void CheckDot()
    {
    }

    public void OpenBigURL()
    {
        MoreGames.Instance.ClickSpecialUrl(_index);
    }

    void OpenCurBannerUrl(GameObject _obj)
    {
        MoreGames.Instance.ClickSpecialUrl(_index);
    }

    public void QuitGame_BtnNo()
    {
        gameObject.SetActive(false);
    }

    public void QuitGame_BtnYes()
    {
        Application.Quit();
    }


    public void QuitGame_BtnMoreGame()
    {
        CytarenSdk.Instance.OpenMoreGame();
    }

    public void OnBtnCloseClick(GameObject _obj)
    {
        gameObject.SetActive(false);
    }

    public void OnDownloadClick()
    {
        MoreGames.Instance.ClickSpecialUrl(_index);
    }

}
