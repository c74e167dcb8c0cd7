// Stand-ins for the ad network: there is none here. AD is the interstitial component GamePlay takes
// from its own object; it shows no ad and writes one line for each call. CustomNativeTemplateAd is
// the ad type src/GoogleMobileAds/Api/CustomNativeEventArgs.cs names, with nothing in it.
using UnityEngine;

public class AD : MonoBehaviour
{
    public void RequestInterstitial()
    {
        print("AD: interstitial requested");
    }

    public void ShowInterstitial()
    {
        print("AD: interstitial shown");
    }
}

namespace GoogleMobileAds.Api
{
    public class CustomNativeTemplateAd
    {
    }
}
