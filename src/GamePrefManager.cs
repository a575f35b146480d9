/*
 * Keeps persisted settings and game-wide runtime flags in one static class. The string constants
 * are PlayerPrefs keys, and the static fields are shared in-memory state that any script can read
 * or write. High scores are stored per mode under "HighScore_" plus the mode number. The save
 * helpers flush to disk right after each write, and each getter applies its own default when a key
 * is missing.
 */
using UnityEngine;

public class GamePrefManager
{
	public const string isLaunchedFirstTime = "isLaunchedFirstTime";
	public const string prefPlayerBestScore = "prefPlayerBestScore";
	public const string prefSound = "prefSound";
	public const string prefIsIgnoreAds = "prefIsIgnoreAds";
	public const string prefIsVideoAds = "prefIsVideoAds";
	public const string prefIsTutorialSeen = "prefIsTutorialSeen";
	public const string prefWatts = "prefWatts";
	public const string prefCharacterSelected = "prefCharacterSelected";
	public const string prefPowerUpSelected = "prefPowerUpSelected";
	public const string prefCharacter_ = "prefCharacter_";
	public const string prefPowerUp_ = "prefPowerUp_";
	public const string prefPowerUpSelected_ = "prefPowerUpSelected_";

	/// <summary>
	/// The static fields from here on are process-wide state. They start from these initializers on
	/// every launch, because nothing in this class saves or loads them.
	/// </summary>
	public static bool isUpsightConfigured = false;
	public static int adCounter = 0;
	public static bool isRestoreTransaction = false;
	public static bool isAmazonBuild = false;
	public static bool isFirstLaunchGoogle = true;
	public static int totalCoins = 0;
	public static bool isGooglePlayCenterAsGuest = true;
	public static bool isTutorialSeen = true;
	public static bool isBackKeyPressed = false;
	public static bool isApplicationResume = false;
	public static int interstitialAdCount = 0;
	public static bool isPlayHavenAdsShowFirstTime = true;
	public static bool isHide = false;
	public static bool signedInGoogle = false;

	public static bool isACHCall = false;
	public static bool isLBCall = false;

	public static bool isLevelComplete = false;

	public static bool isRatesUS = false;
	public static bool isFbFan = false;
	public static bool isGooglePlusFan = false;
	public static bool isTwitterAnnouncer = false;

	public static bool isCoinsPurchsed = false;

	public static bool isAcidFbFanCompleted = false;
	public static bool isAcidSupporterCompleted = false;
	public static bool isAcidTwitterAnnouncerCompleted = false;

	public static bool isAcidRiderCompleted = false;
	public static bool isAcidDriverCompleted = false;
	public static bool isAcidParkerCompleted = false;
	public static bool isAcidBusManCompleted = false;
	public static bool isAcidHonkerCompleted = false;
	public static bool isAcidLasherCompleted = false;
	public static bool isAcidChuffeurCompleted = false;
	public static bool isAcidCabbyCompleted = false;
	public static bool isAcidThrillLoverCompleted = false;
	public static bool isAcidMasterBlasterCompleted = false;
	public static bool isAcidTurnKeyCompleted = false;
	public static bool isAcidExplorerCompleted = false;
	public static bool isAcidShoppingKingCompleted = false;
	public static bool isAcidAllOutCompleted = false;
	public static bool isAcidManOfMeansCompleted = false;

	public static int coinsCollected = 0;
	public static int vehiclesParked = 0;
	public static bool isGoogleSignedIn = false;

	public static float parkingLotLoadingValue = 0.0f;

	/// <summary>
	/// Stores x as the mode's best only when it is strictly higher than the stored value. For
	/// example, with 120 stored, x = 120 skips the write.
	/// </summary>
	public static void SaveHighScore (int x, int mode)
	{
		if (x > GetScoreByMode (mode)) {
			PlayerPrefs.SetInt ("HighScore_" + mode, x);
			PlayerPrefs.Save ();
		}
	}
	
	public static int GetScoreByMode (int mode)
	{
		// A missing key reads as 0, so a mode that has never been played counts as a best of zero,
		// and any positive score replaces it.
		return PlayerPrefs.GetInt ("HighScore_" + mode, 0);
	}
	
	/// <summary>
	/// Returns the larger of the mode 1 and mode 2 bests only; scores saved under any other mode
	/// number are ignored here.
	/// </summary>
	public static int GetHighScore ()
	{
		int store = GetScoreByMode (1);
		int arcade = GetScoreByMode (2);
		return store > arcade ? store : arcade;
	}

	public static void Load ()
	{
	}
	
	/// <summary>
	/// Each setter calls PlayerPrefs.Save straight away, so every call costs a disk write but the
	/// value is persisted immediately.
	/// </summary>
	public static void SavePrefs (string pPlayerPrefName, int pValue)
	{
		PlayerPrefs.SetInt (pPlayerPrefName, pValue);
		PlayerPrefs.Save ();
	}
	
	public static void SavePrefs (string pPlayerPrefName, string pValue)
	{
		PlayerPrefs.SetString (pPlayerPrefName, pValue);
		PlayerPrefs.Save ();
	}
	
	public static int getPrefsInteger (string pPlayerPrefName)
	{
		return PlayerPrefs.GetInt (pPlayerPrefName, 0);
	}
	
	/// <summary>
	/// Defaults to 1 rather than 0, so on a fresh install, with no key stored, sound counts as on.
	/// </summary>
	public static int getPrefSound (string pPlayerPrefName)
	{
		return PlayerPrefs.GetInt (pPlayerPrefName, 1);
	}
	
	public static string getPrefsString (string pPlayerPrefName)
	{
		return PlayerPrefs.GetString (pPlayerPrefName, string.Empty);
	}
	
	public static void deleteAllPrefs ()
	{
		// Removes every PlayerPrefs key, including the first-launch flag and the high scores; the
		// static fields keep their current values.
		PlayerPrefs.DeleteAll ();
	}
	
	public static void deletePrefs (string pPlayerPrefName)
	{
		PlayerPrefs.DeleteKey (pPlayerPrefName);
	}
	
	/// <summary>
	/// Any nonzero stored int reads as true, and zero or a missing key reads as false, so store
	/// flags with SavePrefs(name, 1) or SavePrefs(name, 0).
	/// </summary>
	public static bool getPrefBoolPrefs (string pPlayerPrefName)
	{
		if (PlayerPrefs.GetInt (pPlayerPrefName, 0) == 0) {
			return false;
		} else {
			return true;
		}
	}
}
