// Stand-in for Facebook Audience Network's rewarded video ad (the rest of Audience Network's types
// are in src/AudienceNetwork). The game only releases it; nothing is held, so there is nothing to free.
namespace AudienceNetwork
{
    public class RewardedVideoAd
    {
        public void Dispose()
        {
        }
    }
}
