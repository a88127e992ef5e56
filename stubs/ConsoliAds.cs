// Stand-in for the ConsoliAds advert service, which is not rebuilt: a request is logged and no
// advert is shown.
using UnityEngine;

public class ConsoliAds
{
    public static readonly ConsoliAds Instance = new ConsoliAds();

    public void ShowInterstitial(int sceneIndex) => Debug.Log("ConsoliAds: interstitial " + sceneIndex + " asked for; none shown");
}
