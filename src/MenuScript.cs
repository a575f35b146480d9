/*
 * Drives menu and in-game buttons. Each ...Animation handler accepts one click, plays a sound and
 * starts a blink on a button's CanvasGroup; when the blink time runs out, Update calls
 * onChangeScene with the stored scene type. Nonnegative types load a scene asynchronously and hold
 * activation until both the load and the FadeScript fade reach their RotatioConstants limits.
 * Negative types act in place, with -1 unpausing the game. Escape is routed through
 * backPressHandling according to the current GameManager state, and the remaining handlers switch
 * panels, toggle sound and forward to the store, leaderboard and sharing managers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class MenuScript: MonoBehaviour {
	public Image imgSound;
	/// <summary>
	/// Time spent blinking so far, compared against timeTotalInvincible, which each handler sets
	/// (1s, or 0.2s for replay).
	/// </summary>
	private float timeSpentInvincible = 0f;
	private float timeTotalInvincible = 1f;
	
	public GameObject btnPlay;
	public GameObject btnRePlay;
	public GameObject btnMenu;
	public GameObject btnUnpause;
	
	public GameObject BtnOther;
	
	/// <summary>
	/// The CanvasGroup being blinked. onGameEndFromPauseAnimation does not set it, so
	/// setCgComponent must be called before that handler.
	/// </summary>
	private CanvasGroup cgComp;

	/// <summary>
	/// Scene code chosen by the last accepted click: 0 and 1 load GamePlay, 2 MainMenu, 3
	/// ScoreScene, and -1 unpauses without a scene change.
	/// </summary>
	private int typeOfScene;
	/// <summary>
	/// Guards against double clicks; onPlay, onRePlay, onGameEnd and onUnpauseGame clear it again.
	/// </summary>
	private bool isAlreadyClicked = false;

	/// <summary>
	/// Load operation kept between taskLoader and runSimantantious so that activation can be
	/// released after the fade.
	/// </summary>
	private AsyncOperation async;

	public GameObject BlockerObject;
	public GameObject MainPanel;
	public GameObject storePanel;
	public GameObject CharacterPanel;
	public GameObject powerUpPanel;

	void Start () {
		if(imgSound != null){
			if(GamePrefManager.getPrefSound(GamePrefManager.prefSound) == 1){
				imgSound.GetComponent<Image>().sprite = Resources.Load<Sprite>("Menu/sound_on_unpressed");
			}
			else{
				imgSound.GetComponent<Image>().sprite = Resources.Load<Sprite>("Menu/sound_off_unpressed");
			}
		}
		// With ads removed, the remove-ads and restore buttons are hidden; FindWithTag returns
		// null when they are absent or already inactive, hence the checks.
		if(GamePrefManager.getPrefBoolPrefs(GamePrefManager.prefIsIgnoreAds)){
			GameObject gObject1 = GameObject.FindWithTag("AdsBtn");
			GameObject gObject2 = GameObject.FindWithTag("RestoreTransc");
			
			if(gObject1 != null){
				gObject1.SetActive(false);
			}
			
			if(gObject2 != null){
				gObject2.SetActive(false);
			}
		}
	}
	
	void Update () {
		// The flag lives in RotatioConstants, so it is shared, and clearing it here ends the blink
		// for any MenuScript.
		if(RotatioConstants.isMenuButtonInvincible){
			timeSpentInvincible += Time.deltaTime;
			
			if(timeSpentInvincible < timeTotalInvincible){
				//update the alpha of the button
				float t = timeSpentInvincible % .30F;
				// t cycles from 0 to 0.30 seconds, and the button shows only for t above 0.15, so
				// over 1s it blinks about three times.
				cgComp.alpha = t > .15F ? 1 : 0;
			}else{
				//button not invincible
				RotatioConstants.isMenuButtonInvincible = false;
				//set alpha to 1
				cgComp.alpha = 1;
				//reset time spent invincible
				timeSpentInvincible = 0f;

				//take whatever action we need to now.
				onChangeScene();
			}
		}
		
		// Escape is polled every frame, which also covers the Android back button.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			backPressHandling();
		}
	}

	public void onPlayAnimation(int pTypeOf){
		// Only the first click counts until a reset path clears the flag, so rapid taps cannot
		// start two scene changes.
		if(!isAlreadyClicked){
			isAlreadyClicked = true;
			
			typeOfScene = pTypeOf;

			if(BlockerObject != null){
				BlockerObject.SetActive(true);
			}

			RotatioConstants.SOUND_PLAY_ELIMINATION_TIME = 0.662f;
			GameManager.Instance.ChangeSoundState(GameManager.SoundState.BUTTON_WITH_ADDITIONAL_SOUND);
			
			cgComp = btnPlay.GetComponent<CanvasGroup>();
			timeTotalInvincible = 1f;
			RotatioConstants.isMenuButtonInvincible = true;
	
			// Fades the music out over one second, matching the 1s blink, so the sound is gone
			// when the scene changes.
			SoundManager.Instance.musicFader(1f, SoundManager.Fade.Out);
		}
	}

	public void onRePlayAnimation(int pTypeOf){
		if(!isAlreadyClicked){
			isAlreadyClicked = true;

			typeOfScene = pTypeOf;

			if(BlockerObject != null){
				BlockerObject.SetActive(true);
			}

			GameManager.Instance.ChangeSoundState(GameManager.SoundState.BUTTON_SOUND);
			
			cgComp = btnRePlay.GetComponent<CanvasGroup>();
			// Replay uses a 0.2s blink, so it reaches onChangeScene faster than the other
			// handlers.
			timeTotalInvincible = .2f;
			RotatioConstants.isMenuButtonInvincible = true;
		
		}
	}
	
	public void onGameEndAnimation(int pTypeOf){	
		if(!isAlreadyClicked){
			isAlreadyClicked = true;

			typeOfScene = pTypeOf;

			GameManager.Instance.ChangeSoundState(GameManager.SoundState.BUTTON_SOUND);
			
			cgComp = btnMenu.GetComponent<CanvasGroup>();
			timeTotalInvincible = 1f;
			RotatioConstants.isMenuButtonInvincible = true;

		}
	}
	
	public void onGameEndFromPauseAnimation(int pTypeOf){
		if(!isAlreadyClicked){
			isAlreadyClicked = true;

			typeOfScene = pTypeOf;

			// Resets gameplay state before the blink; no CanvasGroup is set here.
			GamePlayScript.Instance.onReset();
			GameManager.Instance.ChangeSoundState(GameManager.SoundState.BUTTON_SOUND);
			
			timeTotalInvincible = 1f;
			RotatioConstants.isMenuButtonInvincible = true;


		}
	}
	
	public void setCgComponent(GameObject pGameObject){
		if(pGameObject != null){
			cgComp = pGameObject.GetComponent<CanvasGroup>();
		}
	}
	
	public void onUnPauseAnimation(int pTypeOf){
		if(!isAlreadyClicked){
			isAlreadyClicked = true;

			typeOfScene = pTypeOf;

			GameManager.Instance.ChangeSoundState(GameManager.SoundState.BUTTON_SOUND);
		
			cgComp = btnUnpause.GetComponent<CanvasGroup>();
			timeTotalInvincible = 1f;
			RotatioConstants.isMenuButtonInvincible = true;
	
		}
	}
	
	/// <summary>
	/// Called from Update when the blink ends; it replays the type stored at click time.
	/// </summary>
	void onChangeScene(){
		onChangeScene(typeOfScene);
	}

	public void onChangeScene(int pTypeOfScene) {	
		typeOfScene = pTypeOfScene;
		// Negative codes skip loading and fading; see changeSceneWithoutEffect.
		if(typeOfScene < 0){
			changeSceneWithoutEffect(typeOfScene);
		}
		else{
			
			string levelToLoad = string.Empty;
			if(typeOfScene == 0){
				levelToLoad = "GamePlay";
			}
			else if(typeOfScene == 1){
				levelToLoad = "GamePlay";
			}
			else if(typeOfScene == 2){
				levelToLoad = "MainMenu";
			}
			else if(typeOfScene == 3){
				levelToLoad = "ScoreScene";
			}
		
			// The loader coroutine starts before the fade is triggered so that loading runs while
			// the screen fades.
			StartCoroutine(runSimantantious(levelToLoad));
		
			GameObject.FindGameObjectWithTag("FadeEffect").GetComponent<FadeScript>().moveToNextScene(typeOfScene);
		}
	}
	
	private void changeSceneWithoutEffect(int pTypeOfScene){
		// Only -1 is handled; any other negative code does nothing.
		switch (pTypeOfScene) {
		case(-1):
			//unPause the game
			onUnpauseGame();
			break;
		default:
			break;
		}	
	}

	public void onScoreBoardAnimation(int pTypeOf){
		GameObject.FindGameObjectWithTag("FadeEffect").GetComponent<FadeScript>().moveToNextScene(pTypeOf);
	}
	
	public void onPlay(){
		GAManager.Instance.LogDesignEvent("MenuScript::onPlay");
		isAlreadyClicked = false;
		
		GameManager.Instance.playBgMusic(false, SoundManager.MUSIC_TYPE_MENU);
	}

	/// <summary>
	/// The scene activates only after both waits: the load must reach its limit with activation
	/// held, then the fader must reach its limit.
	/// </summary>
	public IEnumerator runSimantantious(string pSceneName){
		yield return StartCoroutine(taskLoader(pSceneName));
		yield return StartCoroutine(taskFader());
		async.allowSceneActivation = true;
	}
	
	public IEnumerator taskLoader(string pSceneName){
		async = Application.LoadLevelAsync(pSceneName);
		async.allowSceneActivation = false;
		// While allowSceneActivation is false, Unity stops progress at 0.9, so the limit must not
		// exceed that or the loop never ends.
		while (async.progress < RotatioConstants.LOAD_LEVEL_ASYNC_LIMIT)
		{
			yield return null;
		}
	}

	public IEnumerator taskFader(){
		// Uses exact float equality, so the fade must set FADER_VALUE to exactly FADER_VALUE_LIMIT
		// for the load to proceed.
		while(RotatioConstants.FADER_VALUE != RotatioConstants.FADER_VALUE_LIMIT){
			
			yield return null;
		}
	}
	
	public void onRePlay(){
		GAManager.Instance.LogDesignEvent("MenuScript::onRePlay");
		isAlreadyClicked = false;
		
		GameManager.Instance.ChangeState(GameManager.GameState.REPLAY_GAME);
	}
	
	public void onGameEnd(){
		GAManager.Instance.LogDesignEvent("MenuScript::onGameEnd");
		isAlreadyClicked = false;
	}
	
	public void onScoreBoard(){
		
	}
	
	public void soundToggle(){
		// An unset sound key reads as 1, so the first toggle turns sound off.
		if(GamePrefManager.getPrefSound(GamePrefManager.prefSound) == 1){
			GAManager.Instance.LogDesignEvent("MenuScript::soundToggle::SOUND_OFF");

			GamePrefManager.SavePrefs(GamePrefManager.prefSound, 0);
			
			imgSound.GetComponent<Image>().sprite = Resources.Load<Sprite>("Menu/sound_off_unpressed");
			
			GameManager.Instance.playBgMusic(false, SoundManager.MUSIC_TYPE_MENU);
		}
		else{
			GamePrefManager.SavePrefs(GamePrefManager.prefSound, 1);
			
			GAManager.Instance.LogDesignEvent("MenuScript::soundToggle::SOUND_ON");

			imgSound.GetComponent<Image>().sprite = Resources.Load<Sprite>("Menu/sound_on_unpressed");
			
			GameManager.Instance.playBgMusic(true, SoundManager.MUSIC_TYPE_MENU);
		}
	}
	
	private void playButtonSound(GameObject pObject){
		GAManager.Instance.LogDesignEvent("MenuScript::playButtonSound");
		if(GamePrefManager.getPrefSound(GamePrefManager.prefSound) == 1){
			
			pObject.GetComponent<AudioSource>().Play();
		}
	}

	public void onAdsRemoveButton () {
		GAManager.Instance.LogDesignEvent("MenuScript::onAdsRemoveButton");
		StoreManager.Instance.PurchasePackage("com.brilaro.removeads");
	}

	public void onRestoreTransButton () {
		GAManager.Instance.LogDesignEvent("MenuScript::onRestoreTransButton");		
		StoreManager.Instance.RestoreCompletedTransactions();
	}
	
	public void onShowLeaderBoard(){
		GAManager.Instance.LogDesignEvent("MenuScript::onShowLeaderBoard");
		GCManager.Instance.ShowLeaderboards();
	}
	
	public void onShowAchievements(){
		GAManager.Instance.LogDesignEvent("MenuScript::onShowAchievements");
		GCManager.Instance.ShowAchivements();
	}
	
	public void onResetAchievements(){
		GAManager.Instance.LogDesignEvent("MenuScript::onResetAchievements");
		GCManager.Instance.FlushAchievements();
	}
	
	public void onShowRateUs(){
		GAManager.Instance.LogDesignEvent("MenuScript::onShowRateUs");
		// The build flag chooses between the Amazon app-store link and the Google Play link.
		if(GamePrefManager.isAmazonBuild){
			Application.OpenURL( "amzn://apps/android?p=com.brilaro.rotatio" );
		}
		else{
			Application.OpenURL( "https://play.google.com/store/apps/details?id=com.brilaro.rotatio" );
		}
	}
	
	public void shareOnFacebook(){
		GAManager.Instance.LogDesignEvent("MenuScript::shareOnFacebook");
		GameManager.Instance.postOnFacebook();
	}
	
	public void shareOnTwitter(){
		GAManager.Instance.LogDesignEvent("MenuScript::shareOnTwitter");
		GameManager.Instance.postOnTwitter();
	}
	
	public void onPauseGame(){
		GAManager.Instance.LogDesignEvent("MenuScript::pauseGame");

		GamePlayScript.Instance.togglePauseGame();
	}

	public void onUnpauseGame(){
		GAManager.Instance.LogDesignEvent("MenuScript::onUnpauseGame");
		isAlreadyClicked = false;

		GamePlayScript.Instance.togglePauseGame();
	}
	
	public void gotItTutorial(){
	}
	

	public void shareIntent(){
		ShareIntent.ShareText();
	}

	public void onStore(){
		GAManager.Instance.LogDesignEvent("MenuScript::onStore");
		MainPanel.SetActive(true);
		CharacterPanel.SetActive(false);
		powerUpPanel.SetActive(false);
		storePanel.SetActive(true);

		GameManager.Instance.showTotalWatts();
	}

	public void onCharacter(){
		GAManager.Instance.LogDesignEvent("MenuScript::onCharacter");
		MainPanel.SetActive(true);
		storePanel.SetActive(false);
		powerUpPanel.SetActive(false);
		CharacterPanel.SetActive(true);

		CharacterPanel.GetComponent<CharacterScript>().onStart();
	}

	public void onPowerup(){
		GAManager.Instance.LogDesignEvent("MenuScript::onPowerup");
		MainPanel.SetActive(true);
		CharacterPanel.SetActive(false);
		storePanel.SetActive(false);
		powerUpPanel.SetActive(true);
		powerUpPanel.GetComponent<PowerUpScript>().onStart();
	}

	public void onStoreClose(){
		GAManager.Instance.LogDesignEvent("MenuScript::onStoreClose");
		MainPanel.SetActive(false);
		storePanel.SetActive(false);
	}

	public void onCharacterClose(){
		GAManager.Instance.LogDesignEvent("MenuScript::onCharacterClose");
		MainPanel.SetActive(false);
		CharacterPanel.SetActive(false);
	}

	public void onPowerClose(){
		GAManager.Instance.LogDesignEvent("MenuScript::onPowerClose");
		MainPanel.SetActive(false);
		powerUpPanel.SetActive(false);
	}

	public void onPowerUp(int pType){
		GamePlayScript.Instance.onPowerUp(pType);
	}

	public void onWattsPurschase(int pType){
		GAManager.Instance.LogDesignEvent("MenuScript::onWattsPurschase");
		// Types 1, 2 and 3 buy the three watt packages; any other value is ignored.
		switch (pType) {
			case(1):
				StoreManager.Instance.PurchasePackage("com.brilaro.watt100");
				break;
			case(2):
				StoreManager.Instance.PurchasePackage("com.brilaro.watt500");
				break;
			case(3):
				StoreManager.Instance.PurchasePackage("com.brilaro.watt1000");
				break;
			default:
				break;
		}
	}

    public void backPressHandling() {
		GAManager.Instance.LogDesignEvent("MenuScript::backPressHandling");
        // Each state closes whatever is topmost: popups close, the main menu quits, gameplay
        // pauses or leaves, and a paused game resumes.
        switch (GameManager.Instance.GetCurrentGameState())
        {
                
            case GameManager.GameState.POPUP_CHARACTER:
				GAManager.Instance.LogDesignEvent("MenuScript::backPressHandling::POPUP_CHARACTER");
                // FindGameObjectWithTag finds only active objects, which holds while the matching
                // popup state is current.
                GameObject.FindGameObjectWithTag("PopupCharacter").SetActive(false);
                break;
                 
            case GameManager.GameState.POPUP_POWERUP:
				GAManager.Instance.LogDesignEvent("MenuScript::backPressHandling::POPUP_POWERUP");
                GameObject.FindGameObjectWithTag("PopupPower").SetActive(false);
                break;
                
            case GameManager.GameState.POPUP_STORE:
				GAManager.Instance.LogDesignEvent("MenuScript::backPressHandling::POPUP_STORE");
                GameObject.FindGameObjectWithTag("PopupStore").SetActive(false);
                break;
                
            case GameManager.GameState.MAIN_MENU:
				GAManager.Instance.LogDesignEvent("MenuScript::backPressHandling::MAIN_MENU::Quit");
                Application.Quit();
                break;
                
            case GameManager.GameState.POPUP_IAP:
				GAManager.Instance.LogDesignEvent("MenuScript::backPressHandling::POPUP_IAP");
                // Destroying the popup triggers IAPPopup.OnDisable, which restores the previous
                // game state.
                Destroy(GameObject.FindGameObjectWithTag("IAPPopup"));
                break;
                 
            case GameManager.GameState.GAME_PLAY:
            case GameManager.GameState.TUTORIAL:
				GAManager.Instance.LogDesignEvent("MenuScript::backPressHandling::GAME_PLAY-TUTORIAL");
                // Loads MainMenu directly, without the fade or the async path.
                Application.LoadLevel("MainMenu");
                break;
                
            case GameManager.GameState.GAME_PLAY_BEGIN:
				GAManager.Instance.LogDesignEvent("MenuScript::backPressHandling::GAME_PLAY_BEGIN");
                onPauseGame();
                break;
                
            case GameManager.GameState.PAUSED:
				GAManager.Instance.LogDesignEvent("MenuScript::backPressHandling::PAUSED");
                // Passing -1 runs the blink, then onChangeScene(-1) calls onUnpauseGame, which
                // also clears isAlreadyClicked.
                onUnPauseAnimation(-1);
                break;
                
            case GameManager.GameState.POPUP_TWITTER:
				GAManager.Instance.LogDesignEvent("MenuScript::backPressHandling::POPUP_TWITTER");
                Destroy(GameObject.FindGameObjectWithTag("PopupTwitter"));
                break;
                
            default:
                break;
        }
    }
}
