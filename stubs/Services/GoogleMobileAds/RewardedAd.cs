// Stand-in for the Google Mobile Ads SDK's RewardedAd: loads like the InterstitialAd stand-in; after Show it rewards, then closes on the next frame.
using System;

namespace GoogleMobileAds.Api
{
    public class RewardedAd : InterstitialAd
    {
        public event EventHandler<Reward> OnUserEarnedReward;

        public RewardedAd(string unitId) : base(unitId)
        {
        }

        protected override string Kind => "rewarded ad";

        protected override void Finish()
        {
            OnUserEarnedReward?.Invoke(this, new Reward { Type = "reward", Amount = 1 });
        }
    }
}
