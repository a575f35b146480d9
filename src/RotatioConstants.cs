using UnityEngine;

/// <summary>
/// Values shared by the scripts. They are statics, so they outlive scene loads and each round
/// resets the ones it needs.
/// </summary>
public class RotatioConstants
{
    public static bool isAssetStateBlack = true;
    public static bool isInvincible = false;
    public static int currentScore = 0;
    /// <summary>
    /// A first round is the tutorial until its gap is passed.
    /// </summary>
    public static bool isTutorial = true;
    public static float GameSpeed = 0.0115f;
    public static float GameRotation = -1;
    public static int SlowFactor = 1;
    public static int WATT_CHARGE_CURRENT_VALUE = 1;
    /// <summary>
    /// Bounds of a barrier's local x (max excluded), inside the -837..804 that HurdleObjectScript
    /// keeps.
    /// </summary>
    public static int[] EMENY_RANGE_X = {-600, 600};
    public static bool isMenuButtonInvincible = false;
    public static float SOUND_PLAY_ELIMINATION_TIME = 0f;
    public static float LOAD_LEVEL_ASYNC_LIMIT = 0.9f;
    public static float FADER_VALUE = 0f;
    public static float FADER_VALUE_LIMIT = 1f;

    public static string getShareText()
    {
        // The same store address that MenuScript.onShowRateUs opens.
        string storeUrl = GamePrefManager.isAmazonBuild ? "amzn://apps/android?p=com.brilaro.rotatio" : "https://play.google.com/store/apps/details?id=com.brilaro.rotatio";
        return "My best score is " + GamePrefManager.getPrefsInteger(GamePrefManager.prefPlayerBestScore) + ". Can you beat it? " + storeUrl;
    }
}
