using UnityEngine;

public class InterstitialAdManager : MonoBehaviour
{
    public void MapLoaded()
    {
        if (CytarenSdk.IsCoolingDownOver())
        {
            CytarenSdk.Instance.ShowInterstitial();
            CytarenSdk.SetLastWatchTime();
        }
    }
}
