// Stand-in for the Audience Network SDK's ad types (the game only holds fields of them; it reports no ad).
namespace AudienceNetwork
{
    public class InterstitialAd
    {
    }

    public class RewardedVideoAd
    {
    }
}
