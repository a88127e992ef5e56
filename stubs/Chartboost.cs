// Stand-in for the Chartboost advert SDK, which is not rebuilt: a caching request is logged and
// nothing is fetched.
using UnityEngine;

namespace ChartboostSDK
{
    public enum CBLocation { Default }

    public static class Chartboost
    {
        public static void cacheInterstitial(CBLocation location) => Debug.Log("Chartboost: interstitial for " + location + " asked for; none cached");
    }
}
