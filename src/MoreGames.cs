/*
 * Reads gameInfo into parallel title, package-id and description arrays, then serves them with the
 * icon and banner textures by index. It also opens Play Store pages for those games or for the
 * running app. Each click on index 0 to 2 is recorded in PlayerPrefs, and once all three are
 * recorded ShowLocalAd no longer shows the pop-up. Awake parses the text before the singleton
 * check, so every instance needs gameInfo assigned. Start hides the more-games, quit and pop-up
 * panels.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class MoreGames : MonoBehaviour
{

    public Texture[] icon_sprite;
    public Texture[] big_sprite;
    public TextAsset gameInfo;

    public GameObject moreGameObj;
    public GameObject quitGameObj;
    public GameObject popAdObj;

    Text title;
    Text des;
    Button btn;

    private string[] moregame_titles;
    private string[] moregame_des;
    private string[] moregame_url;

    public static int count;

    private const string pre_url = "https://play.google.com/store/apps/details?id=";


    bool isQuit_More = false;
    private static MoreGames _instance;
    public static MoreGames Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType(typeof(MoreGames)) as MoreGames;
            }

            return _instance;
        }
    }

    void Awake()
    {
        SetContents();
        // Counts titles only. For example, 7 nonblank lines give 3 titles (n = 0, 3, 6) but only 2
        // ids and 2 descriptions, so the last index fails in GetMoreGameDes and ClickUrl.
        count = moregame_titles.Length;
        if (_instance != null && _instance != this)
        {
            // A second instance destroys its whole GameObject and keeps the first one registered.
            Destroy(this.gameObject);
        }
        else
        {
            _instance = this;
            DontDestroyOnLoad(this);
        }

    }

    private void Start()
    {
        _instance = this;
        HideAllObjs();
    }

    /// <summary>
    /// gameInfo is read as repeating three-line groups: title, package id, description. The index
    /// of the nonblank line modulo 3 picks the field.
    /// </summary>
    public void SetContents()
    {
        List<string> titles = new List<string>();
        List<string> des = new List<string>();
        List<string> urls = new List<string>();
        // Carriage returns are removed first, so text with Windows line endings still splits
        // cleanly on '\n'.
        string[] infos = gameInfo.text.Replace("\r", string.Empty).Split('\n');
        int n = 0;
        for (int i = 0; i < infos.Length; i++)
        {
            // Blank lines are skipped and not counted.
            if (!string.IsNullOrEmpty(infos[i]))
            {
                // For example, the fourth nonblank line has n = 3, gives j = 0, and starts the
                // next title.
                int j = n++ % 3;
                // This counts every line, blank ones included. A text with fewer than 3 lines logs
                // an error for each nonblank line and adds nothing.
                if (infos != null && infos.Length >= 3)
                {
                    if (j == 1)
                    {
                        urls.Add(infos[i]);
                    }
                    else if (j == 0)
                    {
                        titles.Add(infos[i]);
                    }
                    else if (j == 2)
                    {
                        des.Add(infos[i]);
                    }
                }
                else
                {
                    Debug.LogError("contents has error.");
                }

            }
        }

        moregame_titles = titles.ToArray();
        moregame_des = des.ToArray();
        moregame_url = urls.ToArray();
    }

    public void DownloadForFree()
    {
        Debug.Log("download for free!");
    }

    public void DownGame()
    {
        Debug.Log("download game!");
    }

    public void HideAllObjs()
    {
        moreGameObj.SetActive(false);
        quitGameObj.SetActive(false);
        popAdObj.SetActive(false);
    }

    public void ShowLocalAd()
    {
        // If all three url flags are set, the pop-up stays hidden and the other panels are left as
        // they are.
        if (AllClickUrl())
        {
            return;
        }
        popAdObj.SetActive(true);
        moreGameObj.SetActive(false);
        quitGameObj.SetActive(false);
    }

    public void OpenMoreGames()
    {
        // The more-games and quit openers all forward to CytarenSdk and don't activate moreGameObj
        // or quitGameObj themselves.
        CytarenSdk.Instance.OpenMoreGame();
    }

    public void OpenMoreGamesFromQuit() {
        CytarenSdk.Instance.OpenMoreGame();
    }

    public void CloseMoreGames()
    {
        moreGameObj.SetActive(false);
    }

    public void OpenQuitGame()
    {
        CytarenSdk.Instance.OpenMoreGame();
    }

    public void CloseQuitGame()
    {
        quitGameObj.SetActive(false);
    }

    public void ClosePopAd()
    {
        popAdObj.SetActive(false);
    }

    public void CloseApp()
    {
        Application.Quit();
    }

    public void RateApp()
    {
        RateCurApp();
    }

    public static void RateCurApp() {
        string curPkg = string.Empty;
        // Off Android nothing is opened, because the package name comes only from the Android
        // context.
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }

        using (AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                using (AndroidJavaObject curContext = currentActivity.Call<AndroidJavaObject>("getApplicationContext"))
                {
                    // Gets the app's package name through JNI from the current activity's
                    // application context. The using blocks release each Java reference.
                    curPkg = curContext.Call<string>("getPackageName");
                }
            }
        }

        Application.OpenURL(pre_url + curPkg);
    }

    private void SaveClickUrlIdx(int _idx)
    {
        // Indices outside 0 to 2 are ignored. The stored value is _idx + 1, so a saved flag is
        // never below 1.
        if (_idx >= 0 && _idx <= 2)
        {
            PlayerPrefs.SetInt("url_" + _idx, (_idx + 1));
        }
    }

    private bool AllClickUrl()
    {
        for (int i = 0; i < 3; i++)
        {
            // A missing key reads as 0 and counts as not clicked.
            int clicked = PlayerPrefs.GetInt("url_" + i,0);
            if (clicked < 1) {
                return false;
            }
        }

        return true;
    }


    public void ClickUrl(int _idx)
    {
        // _idx must be within moregame_url. The page opens before the click is recorded.
        Application.OpenURL(pre_url + moregame_url[_idx]);
        SaveClickUrlIdx(_idx);
    }

    public void ClickSpecialUrl(int _idx)
    {
        Application.OpenURL(pre_url + moregame_url[_idx]);
        SaveClickUrlIdx(_idx);
    }

    public Texture GetBannerIconTexture(int _idx)
    {
        return icon_sprite[_idx];
    }

    public string GetBannerTitle(int _idx) {
        return moregame_titles[_idx];
    }

    public Texture GetNormalIconTexture(int _idx)
    {
        // Uses the same icon_sprite array as GetBannerIconTexture.
        return icon_sprite[_idx];
    }

    public Texture GetBannerTexture(int _idx)
    {
        return big_sprite[_idx];
    }

    public string GetMoreGameTitle(int _idx)
    {
        return moregame_titles[_idx];
    }

    public string GetMoreGameDes(int _idx)
    {
        return moregame_des[_idx];
    }

    void Update()
    {
    }
}
