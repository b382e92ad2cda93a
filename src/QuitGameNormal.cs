/*
 * Keeps one persistent instance that shows and hides the quit panel, the interstitial object and
 * the video object. It forwards rate and more-games requests to CytarenSdk and closes the app.
 */
using UnityEngine;

public class QuitGameNormal : MonoBehaviour
{
    public GameObject quitgameObj;
    public GameObject chapingObj;
    public GameObject videoObj;
    private static QuitGameNormal _instance;
    public static QuitGameNormal Instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {

        //单例模式
        if (_instance != null)
        {
            // Any later instance destroys its GameObject, so Instance stays on the first one.
            // Instance is null until that first Awake runs.
            Destroy(this.gameObject);
        }
        else
        {
            _instance = this;
            DontDestroyOnLoad(this);
        }

    }
    void Start()
    {
        
        // Sets the same instance again, since only the surviving object reaches this point.
        _instance = this;
      
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ShowUI()
    {
        quitgameObj.SetActive(true);
    }

    public void UnShowUI()
    {
        quitgameObj.SetActive(false);

    }

    public void RateApp()
    {
        CytarenSdk.Instance.RateApp();
    }

    public void MoreGame()
    {
        CytarenSdk.Instance.OpenMoreGame();
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    public void ShowInterAd()
    {
        // This only activates a scene object and loads no network ad.
        chapingObj.SetActive(true);
    }

    public void CloseInterAd()
    {
        chapingObj.SetActive(false);
    }

    public void ShowVideAd()
    {
        videoObj.SetActive(true);
    }

    public void CloseVideAd()
    {
        videoObj.SetActive(false);
    }


}
