// Stands in for the MoPub ads plugin for Android: prints what the ad service would do; a requested
// interstitial is loaded on a later frame.
using UnityEngine;

public enum MoPubAdPlacement
{
    BottomCenter
}

public static class MoPubAndroidManager
{
    public enum INTERSTITIAL_STATES { NONE, PREPARING, READY }

    public static INTERSTITIAL_STATES INTERSTITIAL_AD_STATE = INTERSTITIAL_STATES.NONE;
}

public static class MoPubAndroid
{
    static string interstitialAdUnitId;

    public static void requestInterstitalAd(string adUnitId)
    {
        interstitialAdUnitId = adUnitId;
        Engine.Print("Ads: interstitial requested (" + adUnitId + ")");
        // Nothing is fetched: the ad turns READY on a later frame only if the state is still
        // PREPARING, where the real plugin loads an ad over the network.
        Engine.Later(() =>
        {
            if (MoPubAndroidManager.INTERSTITIAL_AD_STATE == MoPubAndroidManager.INTERSTITIAL_STATES.PREPARING)
            {
                MoPubAndroidManager.INTERSTITIAL_AD_STATE = MoPubAndroidManager.INTERSTITIAL_STATES.READY;
                Engine.Print("Ads: interstitial loaded (" + adUnitId + ")");
            }
        });
    }

    public static void showInterstitalAd()
    {
        Engine.Print("Ads: showing interstitial (" + interstitialAdUnitId + ")");
        MoPubAndroidManager.INTERSTITIAL_AD_STATE = MoPubAndroidManager.INTERSTITIAL_STATES.NONE;
    }

    public static void createBanner(string adUnitId, MoPubAdPlacement placement)
    {
        Engine.Print("Ads: banner created (" + adUnitId + ") at " + placement);
    }

    public static void destroyBanner()
    {
        Engine.Print("Ads: banner destroyed");
    }

    public static void hideBanner(bool shouldHide)
    {
        Engine.Print(shouldHide ? "Ads: banner hidden" : "Ads: banner shown");
    }

    public static void reportApplicationOpen()
    {
        Engine.Print("Ads: application open reported");
    }
}
