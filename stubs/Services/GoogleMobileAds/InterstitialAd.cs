// Stand-in for the Google Mobile Ads SDK's InterstitialAd: loads on the next frame (fails with no unit id, or once shown: a new one is made for the next ad); Show prints a line and closes on the next frame.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        private readonly string unitId;
        private bool loaded;
        private bool shown;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<EventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string unitId)
        {
            this.unitId = unitId;
        }

        public void LoadAd(AdRequest request)
        {
            EngineHost.NextFrame(() =>
            {
                loaded = !shown && !string.IsNullOrEmpty(unitId);
                (loaded ? OnAdLoaded : OnAdFailedToLoad)?.Invoke(this, EventArgs.Empty);
            });
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        protected virtual string Kind => "interstitial";

        protected virtual void Finish()
        {
        }

        public void Show()
        {
            if (!loaded)
                return;
            loaded = false;
            shown = true;
            EngineHost.Print("[ad] " + Kind + " shown: " + unitId);
            EngineHost.NextFrame(() =>
            {
                Finish();
                OnAdClosed?.Invoke(this, EventArgs.Empty);
            });
        }
    }
}
