/*
 * Shows an interstitial only when the cooldown is over and one is ready, then records the watch
 * time.
 */
using UnityEngine;

public class InterstitialAdManager : MonoBehaviour
{
    public void MapLoaded()
    {
        if (CytarenSdk.IsCoolingDownOver() && CytarenSdk.Instance.IsInterstitialAdReady())
        {
            CytarenSdk.Instance.ShowInterstitial();
            CytarenSdk.SetLastWatchTime();
        }
    }
}
