// One test for each job of the design's list, driven through the host's commands.
using System;
using UnityEngine;
using Xunit;
using State = GameManager.GameState;

public class JobTests
{
	/// <summary>
	/// A default Play starts in the Loading scene, and one second of waiting must bring the main
	/// menu. Every later test begins with the same wait 1 before it touches the menu.
	/// </summary>
	[Fact]
	public void StartOpensTheMenuWithMusicBackgroundAndFirstWatts ()
	{
		using (var p = new Play ()) {
			Assert.Equal ("Loading", Engine.ActiveScene);
			// Each Run hands back only the log written by its own commands. The tutorial and
			// sign-in tests below rely on this when they look for a line in one call's log and not
			// in another's.
			string log = p.Run ("wait 1");
			Assert.Equal ("MainMenu", Engine.ActiveScene);
			Assert.Equal (State.MAIN_MENU, p.State);
			Assert.Contains ("SoundManager plays menu_music", log);
			// The byte colour is turned into a Color, with each channel divided by 255, so it can
			// be compared with the float colour the material holds.
			Assert.Equal ((Color)new Color32 (0x2b, 0x6f, 0xc4, 255), Play.Get<Renderer> ("Background").material.GetColor ("_ColorBottom"));
			// 250 watts is the opening balance, and the watt test and the store test below count
			// from the same figure.
			Assert.Equal (250, Play.Pref ("prefWatts"));
			Assert.Equal ("Menu/sound_on_unpressed", Play.Sprite ("SoundButton"));
			Assert.True (Play.Active ("RemoveAdsButton") && Play.Active ("RestoreButton"));
			Assert.Contains ("Ads: application open reported", log);
		}
	}

	[Fact]
	public void SoundTurnsOffAndOnFromTheMenu ()
	{
		using (var p = new Play ()) {
			// Commands take these forms: click with an object, a method and an optional argument;
			// wait with seconds; tap, press and release; touch with an object; and back.
			string log = p.Run ("wait 1", "click MainMenuCanvas soundToggle");
			Assert.Equal (0, Play.Pref ("prefSound"));
			Assert.Equal ("Menu/sound_off_unpressed", Play.Sprite ("SoundButton"));
			Assert.Contains ("SoundManager stops menu_music", log);
			log = p.Run ("click MainMenuCanvas soundToggle");
			Assert.Equal (1, Play.Pref ("prefSound"));
			Assert.Equal ("Menu/sound_on_unpressed", Play.Sprite ("SoundButton"));
			Assert.Contains ("SoundManager plays menu_music", log);
			// A third toggle leaves sound off for the round that follows. So nothing tagged
			// [sound] may appear in the log from starting play through the first tap in GamePlay.
			p.Run ("click MainMenuCanvas soundToggle");
			log = p.Run ("click MainMenuCanvas onPlayAnimation 0", "wait 2", "tap");
			Assert.Equal ("GamePlay", Engine.ActiveScene);
			Assert.DoesNotContain ("[sound]", log);
		}
	}

	/// <summary>
	/// Timeline after the click: at 0.1 s the button is hidden and at 0.2 s it shows again. At 1.2
	/// s the menu is still loaded with the fade only part way, and by 1.7 s GamePlay has loaded.
	/// </summary>
	[Fact]
	public void PlayBlinksTheButtonFadesAndLoadsGamePlay ()
	{
		using (var p = new Play (false, Play.Seen)) {
			string log = p.Run ("wait 1", "click MainMenuCanvas onPlayAnimation 0", "wait 0.1");
			Assert.Contains ("EffectsSource plays once button_click", log);
			Assert.True (Play.Active ("Blocker"));
			Assert.Equal (0, Play.Get<CanvasGroup> ("PlayButton").alpha);
			p.Run ("wait 0.1");
			Assert.Equal (1, Play.Get<CanvasGroup> ("PlayButton").alpha);
			p.Run ("wait 1");
			Assert.Equal ("MainMenu", Engine.ActiveScene);
			Assert.InRange (Play.Get<UnityEngine.UI.Image> ("FadeEffect").color.a, 0.1f, 0.9f);
			log = p.Run ("wait 0.5");
			Assert.Equal ("GamePlay", Engine.ActiveScene);
			Assert.Equal (1, RotatioConstants.FADER_VALUE);
			Assert.Contains ("Analytics: design event MenuScript::onPlay", log);
			Assert.Equal (State.GAME_PLAY, p.State);
			Assert.Equal ("TAP TO START", Play.Text ("TutorialLabel"));

			// The scene's singleton read by another script before its own Awake stays.
			Engine.Build (() => { Engine.LoadScene ("GamePlay"); Assert.NotNull (GamePlayScript.Instance); });
			// After the rebuild the scene must still come up, with GamePlayScene active a tenth of
			// a second later.
			p.Run ("wait 0.1");
			Assert.True (Play.Active ("GamePlayScene"));
		}
	}

	/// <summary>
	/// The round starts only on the tap: no watt clone exists before it, and the tap is what
	/// creates the first barrier.
	/// </summary>
	[Fact]
	public void ARoundStartsOnATapSteersAndMovesAndReplacesBarriers ()
	{
		using (var p = new Play (false, Play.Seen)) {
			p.Run ("wait 1", "click MainMenuCanvas onPlayAnimation 0", "wait 2");
			Assert.Null (Play.Obj ("Watt(Clone)"));
			string log = p.Run ("tap");
			Assert.Contains ("createHurdle!", log);
			Assert.Equal (State.GAME_PLAY_BEGIN, p.State);
			Assert.True (Play.Active ("PauseButton"));

			Vector3 h = Play.Local ("Hurdle");
			Assert.Equal (0, Play.Obj ("Hurdle").transform.eulerAngles.z, 2);
			// Either of two start heights passes, each within 10 units: near 1 or near -2158. The
			// range check after fifteen seconds uses -2158 as its lower bound too.
			Assert.True (Math.Abs (h.y - 1) < 10 || Math.Abs (h.y + 2158) < 10);
			p.Run ("wait 1");
			Assert.Equal (h.x, Play.Local ("Hurdle").x);
			// In one second the barrier moves 145 to 155 units along y and not at all along x. The
			// slow power-up test measures its own 40 to 90 against this rate.
			Assert.InRange (Math.Abs (Play.Local ("Hurdle").y - h.y), 145, 155);

			Transform box = Play.Obj ("ArmBox").transform;
			Vector3 a = box.position;
			p.Run ("press", "wait 0.1");
			Vector3 b = box.position;
			Assert.False (Play.Get<Animator> ("Arm").GetBool ("isClockwise"));
			p.Run ("release", "wait 0.1");
			Vector3 c = box.position;
			Assert.True (Play.Get<Animator> ("Arm").GetBool ("isClockwise"));
			Vector3 held = b - a, free = c - b;
			// The x and y terms form the 2D dot product of the two steps. The held step must be
			// longer than 0.05, and the free step must point more than 90 degrees away from it, so
			// releasing reverses the arm's turn.
			Assert.True (held.magnitude > 0.05f && held.x * free.x + held.y * free.y < 0);

			// Fifteen seconds is long enough for a barrier to be destroyed and replaced. The
			// replacement must lie inside the x and y ranges checked below.
			log = p.Run ("wait 15");
			Assert.Contains ("onObjectDestory!", log);
			Assert.InRange (Play.Local ("Hurdle").y, -2158, 50);
			Assert.InRange (Play.Local ("Hurdle").x, -837, 804);
		}
	}

	/// <summary>
	/// Round is the shared set-up for tests that need a round under way. After it a watt clone is
	/// present, which is not the case before the first tap.
	/// </summary>
	[Fact]
	public void PassingAGapScoresFlipsTheThemeAndBlinksTheBorder ()
	{
		using (var p = new Play (false, Play.Seen)) {
			p.Round ();
			// One pass scores 1 and switches the theme from black to white, so the enemy and pause
			// sprites now come from the White folder.
			string log = p.Run ("touch CrossedEnemy");
			Assert.Equal ("1", Play.Digits ("ScoreOnScreen"));
			Assert.False (RotatioConstants.isAssetStateBlack);
			Assert.Equal ("White/Enemy_White", Play.Sprite ("EnemyCirLeft"));
			Assert.Equal ("White/pause_unpressed", Play.Sprite ("PauseButton"));
			Assert.Contains ("EffectsSource plays once cross_enemy", log);
			Assert.Contains ("achievement YOUR_ACHIEVEMENT_ID_HORIZONTAL_OPENING progress 100", log);
			// The border and the barrier are both at alpha 0 right after the pass. Half a second
			// later the border is back at 1, invincibility is over, and a second WattObject has
			// joined the first.
			Assert.Equal (0, Play.Get<CanvasGroup> ("ScreenBoarder").alpha);
			Assert.Equal (0, Play.Get<CanvasGroup> ("Hurdle").alpha);
			Assert.Single (GameObject.FindGameObjectsWithTag ("WattObject"));
			p.Run ("wait 0.5");
			Assert.Equal (1, Play.Get<CanvasGroup> ("ScreenBoarder").alpha);
			Assert.False (RotatioConstants.isInvincible);
			Assert.Equal (2, GameObject.FindGameObjectsWithTag ("WattObject").Length);
		}
	}

	/// <summary>
	/// The crash comes after one pass and half a second. So a score of 1 is what the leaderboard
	/// post, the current and best score, and the saved best must all show.
	/// </summary>
	[Fact]
	public void ACollisionEndsTheRoundWithTheScoreBoardAndTheAd ()
	{
		using (var p = new Play (false, Play.Seen)) {
			p.Round ();
			p.Run ("touch CrossedEnemy", "wait 0.5");
			string log = p.Run ("touch EnemyLineLeft");
			Assert.Contains ("SoundManager stops gameplay_music", log);
			Assert.Contains ("EffectsSource plays once collide", log);
			Assert.Contains ("Google Play Games: score 1 posted to YOUR_LEADERBOARD_ID", log);
			Assert.Contains ("achievement YOUR_ACHIEVEMENT_ID_LOSING", log);
			Assert.True (Play.Get<ParticleEmitter> ("Exploder").emit);
			Assert.True (Play.Get<ParticleSystem> ("ExploderLine").isPlaying);
			Assert.False (Play.Active ("Arm"));
			Assert.False (Play.Active ("ArmLine"));

			// One second after the crash the score board is up and the interstitial is shown from
			// the first ad unit.
			log = p.Run ("wait 1");
			Assert.Equal (State.SCORE_BOARD, p.State);
			Assert.True (Play.Active ("ScoreBoard"));
			Assert.Equal ("1", Play.Digits ("CurrentScore"));
			Assert.Equal ("1", Play.Digits ("BestScore"));
			Assert.True (Play.Active ("NewBestLabel"));
			Assert.Equal (1, Play.Pref ("prefPlayerBestScore"));
			Assert.Contains ("Ads: showing interstitial (YOUR_INTERSTITIAL_AD_UNIT_ID)", log);

			p.Run ("wait 5");
			Transform hurdle = Play.Obj ("Hurdle").transform;
			Assert.Equal (new Vector3 (0, 1, 0), hurdle.position);
			Assert.Equal (new Vector3 (2, 2, 2), hurdle.localScale);
			// A precision of 1 makes xUnit round both angles to one decimal place, so z must come
			// out as 337.0 after the five seconds.
			Assert.Equal (337, hurdle.localEulerAngles.z, 1);
			// The next round's ad comes from the other unit.
			log = p.Run ("click GamePlayInfoPanel onRePlayAnimation 1", "wait 1");
			Assert.Contains ("interstitial requested (YOUR_INTERSTITIAL_VIDEO_AD_UNIT_ID)", log);
		}
	}

	/// <summary>
	/// 0.00575 is half of 0.0115 and 0.008625 is three quarters of it. The tutorial barrier runs at
	/// half that speed, the round after the tutorial at three quarters, and the next pass brings it
	/// to 0.0115.
	/// </summary>
	[Fact]
	public void TheFirstRoundIsTheTutorialAndThenNormalSpeed ()
	{
		using (var p = new Play ()) {
			p.Run ("wait 1", "click MainMenuCanvas onPlayAnimation 0", "wait 2");
			Assert.Equal (State.TUTORIAL, p.State);
			Assert.Equal (0.00575f, RotatioConstants.GameSpeed);
			Assert.Equal ("TAP AND HOLD ANYWHERE TO CHANGE DIRECTIONS", Play.Text ("TutorialLabel"));
			// The first barrier appears between 2.9 and 3.1 seconds after the tap, together with
			// the second tutorial line. It stands at x 50, and no pause button is offered yet.
			Assert.DoesNotContain ("createHurdle!", p.Run ("tap", "wait 2.9"));
			Assert.Contains ("createHurdle!", p.Run ("wait 0.2"));
			Assert.Equal ("PASS THROUGH EACH GAP", Play.Text ("TutorialLabel"));
			Assert.Equal (50, Play.Local ("Hurdle").x);
			Assert.False (Play.Active ("PauseButton"));

			// Passing the gap alone keeps the tutorial state. Touching TutorialColliderAfter is
			// what ends it, saves prefIsTutorialSeen as 1 and records TUTORIAL as the previous
			// state.
			p.Run ("touch CrossedEnemy");
			Assert.Equal (State.TUTORIAL, p.State);
			p.Run ("touch TutorialColliderAfter");
			Assert.Equal (0.008625f, RotatioConstants.GameSpeed);
			Assert.Equal (1, Play.Pref ("prefIsTutorialSeen"));
			Assert.Equal (State.GAME_PLAY_BEGIN, p.State);
			Assert.Equal (State.TUTORIAL, GameManager.Instance.GetPreviousGameState ());
			Assert.True (Play.Active ("PauseButton"));
			Assert.False (Play.Active ("TutorialLabel"));
			p.Run ("wait 0.5", "touch CrossedEnemy");
			Assert.Equal (0.0115f, RotatioConstants.GameSpeed);
		}
	}

	/// <summary>
	/// While paused, neither the barrier's local position nor the arm line's rotation may change
	/// over a full second.
	/// </summary>
	[Fact]
	public void PauseStopsTheRoundAndResumeGoesOn ()
	{
		using (var p = new Play (false, Play.Seen)) {
			p.Round ();
			string log = p.Run ("click GamePlayInfoPanel onPauseGame");
			Assert.Equal (State.PAUSED, p.State);
			Assert.True (Play.Active ("PauseMenu"));
			Assert.False (Play.Active ("PauseButton"));
			Assert.Equal ("Play", Play.Text ("PauseButtonLabel"));
			Assert.Contains ("SoundManager stops gameplay_music", log);
			Vector3 hurdle = Play.Local ("Hurdle");
			Quaternion line = Play.Obj ("ArmLine").transform.localRotation;
			p.Run ("wait 1");
			Assert.Equal (hurdle, Play.Local ("Hurdle"));
			Assert.Equal (line.eulerAngles, Play.Obj ("ArmLine").transform.localRotation.eulerAngles);

			// The resume takes between 0.9 and 1.1 seconds. The state is still PAUSED at 0.9 and
			// back in GAME_PLAY_BEGIN at 1.1, with music, the pause button and a moving barrier.
			p.Run ("click GamePlayInfoPanel onUnPauseAnimation -1", "wait 0.9");
			Assert.Equal (State.PAUSED, p.State);
			log = p.Run ("wait 0.2");
			Assert.Equal (State.GAME_PLAY_BEGIN, p.State);
			Assert.False (Play.Active ("PauseMenu"));
			Assert.True (Play.Active ("PauseButton"));
			Assert.Contains ("SoundManager plays gameplay_music", log);
			Assert.NotEqual (hurdle, Play.Local ("Hurdle"));
		}
	}

	[Fact]
	public void WattsAppearAreCollectedShownAndSavedAtTheEnd ()
	{
		using (var p = new Play (false, Play.Seen)) {
			p.Round ();
			// The watt must lie within 1.5 units of the arm box, and its sprite name carries the
			// current charge, such as watt_5 for a charge of 5.
			GameObject watt = Play.Obj ("Watt(Clone)");
			Assert.True (watt.activeInHierarchy);
			Assert.True (Vector3.Distance (watt.transform.position, Play.Obj ("ArmBox").transform.position) < 1.5f);
			int charge = RotatioConstants.WATT_CHARGE_CURRENT_VALUE;
			Assert.Equal ("watt_" + charge, Play.Sprite ("Watt(Clone)"));
			string log = p.Run ("touch Watt(Clone)");
			Assert.Contains ("EffectsSource plays once battery_currency", log);
			// The local variable still holds the object. So this check passes only through the
			// engine's equality, which makes a destroyed object compare equal to null.
			Assert.True (watt == null);
			// The label counts the pickup at once, while the saved balance stays at 250 until the
			// crash. With a charge of 5 the text reads 255, and prefWatts moves from 250 to 255
			// only after EnemyLineLeft.
			Assert.Equal ((250 + charge) + "", Play.Text ("WattText"));
			Assert.Equal (250, Play.Pref ("prefWatts"));
			p.Run ("touch EnemyLineLeft");
			Assert.Equal (250 + charge, Play.Pref ("prefWatts"));
		}
	}

	[Fact]
	public void ASlowPowerUpPickupSlowsTheBarrierUntilItExpires ()
	{
		// The prefs are given by hand here so that power-up 0, the slow one, is the selected kind.
		using (var p = new Play (false, "isLaunchedFirstTime=1", "prefIsTutorialSeen=1", "prefPowerUpSelected=0")) {
			p.Round ();
			// Each setEnemiesPosition call is a new chance for a power-up clone to appear. The
			// loop stops at the first clone or after 30 calls.
			for (int i = 0; i < 30 && Play.Obj ("PowerUp(Clone)") == null; i++)
				p.Run ("click GamePlayScene setEnemiesPosition");
			Assert.Equal ("PowerUps/powerup_0", Play.Sprite ("PowerUp(Clone)"));
			string log = p.Run ("touch PowerUp(Clone)");
			Assert.Contains ("EffectsSource plays once power_up", log);
			Assert.Null (Play.Obj ("PowerUp(Clone)"));
			Assert.True (Play.Active ("PowerUpTimer"));
			Assert.Equal ("PowerUps/powerup_0", Play.Sprite ("PowerUpTimer"));
			Assert.Equal (3, RotatioConstants.SlowFactor);

			Vector3 h = Play.Local ("Hurdle");
			p.Run ("wait 1");
			float moved = (Play.Local ("Hurdle") - h).magnitude;
			// With SlowFactor 3 the barrier's usual 145 to 155 units per second shrinks to about
			// 50, which falls inside the 40 to 90 window accepted here.
			Assert.InRange (moved, 40, 90);
			// Times are measured from the pickup. The timer's animator is off at 2.85 s and on
			// again at 3.1 s. The timer still shows at 4.9 s and is gone at 5.0 s, when the slow
			// ends and the state returns to -1.
			p.Run ("wait 1.85");
			Assert.False (Play.Get<Animator> ("PowerUpTimer").enabled);
			p.Run ("wait 0.25");
			Assert.True (Play.Get<Animator> ("PowerUpTimer").enabled);
			p.Run ("wait 1.8");
			Assert.True (Play.Active ("PowerUpTimer"));
			p.Run ("wait 0.1");
			Assert.False (Play.Active ("PowerUpTimer"));
			Assert.Equal (1, RotatioConstants.SlowFactor);
			Assert.Equal (-1, GamePlayScript.powerUpCurrentState);

			// Another pickup while slowed: the slow ends with the new one's timer.
			p.Run ("click GamePlayInfoPanel onPowerUp 0", "click GamePlayInfoPanel onPowerUp 2", "wait 20.1");
			Assert.Equal (-1, GamePlayScript.powerUpCurrentState);
			Assert.Equal (1, RotatioConstants.SlowFactor);
		}
	}

	/// <summary>
	/// Buying costs 500 of the 600 watts set here, leaving 100. The character in slot 1 shows
	/// sprite ch_2, one number above its slot, and once it is selected the round uses ArmWheel in
	/// place of Arm.
	/// </summary>
	[Fact]
	public void ACharacterIsBoughtSelectedAndPlays ()
	{
		using (var p = new Play (false, Play.Seen)) {
			p.Run ("wait 1");
			Play.SetPref ("prefWatts", 600);
			p.Run ("click MainMenuCanvas onCharacter");
			Assert.Equal (State.POPUP_CHARACTER, p.State);
			Assert.Equal ("DEFAULT", Play.Text ("CharacterName"));
			Assert.Equal ("SELECTED", Play.Text ("CharacterSelectLabel"));
			// The list opens on slot 0, so CharacterLeft is hidden.
			Assert.False (Play.Active ("CharacterLeft"));
			p.Run ("click CharacterPanel onSlideRight");
			Assert.Equal ("WHEEL", Play.Text ("CharacterName"));
			Assert.Equal ("Characters/ch_2", Play.Sprite ("CharacterImage"));
			Assert.Equal ("500 WATTS", Play.Text ("CharacterSelectLabel"));
			Assert.Equal ("Menu/button_enable", Play.Sprite ("CharacterSelect"));
			p.Run ("click CharacterPanel onButtonClicked");
			Assert.Equal (100, Play.Pref ("prefWatts"));
			Assert.Equal (1, Play.Pref ("prefCharacter_1"));
			Assert.Equal (1, Play.Pref ("prefCharacterSelected"));
			Assert.Equal ("SELECTED", Play.Text ("CharacterSelectLabel"));
			p.Run ("click MainMenuCanvas onCharacterClose");
			Assert.Equal (State.MAIN_MENU, p.State);
			p.Run ("click MainMenuCanvas onPlayAnimation 0", "wait 2");
			Assert.True (Play.Active ("ArmWheel"));
			Assert.False (Play.Active ("Arm"));
		}
	}

	/// <summary>
	/// This is the same purchase as in the character test, 600 minus 500 leaving 100, but here the
	/// sprite number powerup_1 matches slot 1. In play the magnet must pull the watt more than 0.3
	/// units in half a second, ending within 0.1 of the arm box.
	/// </summary>
	[Fact]
	public void AMagnetPowerUpIsBoughtSelectedAndPullsWatts ()
	{
		using (var p = new Play (false, Play.Seen)) {
			p.Run ("wait 1");
			Play.SetPref ("prefWatts", 600);
			p.Run ("click MainMenuCanvas onPowerup");
			Assert.Equal (State.POPUP_POWERUP, p.State);
			Assert.Equal ("SLOW", Play.Text ("PowerUpName"));
			p.Run ("click PowerUpPanel onSlideRight");
			Assert.Equal ("MAGNET", Play.Text ("PowerUpName"));
			Assert.Equal ("PowerUps/powerup_1", Play.Sprite ("PowerUpImage"));
			Assert.Equal ("500 WATTS", Play.Text ("PowerUpSelectLabel"));
			p.Run ("click PowerUpPanel onButtonClicked");
			Assert.Equal (100, Play.Pref ("prefWatts"));
			Assert.Equal (1, Play.Pref ("prefPowerUp_1"));
			Assert.Equal (1, Play.Pref ("prefPowerUpSelected"));
			Assert.Equal ("SELECTED", Play.Text ("PowerUpSelectLabel"));
			p.Run ("click MainMenuCanvas onPowerClose");
			Assert.Equal (State.MAIN_MENU, p.State);

			p.Run ("click MainMenuCanvas onPlayAnimation 0", "wait 2", "tap");
			for (int i = 0; i < 30 && Play.Obj ("PowerUp(Clone)") == null; i++)
				p.Run ("click GamePlayScene setEnemiesPosition");
			Assert.Equal (1, Play.Get<PowerUpObjectScript> ("PowerUp(Clone)").selectedPowerUp);
			p.Run ("touch PowerUp(Clone)");
			Assert.Equal (1, GamePlayScript.powerUpCurrentState);
			Assert.Equal ("PowerUps/powerup_1", Play.Sprite ("PowerUpTimer"));
			Transform watt = Play.Obj ("Watt(Clone)").transform, box = Play.Obj ("ArmBox").transform;
			Vector3 from = watt.position;
			p.Run ("wait 0.5");
			Assert.True ((watt.position - from).magnitude > 0.3f);
			Assert.True (Vector3.Distance (watt.position, box.position) < 0.1f);
		}
	}

	[Fact]
	public void TheStoreBuysThroughBillingWhichIsUnpaidHere ()
	{
		using (var p = new Play (false, Play.Seen)) {
			p.Run ("wait 1", "click MainMenuCanvas onStore");
			Assert.Equal (State.POPUP_STORE, p.State);
			Assert.Equal ("250", Play.Text ("StoreWatts"));
			// Pack 2 is the watt500 product, as the log line shows. Billing never pays here, so
			// the balance stays at 250 and the IAP popup opens with the store recorded as the
			// previous state, which hidePopup returns to.
			string log = p.Run ("click MainMenuCanvas onWattsPurschase 2", "wait 0.1");
			Assert.Contains ("watt500 not paid", log);
			Assert.Equal (250, Play.Pref ("prefWatts"));
			Assert.Equal ("PURCHASE FAILED", Play.Text ("Message"));
			Assert.Equal (State.POPUP_IAP, p.State);
			Assert.Equal (State.POPUP_STORE, GameManager.Instance.GetPreviousGameState ());
			p.Run ("click IAPPopup(Clone) hidePopup");
			Assert.Null (Play.Obj ("IAPPopup(Clone)"));
			Assert.Equal (State.POPUP_STORE, p.State);

			// Remove-ads fails the same way, so prefIsIgnoreAds stays 0 and the remove-ads button
			// stays visible.
			log = p.Run ("click MainMenuCanvas onAdsRemoveButton", "wait 0.1");
			Assert.Contains ("removeads not paid", log);
			Assert.Equal (0, Play.Pref ("prefIsIgnoreAds"));
			Assert.True (Play.Active ("RemoveAdsButton"));
			p.Run ("click IAPPopup(Clone) hidePopup", "click MainMenuCanvas onRestoreTransButton", "wait 0.1");
			Assert.Equal ("NOTHING TO RESTORE", Play.Text ("Message"));
			Assert.DoesNotContain ("business event", log);
		}
	}

	[Fact]
	public void LeaderboardsAndAchievementsShowAfterSignIn ()
	{
		using (var p = new Play (false, Play.Seen)) {
			string log = p.Run ("wait 1", "click MainMenuCanvas onShowLeaderBoard", "click MainMenuCanvas onShowAchievements");
			Assert.Contains ("Google Play Games: showing leaderboard YOUR_LEADERBOARD_ID", log);
			Assert.Contains ("Google Play Games: showing achievements", log);
			// After SignOut, the leaderboard request must sign in again first. The sign-in line
			// has to come before the leaderboard line within this one call's log.
			log = p.Run ("click GCManager SignOut", "click MainMenuCanvas onShowLeaderBoard");
			int signIn = log.IndexOf ("Google Play Games: signing in"), shown = log.IndexOf ("showing leaderboard");
			Assert.True (signIn >= 0 && shown > signIn);
		}
	}

	[Fact]
	public void SharingGoesToTheShareSheetFacebookAndTwitter ()
	{
		// The best score of 7 comes from the prefs given here, and every share text below starts
		// from it.
		using (var p = new Play (false, "isLaunchedFirstTime=1", "prefPlayerBestScore=7")) {
			string log = p.Run ("wait 1", "click MainMenuCanvas shareIntent");
			Assert.Contains ("Android: starting chooser \"Share\" for android.intent.action.SEND (text/plain)", log);
			Assert.Contains ("text \"My best score is 7.", log);
			log = p.Run ("click MainMenuCanvas shareOnFacebook", "wait 0.1");
			Assert.Contains ("Facebook: post \"My best score is 7.", log);
			p.Run ("click MainMenuCanvas shareOnTwitter");
			Assert.Equal (State.POPUP_TWITTER, p.State);
			Assert.StartsWith ("My best score is 7.", Play.Text ("PopUpText"));
			// Posting the tweet closes the dialog and returns the state to MAIN_MENU.
			log = p.Run ("click TweetDialog(Clone) onTweet");
			Assert.Contains ("Twitter: tweet posted: My best score is 7.", log);
			Assert.Null (Play.Obj ("TweetDialog(Clone)"));
			Assert.Equal (State.MAIN_MENU, p.State);
		}
	}

	[Fact]
	public void RateUsOpensTheStorePage ()
	{
		using (var p = new Play ()) {
			string log = p.Run ("wait 1", "click MainMenuCanvas onShowRateUs");
			Assert.Contains ("[device] opens https://play.google.com/store/apps/details?id=", log);
		}
	}

	/// <summary>
	/// Back closes one layer at a time. The character and power-up panels go straight to MAIN_MENU,
	/// the IAP popup steps back to the store, and the store steps back to the menu. Only a back
	/// from the menu itself requests quitting.
	/// </summary>
	[Fact]
	public void BackClosesEachMenuPopupAndQuitsFromTheMenu ()
	{
		using (var p = new Play (false, Play.Seen)) {
			p.Run ("wait 1", "click MainMenuCanvas onCharacter", "back");
			Assert.False (Play.Active ("CharacterPanel"));
			Assert.Equal (State.MAIN_MENU, p.State);
			p.Run ("click MainMenuCanvas onPowerup", "back");
			Assert.False (Play.Active ("PowerUpPanel"));
			Assert.Equal (State.MAIN_MENU, p.State);
			p.Run ("click MainMenuCanvas onStore", "click MainMenuCanvas onWattsPurschase 1", "wait 0.1");
			Assert.Equal (State.POPUP_IAP, p.State);
			p.Run ("back");
			Assert.Null (Play.Obj ("IAPPopup(Clone)"));
			Assert.Equal (State.POPUP_STORE, p.State);
			p.Run ("back");
			Assert.False (Play.Active ("StorePanel"));
			Assert.Equal (State.MAIN_MENU, p.State);
			p.Run ("click MainMenuCanvas shareOnTwitter", "back");
			Assert.Null (Play.Obj ("TweetDialog(Clone)"));
			Assert.Equal (State.MAIN_MENU, p.State);
			Assert.False (Engine.QuitRequested);
			Assert.Contains ("[device] application quits", p.Run ("back"));
			Assert.True (Engine.QuitRequested);
		}
	}

	[Fact]
	public void ReplayAndMenuFromTheScoreBoardAndMenuFromPause ()
	{
		using (var p = new Play (false, Play.Seen)) {
			p.Round ();
			p.Run ("touch EnemyLineLeft", "wait 1", "click GamePlayInfoPanel onRePlayAnimation 1", "wait 1");
			Assert.Equal (State.GAME_PLAY, p.State);
			// Replay from the score board records REPLAY_GAME as the previous state and shows the
			// start prompt again.
			Assert.Equal (State.REPLAY_GAME, GameManager.Instance.GetPreviousGameState ());
			Assert.False (Play.Active ("ScoreBoard"));
			Assert.Equal ("TAP TO START", Play.Text ("TutorialLabel"));

			// Leaving from the score board through onGameEndAnimation takes 1.6 seconds to reach
			// the main menu.
			p.Run ("tap", "touch EnemyLineLeft", "wait 1", "click GamePlayInfoPanel onGameEndAnimation 2", "wait 1.6");
			Assert.Equal ("MainMenu", Engine.ActiveScene);
			Assert.Equal (State.MAIN_MENU, p.State);

			p.Run ("click MainMenuCanvas onPlayAnimation 0", "wait 2", "tap", "wait 0.5", "click GamePlayInfoPanel onPauseGame",
				"click GamePlayInfoPanel setCgComponent PauseMenuButton", "click GamePlayInfoPanel onGameEndFromPauseAnimation 2");
			// Leaving from pause resets the speed to 0.0115 and isBegin to false at once, before
			// the 1.6 seconds that bring the menu back.
			Assert.Equal (0.0115f, RotatioConstants.GameSpeed);
			Assert.False (GamePlayScript.isBegin);
			p.Run ("wait 1.6");
			Assert.Equal ("MainMenu", Engine.ActiveScene);
			Assert.Equal (State.MAIN_MENU, p.State);
		}
	}

	[Fact]
	public void TheDebugPanelTunesSpeedAndRotation ()
	{
		using (var p = new Play (false, Play.Seen)) {
			p.Round ();
			Assert.False (Play.Active ("ControlPanel"));
			// The panel shows GameSpeed times 100, so 0.0115 reads 1.15. Each step adds or removes
			// 0.0005, so one increase gives 0.012, shown as 1.2.
			Assert.Equal ("1.15", Play.Text ("TxtSpeed"));
			Assert.Equal ("1", Play.Text ("TxtRotation"));
			p.Run ("click ControlPanel SetActive true", "click ControlPanel IncreaseSpeed", "click ControlPanel IncreaseRotation");
			Assert.Equal (0.012f, RotatioConstants.GameSpeed, 5);
			// Rotation is held negative and shown as its size. One increase leaves it at -1.15,
			// shown as 1.15, and one decrease takes it back to -1.
			Assert.Equal (-1.15f, RotatioConstants.GameRotation, 5);
			Assert.Equal (1.2f, float.Parse (Play.Text ("TxtSpeed")), 5);
			Assert.Equal ("1.15", Play.Text ("TxtRotation"));
			Transform line = Play.Obj ("ArmLine").transform;
			float z = line.localEulerAngles.z;
			p.Run ("wait 0.05");
			// 3.45 is three steps of 1.15 degrees. Adding 360 before the modulo turns the backward
			// turn of -3.45 into 356.55, whichever side of 0 the angle started on.
			Assert.Equal (360 - 3.45f, (line.localEulerAngles.z - z + 360) % 360, 2);
			p.Run ("click ControlPanel DecreaseSpeed", "click ControlPanel DecreaseSpeed", "click ControlPanel DecreaseRotation");
			// Two decreases take 0.012 down by 0.001 to 0.011, and one rotation decrease brings
			// -1.15 back to -1.
			Assert.Equal (0.0110f, RotatioConstants.GameSpeed, 5);
			Assert.Equal (-1f, RotatioConstants.GameRotation, 5);
		}
	}

	[Fact]
	public void MenuActionsSendAnalyticsEvents ()
	{
		using (var p = new Play ()) {
			p.Run ("wait 1");
			string log = p.Run ("click MainMenuCanvas onStore", "click MainMenuCanvas onStoreClose", "click MainMenuCanvas onShowRateUs",
				"click MainMenuCanvas soundToggle");
			// Only lines starting with the Analytics prefix are kept, so the list must match
			// exactly these four events in this order. Sound starts on, so the toggle reports
			// SOUND_OFF.
			var events = Array.FindAll (log.Split ('\n'), l => l.StartsWith ("Analytics: "));
			Assert.Equal (new[] { "Analytics: design event MenuScript::onStore", "Analytics: design event MenuScript::onStoreClose",
				"Analytics: design event MenuScript::onShowRateUs", "Analytics: design event MenuScript::soundToggle::SOUND_OFF" }, events);
		}
	}
}
