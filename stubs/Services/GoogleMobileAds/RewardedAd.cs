// Stand-in for the Google Mobile Ads SDK's RewardedAd: loads on the next frame (fails with no unit id); Show prints a line, then rewards and closes on the next frame.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class RewardedAd
    {
        private readonly string unitId;
        private bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<EventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<Reward> OnUserEarnedReward;

        public RewardedAd(string unitId)
        {
            this.unitId = unitId;
        }

        public void LoadAd(AdRequest request)
        {
            EngineHost.NextFrame(() =>
            {
                loaded = !string.IsNullOrEmpty(unitId);
                (loaded ? OnAdLoaded : OnAdFailedToLoad)?.Invoke(this, EventArgs.Empty);
            });
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (!loaded)
                return;
            loaded = false;
            EngineHost.Print("[ad] rewarded ad shown: " + unitId);
            EngineHost.NextFrame(() =>
            {
                OnUserEarnedReward?.Invoke(this, new Reward { Type = "reward", Amount = 1 });
                OnAdClosed?.Invoke(this, EventArgs.Empty);
            });
        }
    }
}
