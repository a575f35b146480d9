using UnityEngine;
using UnityEngine.UI;
using Facebook;

/// <summary>
/// Holds the game and sound states, and hands music, achievements and sharing on to the managers
/// and services.
/// </summary>
public class GameManager : SingeltonBase<GameManager>
{
    public enum GameState
    {
        MAIN_MENU,
        GAME_PLAY,
        GAME_PLAY_BEGIN,
        TUTORIAL,
        PAUSED,
        REPLAY_GAME,
        SCORE_BOARD,
        LEVELCOMPLETE,
        TIMEOVER,
        CRASHED,
        POPUP_CHARACTER,
        POPUP_POWERUP,
        POPUP_STORE,
        POPUP_IAP,
        POPUP_TWITTER
    };

    public enum SoundState
    {
        GAME_PLAY_SOUND,
        CROSS_ENEMY_SOUND,
        COLLIDE_SOUND,
        BUTTON_SOUND,
        VOICE_ROTATIO,
        VOICE_SPEEDING_UP,
        VOICE_RANDOM,
        POWERUP_SOUND,
        BATTERY_CURRENCY_SOUND,
        BUTTON_WITH_ADDITIONAL_SOUND
    };

    public delegate void TogglePaused();
    /// <summary>
    /// Raised by onToggleGamePause after GamePlayScript.isGamePause has changed.
    /// </summary>
    public static event TogglePaused onTogglePaused;

    private GameState currentGameState = GameState.MAIN_MENU;
    private GameState previousGameState = GameState.MAIN_MENU;
    private SoundState currentSoundState = SoundState.GAME_PLAY_SOUND;

    public void ChangeState(GameState pState)
    {
        previousGameState = currentGameState;
        currentGameState = pState;

        // A round starts in GAME_PLAY, so an interstitial is requested then and is ready by the
        // score board.
        if(pState == GameState.GAME_PLAY)
        {
            AdsManager.Instance.RequestForInterstitialAds();
        }
        AdsManager.Instance.DisplayAd();
    }

    public GameState GetCurrentGameState()
    {
        return currentGameState;
    }

    public GameState GetPreviousGameState()
    {
        return previousGameState;
    }

    public void SetSoundState(SoundState pState)
    {
        currentSoundState = pState;
    }

    public SoundState GetSoundState()
    {
        return currentSoundState;
    }

    public void ChangeSoundState(SoundState pState)
    {
        SetSoundState(pState);
        SoundManager.Instance.PlaySound();
    }

    public void playBgMusic(bool pPlay, int pMusicType)
    {
        SoundManager.Instance.PlayBgMusic(pPlay, pMusicType);
    }

    public void playBgMusic(bool pPlay, bool isPause, int pMusicType)
    {
        SoundManager.Instance.PlayBgMusic(pPlay, isPause, pMusicType);
    }

    public void onToggleGamePause()
    {
        if(onTogglePaused != null)
        {
            onTogglePaused();
        }
    }

    #region Achievements
    public void LockAchievement(string pAchievementId)
    {
        GCManager.Instance.UnlockAchievement(pAchievementId);
    }

    public void LockDirectionAchievement()
    {
        LockAchievement("YOUR_ACHIEVEMENT_ID_DIRECTION");
    }

    public void LockScoringAchievement(int pScore)
    {
        // One achievement per score milestone, e.g. YOUR_ACHIEVEMENT_ID_SCORE_25.
        if(pScore == 10 || pScore == 25 || pScore == 50 || pScore == 100)
        {
            LockAchievement("YOUR_ACHIEVEMENT_ID_SCORE_" + pScore);
        }
    }

    /// <summary>
    /// pHorizontal tells whether the gap passed was in a horizontal barrier.
    /// </summary>
    public void LockOpeningAchievement(bool pHorizontal)
    {
        LockAchievement(pHorizontal ? "YOUR_ACHIEVEMENT_ID_HORIZONTAL_OPENING" : "YOUR_ACHIEVEMENT_ID_VERTICAL_OPENING");
    }

    public void LockLosingAchievement()
    {
        LockAchievement("YOUR_ACHIEVEMENT_ID_LOSING");
    }
    #endregion

    #region Share
    public void postOnTwitter()
    {
        // The popup holds POPUP_TWITTER while it is up and posts its text on onTweet.
        GameObject tweetDialog = Instantiate(Resources.Load("Prefabs/TweetDialog")) as GameObject;
        tweetDialog.GetComponent<TweetDialogScript>().setText(RotatioConstants.getShareText());
    }

    public void postOnFacebook()
    {
        if(FacebookShare.IsInitialized)
        {
            postShareTextOnFacebook();
        }
        else
        {
            FacebookShare.Init(new Callback(postShareTextOnFacebook));
        }
    }

    private void postShareTextOnFacebook()
    {
        FacebookShare.Post(RotatioConstants.getShareText(), new Callback<bool>(onFacebookPosted));
    }

    private void onFacebookPosted(bool pSuccess)
    {
        Debug.Log("GameManager::onFacebookPosted:: " + pSuccess);
    }
    #endregion

    public void showTotalWatts()
    {
        // The store panel's watts text is found by its tag, and only while the store is open.
        GameObject wattsText = GameObject.FindGameObjectWithTag("StoreWattsText");
        if(wattsText != null)
        {
            wattsText.GetComponent<Text>().text = GamePrefManager.getPrefsInteger(GamePrefManager.prefWatts) + "";
        }
    }
}
