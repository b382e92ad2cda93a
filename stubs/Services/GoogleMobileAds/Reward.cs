// Stand-in for the Google Mobile Ads SDK's Reward (what a rewarded ad pays).
using System;

namespace GoogleMobileAds.Api
{
    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }
}
