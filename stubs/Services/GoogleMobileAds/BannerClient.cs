// Stand-in for the Google Mobile Ads SDK's Android BannerClient (nothing creates one; it keeps its request).
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Android
{
    public class BannerClient
    {
        private AdRequest request;

        public void LoadAd(AdRequest request)
        {
            this.request = request;
        }
    }
}
