// Stand-in for the Google Mobile Ads SDK's Android BannerClient (nothing creates one).
namespace GoogleMobileAds.Android
{
    public class BannerClient
    {
    }
}
