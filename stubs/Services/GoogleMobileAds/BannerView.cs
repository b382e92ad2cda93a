// Stand-in for the Google Mobile Ads SDK's BannerView: loads on the next frame (fails with no unit id) and is shown once loaded until hidden; showing prints a line.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class BannerView
    {
        private readonly string unitId;
        private readonly AdSize size;
        private readonly AdPosition position;
        private bool loaded;
        private bool hidden;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<EventArgs> OnAdFailedToLoad;

        public BannerView(string unitId, AdSize size, AdPosition position)
        {
            this.unitId = unitId;
            this.size = size;
            this.position = position;
        }

        public void LoadAd(AdRequest request)
        {
            EngineHost.NextFrame(() =>
            {
                loaded = !string.IsNullOrEmpty(unitId);
                if (loaded && !hidden)
                    Print();
                (loaded ? OnAdLoaded : OnAdFailedToLoad)?.Invoke(this, EventArgs.Empty);
            });
        }

        public void Show()
        {
            hidden = false;
            if (loaded)
                Print();
        }

        public void Hide()
        {
            hidden = true;
        }

        private void Print()
        {
            EngineHost.Print("[ad] banner shown: " + unitId + " " + size.Width + "x" + size.Height + " " + position);
        }
    }
}
