using UnityEngine;

/// <summary>
/// Class to manage the communication between game and MoPub manager
/// </summary>
public class AdsManager : SingeltonBase<AdsManager>
{
    // Interstitial ad unit we created inside MoPub
    private string _interstitialAdUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID"; // Insert your ad unit id here
    private string _interstitialVideoAdUnitId = "YOUR_INTERSTITIAL_VIDEO_AD_UNIT_ID";

    // MoPub Banner Ad unit ID
    private string _bannerAdUnitId = string.Empty;


    double pauseTime;
    double timeLimit;
    double timeDifference;

    void Start () 
    {
        pauseTime = 0;
        timeLimit = 180;
        timeDifference = 0;

        // App opens are reported only while ads have not been switched off by a purchase.
        if (! GamePrefManager.getPrefBoolPrefs("prefIsIgnoreAds"))
        {
            reportAppOpen();
        }
    }

    // Update is called once per frame
    void Update () 
    {
    }

    public void DisplayAd()
    { 
        // Only the score screen shows an interstitial; every other state, listed or not, does
        // nothing.
        switch(GameManager.Instance.GetCurrentGameState())
        {
            case GameManager.GameState.MAIN_MENU :
            break;

            case GameManager.GameState.GAME_PLAY :
            break;

            case GameManager.GameState.LEVELCOMPLETE :
            break;

            case GameManager.GameState.TIMEOVER :
            break;

            case GameManager.GameState.CRASHED :
            break;

            case GameManager.GameState.SCORE_BOARD :
                showIntersitialAds();
            break;
        }
    }

    public void RequestForInterstitialAds()
    {
        // When prefIsVideoAds is set, the video unit is requested; otherwise the static one. The
        // flag is flipped only when an ad is shown, so the units alternate from one ad to the next.
        RequestForInterstitialAds(!GamePrefManager.getPrefBoolPrefs("prefIsVideoAds"));
    }

    void RequestForInterstitialAds(bool pKey)
    {
        if (!GamePrefManager.getPrefBoolPrefs("prefIsIgnoreAds"))
        {
            // No request is made while an ad is loading or loaded, so it is not replaced. Marking
            // PREPARING blocks repeat requests until the state changes.
            if(MoPubAndroidManager.INTERSTITIAL_AD_STATE != MoPubAndroidManager.INTERSTITIAL_STATES.PREPARING && MoPubAndroidManager.INTERSTITIAL_AD_STATE != MoPubAndroidManager.INTERSTITIAL_STATES.READY )
            {
                if(pKey)
                {
                    // 3. Request interstitial ad
                    MoPubAndroid.requestInterstitalAd(_interstitialAdUnitId);
                }
                else
                {
                    // 3. Request video interstitial ad
                    MoPubAndroid.requestInterstitalAd(_interstitialVideoAdUnitId);
                }

                MoPubAndroidManager.INTERSTITIAL_AD_STATE = MoPubAndroidManager.INTERSTITIAL_STATES.PREPARING;
            }
            else
            {
                Debug.Log("Interstitial is already laoded. Ad State: " + MoPubAndroidManager.INTERSTITIAL_AD_STATE);
            }
        }
    }

    void showIntersitialAds()
    {
        Debug.Log("AdsManager::showIntersitialAds");
        if (!GamePrefManager.getPrefBoolPrefs("prefIsIgnoreAds"))
        {
            GAManager.Instance.LogDesignEvent("AdsManager::showIntersitialAds");
            Debug.Log("AdsManager::showIntersitialAds:: check");

            if (MoPubAndroidManager.INTERSTITIAL_AD_STATE == MoPubAndroidManager.INTERSTITIAL_STATES.READY)
            {
                // Each shown ad flips the flag (0 becomes 1, anything else 0), so the next request
                // uses the other unit.
                MoPubAndroid.showInterstitalAd();
                //Videos
                GamePrefManager.SavePrefs("prefIsVideoAds", GamePrefManager.getPrefsInteger("prefIsVideoAds") == 0 ? 1 : 0);
            }
            else
            {
                Debug.Log("Interstitial is not ready. Ad State: " + MoPubAndroidManager.INTERSTITIAL_AD_STATE);
            }
        }
        else
        {
            Debug.Log("AdsManager::showIntersitialAds:: check ::buyed");
        }
    }

    public void RequestForBannerAds()
    {
        if (!GamePrefManager.getPrefBoolPrefs("prefIsIgnoreAds"))
        {
            // The banner is created hidden, and showBannerAds reveals it.
            MoPubAndroid.createBanner(_bannerAdUnitId, MoPubAdPlacement.BottomCenter);

            hideBannerAds();
        }
    }

    void destoryBannerAds()
    {
        MoPubAndroid.destroyBanner();
    }

    void setBannerKeywords()
    {

    }

    void showBannerAds()
    {
        if(!GamePrefManager.getPrefBoolPrefs("prefIsIgnoreAds"))
            MoPubAndroid.hideBanner(false);
    }

    /// <summary>
    /// There is no ads check here, so a banner can still be hidden after ads are switched off.
    /// </summary>
    void hideBannerAds()
    {
        MoPubAndroid.hideBanner(true);
    }
        
    void reportAppOpen()
    {
        MoPubAndroid.reportApplicationOpen();
    }

    void OnApplicationPause(bool status)
    {
        if(status)
        {
            pauseTime = Time.realtimeSinceStartup;
        }
        else 
        {
            // Seconds spent paused. For example, pausing at 100.0 and resuming at 250.0 gives
            // 150.0.
            timeDifference = Time.realtimeSinceStartup - pauseTime;
        }
    }

    #region RemoveAds 

    public void removeAds()
    {
        // This is saved first so every later ads check sees ads as off. AdsBtn must be active in
        // the scene because FindWithTag returns null otherwise.
        GamePrefManager.SavePrefs("prefIsIgnoreAds", 1);

        GameObject.FindWithTag("AdsBtn").SetActive(false);

        if(GameObject.FindWithTag("RestoreTransc"))
            GameObject.FindWithTag("RestoreTransc").SetActive(false);
    }
    #endregion
}
