/*
 * Test panel for the ad SDK. One button toggles a panel, one plays a rewarded video that adds 1500
 * money when it completes, and one shows an interstitial.
 */
using UnityEngine;
using UnityEngine.UI;

public class Wy_Test : MonoBehaviour
{
    private bool isAsc;
    public GameObject wiper;
    public Text goldNum;
    public Text balanceNum;
    
    public void AddMoney()
    {
        
    }

    public void Onclick()
    {
        // isAsc starts false, so the first click shows the wiper and the next hides it.
        wiper.SetActive(!isAsc);
        isAsc = !isAsc;
    }


    public void ShowADVideo() {
            CytarenSdk.PlayVideo(DoAfterAD);
    }

    /// <summary>
    /// Runs only when the video reports completion. Each label is updated only if it is assigned.
    /// </summary>
    void DoAfterAD()
    {
        Prefs.Money += 1500;

        if (goldNum != null)
        {
            goldNum.text = Prefs.Money.ToString();
        }
        if (balanceNum != null)
        {
            balanceNum.text = TsTools.MoneyStr(Prefs.Money);
        }
    }

    public void ShowADInterstitial()
    {
        CytarenSdk.Instance.ShowInterstitial();

    }
}
