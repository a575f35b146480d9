// The rules, branches and error paths that the jobs rest on, driven through the host's commands.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using State = GameManager.GameState;

public class RuleTests
{
	[Fact]
	public void StartFollowsTheStoredSoundAdsAndWatts ()
	{
		// No prefIsTutorialSeen is stored here, yet the assertions expect stored watts of 40 to
		// stay unchanged, the sound button to show its off sprite, both ad buttons hidden, and no
		// "[sound]" or "application open reported" line within the first simulated second.
		using (var p = new Play (false, "isLaunchedFirstTime=1", "prefWatts=40", "prefSound=0", "prefIsIgnoreAds=1")) {
			string log = p.Run ("wait 1");
			Assert.Equal (40, Play.Pref ("prefWatts"));
			Assert.Equal ("Menu/sound_off_unpressed", Play.Sprite ("SoundButton"));
			Assert.False (Play.Active ("RemoveAdsButton") || Play.Active ("RestoreButton"));
			Assert.DoesNotContain ("[sound]", log);
			Assert.DoesNotContain ("application open reported", log);
		}
	}

	[Fact]
	public void BarrierPatternsWidenWithTheScoreBands ()
	{
		// Play.Seen starts with the tutorial marked seen and 250 watts, so Round goes straight
		// into a real round rather than the tutorial.
		using (var p = new Play (false, Play.Seen)) {
			p.Round ();
			// Each call sets a score and checks which patterns appear: at 5 only patterns 1 and 2,
			// at 6 patterns 1 to 4, and so on up to all 16 at score 30.
			Band (p, 5, 2);
			Band (p, 6, 4);
			Band (p, 10, 8);
			Band (p, 20, 12);
			Band (p, 30, 16);
		}
	}

	/// <summary>
	/// Because the Play constructor seeds UnityEngine.Random with 1, the 150 placements are the
	/// same on every run. The check fails if a pattern outside 1..patterns appears, or if any
	/// pattern inside that range never appears.
	/// </summary>
	static void Band (Play p, int score, int patterns)
	{
		// The score is written straight into the static field that the placement reads, so a band
		// can be reached without playing passes first.
		RotatioConstants.currentScore = score;
		var seen = new SortedSet<int> ();
		for (int i = 0; i < 150; i++) {
			p.Run ("click GamePlayScene setEnemiesPosition");
			// The SortedSet drops repeats and keeps the values ascending, so it can be compared
			// item by item with Enumerable.Range.
			seen.Add (Pattern ());
		}
		Assert.Equal (Enumerable.Range (1, patterns), seen);
	}

	/// <summary>Which of the 16 patterns the barrier was just placed in: from its place and turn (one
	/// frame on), and its body animation.</summary>
	static int Pattern ()
	{
		Vector3 h = Play.Local ("Hurdle");
		// localEulerAngles.z lies in [0, 360), but rounding can give 360. For example, 359.6
		// rounds to 360 and the % 360 turns it into 0, so it still counts as an unturned barrier.
		int turn = (int)Math.Round (Play.Obj ("Hurdle").transform.localEulerAngles.z) % 360;
		// Unturned barriers are kind 1 when y is above -1000 and kind 2 otherwise. A turn of 90
		// gives kind 3 or 4 by the sign of x. The four slanted turns map by their index plus 5, so
		// a turn of 30 (index 2) gives kind 7.
		int kind = turn == 0 ? (h.y > -1000 ? 1 : 2) : turn == 90 ? (h.x < 0 ? 3 : 4)
			: Array.IndexOf (new[] { 331, 36, 30, 330 }, turn) + 5;
		Assert.InRange (kind, 1, 8);
		// The expected row follows the ArmBox height. For example, an ArmBox local y of 2 gives
		// floor(-1083 + 269) = -814.
		float row = Mathf.FloorToInt (-1083 + 134.5f * Play.Local ("ArmBox").y);
		// starts is indexed by kind - 1. Kinds 1 and 2 copy h.x, so only their y is checked; kinds
		// 3 and 4 use the row computed above.
		Vector3[] starts = { new Vector3 (h.x, 1, 1), new Vector3 (h.x, -2158, 1), new Vector3 (-837, row, 1), new Vector3 (804, row, 1),
			new Vector3 (690, 1, 1), new Vector3 (-600, 1, 1), new Vector3 (690, -2158, 1), new Vector3 (-600, -2158, 1) };
		Assert.InRange ((h - starts [kind - 1]).magnitude, 0, 10);
		Assert.InRange (h.x, -837, 804);
		Animator body = Play.Get<Animator> ("HurdleAnim");
		// With the body animator off, the kind itself (1 to 8) is the pattern. Only kinds 1 to 4
		// may animate: the controller named HurdleBody_OP adds 12 and any other adds 8, so kind 3
		// with HurdleBody_OP becomes pattern 15.
		if (!body.enabled)
			return kind;
		Assert.InRange (kind, 1, 4);
		return kind + (body.runtimeAnimatorController.name == "HurdleBody_OP" ? 12 : 8);
	}

	[Fact]
	public void EveryTenthPassSpeedsUpWithItsBadgeAndTheFifthPlaysAVoice ()
	{
		using (var p = new Play (false, Play.Seen)) {
			p.Round ();
			float speed = RotatioConstants.GameSpeed;
			for (int score = 1; score < 10; score++) {
				string log = p.Run ("touch CrossedEnemy");
				// Play starts with isAssetStateBlack true, so after pass 1 it is false, after pass
				// 2 true again, and so on. It must therefore equal score % 2 == 0.
				Assert.Equal (score % 2 == 0, RotatioConstants.isAssetStateBlack);
				Assert.Equal (score == 5, log.Contains ("EffectsSource plays once voice_"));
				// A touch while the border blinks does not count.
				Assert.Contains ("achievement YOUR_ACHIEVEMENT_ID_TECHNO", p.Run ("touch CrossedEnemy"));
				// The half-second pause lets the next loop's first touch count as a pass again.
				p.Run ("wait 0.5");
			}
			// Nine counted passes plus nine ignored repeat touches must show 9, not 18.
			Assert.Equal ("9", Play.Digits ("ScoreOnScreen"));
			Assert.Equal (speed, RotatioConstants.GameSpeed);
			Assert.False (Play.Active ("SpeedUp"));
			string ten = p.Run ("touch CrossedEnemy");
			// The speed rises only on the tenth pass. From Play's 0.0115 it becomes 0.0115 +
			// 0.0025 = 0.014.
			Assert.Equal (speed + 0.0025f, RotatioConstants.GameSpeed);
			Assert.Contains ("EffectsSource plays once voice_speeding_up", ten);
			Assert.Contains ("achievement YOUR_ACHIEVEMENT_ID_SCORE_10 progress 100", ten);
			Assert.Equal ("10", Play.Digits ("ScoreOnScreen"));
			Assert.True (Play.Active ("SpeedUp"));
			// The SpeedUp badge is still shown after 1.9 s and gone by 2.1 s, so it lasts about
			// two seconds.
			p.Run ("wait 1.9");
			Assert.True (Play.Active ("SpeedUp"));
			p.Run ("wait 0.2");
			Assert.False (Play.Active ("SpeedUp"));
		}
	}

	/// <summary>Collects a watt; gives the gain over the watt's charge.</summary>
	static int Gain (Play p)
	{
		// The text difference is divided by the current charge so the result is a multiplier. With
		// charge 1 and the text going from 250 to 252, the result is 2. Integer division drops any
		// remainder.
		int before = int.Parse (Play.Text ("WattText")), charge = RotatioConstants.WATT_CHARGE_CURRENT_VALUE;
		p.Run ("touch Watt(Clone)");
		return (int.Parse (Play.Text ("WattText")) - before) / charge;
	}

	[Fact]
	public void DoubleWattsLastTwentySecondsAndMagnetTenBlinkingInTheLastTwo ()
	{
		using (var p = new Play (false, Play.Seen)) {
			p.Round ();
			// onPowerUp 2 is the doubling power-up: one watt now adds twice the charge.
			p.Run ("click GamePlayInfoPanel onPowerUp 2");
			Assert.Equal ("PowerUps/powerup_2", Play.Sprite ("PowerUpTimer"));
			Assert.Equal (2, Gain (p));
			// The timer's animator stays off until the last two of its twenty seconds: it is still
			// off at 17.8 s and on at 18.0 s. At 19.9 s the state is still 2, and at 20.0 s it is
			// back to -1.
			p.Run ("wait 17.8");
			Assert.False (Play.Get<Animator> ("PowerUpTimer").enabled);
			p.Run ("wait 0.2");
			Assert.True (Play.Get<Animator> ("PowerUpTimer").enabled);
			p.Run ("wait 1.9");
			Assert.Equal (2, GamePlayScript.powerUpCurrentState);
			p.Run ("wait 0.1");
			Assert.Equal (-1, GamePlayScript.powerUpCurrentState);
			Assert.False (Play.Active ("PowerUpTimer"));
			// A fresh placement comes before the second Gain, which expects the plain multiplier
			// of 1 once the power-up has ended.
			p.Run ("click GamePlayScene setEnemiesPosition");
			Assert.Equal (1, Gain (p));

			p.Run ("click GamePlayInfoPanel onPowerUp 1");
			Assert.Equal ("PowerUps/powerup_1", Play.Sprite ("PowerUpTimer"));
			// Power-up 1 lasts ten seconds: the timer blinks from 8.0 s, the state is still 1 at
			// 8.1 s, and it is cleared by 10.0 s.
			p.Run ("wait 7.9");
			Assert.False (Play.Get<Animator> ("PowerUpTimer").enabled);
			p.Run ("wait 0.2");
			Assert.True (Play.Get<Animator> ("PowerUpTimer").enabled);
			Assert.Equal (1, GamePlayScript.powerUpCurrentState);
			p.Run ("wait 1.9");
			Assert.Equal (-1, GamePlayScript.powerUpCurrentState);
			Assert.False (Play.Active ("PowerUpTimer"));
		}
	}

	[Fact]
	public void PauseHoldsPickupsAndThePowerUpTimer ()
	{
		using (var p = new Play (false, Play.Seen)) {
			p.Round ();
			p.Run ("click GamePlayInfoPanel onPowerUp 0", "wait 1", "click GamePlayInfoPanel onPauseGame");
			Assert.False (Play.Get<Animator> ("Watt(Clone)").enabled);
			// Ten paused seconds must leave the watt in place, SlowFactor at 3 and the timer
			// shown, so neither clock runs while paused.
			p.Run ("wait 10");
			Assert.True (Play.Active ("Watt(Clone)"));
			Assert.Equal (3, RotatioConstants.SlowFactor);
			Assert.True (Play.Active ("PowerUpTimer"));
			p.Run ("click GamePlayInfoPanel onUnpauseGame");
			Assert.True (Play.Get<Animator> ("Watt(Clone)").enabled);
			p.Run ("wait 1.5");
			Assert.True (Play.Active ("Watt(Clone)"));
			p.Run ("wait 0.6");
			// Obj searches inactive objects too, so a null result means the watt clone was
			// removed, not merely hidden.
			Assert.Null (Play.Obj ("Watt(Clone)"));
			Assert.Equal (3, RotatioConstants.SlowFactor);
			p.Run ("wait 2");
			// Only unpaused time counts toward power-up 0. It is still active after 1 + 2.1 = 3.1
			// s of play and ended by 5.1 s.
			Assert.Equal (1, RotatioConstants.SlowFactor);
		}
	}

	[Fact]
	public void BackLeavesBeforeTheTapPausesResumesAndWaitsOnTheScoreBoard ()
	{
		using (var p = new Play (false, Play.Seen)) {
			p.Run ("wait 1", "click MainMenuCanvas onPlayAnimation 0", "wait 2");
			Assert.Equal (State.GAME_PLAY, p.State);
			// Before the first tap, back leaves the round for the main menu instead of pausing.
			p.Run ("back", "wait 0.1");
			Assert.Equal ("MainMenu", Engine.ActiveScene);
			Assert.Equal (State.MAIN_MENU, p.State);
			p.Run ("click MainMenuCanvas onPlayAnimation 0", "wait 2", "tap", "back");
			Assert.Equal (State.PAUSED, p.State);
			Assert.True (Play.Active ("PauseMenu"));
			// Back on the pause menu resumes only after a delay: the state is still PAUSED at 0.9
			// s and is GAME_PLAY_BEGIN by 1.1 s.
			p.Run ("back", "wait 0.9");
			Assert.Equal (State.PAUSED, p.State);
			p.Run ("wait 0.2");
			Assert.Equal (State.GAME_PLAY_BEGIN, p.State);
			Assert.False (Play.Active ("PauseMenu"));
			// On the score board, back keeps both the GamePlay scene and the SCORE_BOARD state.
			p.Run ("touch EnemyLineLeft", "wait 1", "back", "wait 2");
			Assert.Equal (State.SCORE_BOARD, p.State);
			Assert.Equal ("GamePlay", Engine.ActiveScene);
		}
	}

	[Fact]
	public void ATutorialCrashReplaysTheTutorialAndBackLeavesIt ()
	{
		// With no stored prefs, the first round is the tutorial. The 3.1 s wait comes after the
		// tap and before the crash.
		using (var p = new Play ()) {
			p.Run ("wait 1", "click MainMenuCanvas onPlayAnimation 0", "wait 2", "tap", "wait 3.1");
			string log = p.Run ("touch EnemyLineLeft", "wait 1.9");
			Assert.False (Play.Active ("ArmLine"));
			Assert.False (Play.Active ("PauseButton"));
			// About three seconds after a tutorial crash, the arm line returns in the TUTORIAL
			// state, with no score board and no interstitial. prefIsTutorialSeen stays 0, so the
			// tutorial will run again.
			log += p.Run ("wait 1");
			Assert.True (Play.Active ("ArmLine"));
			Assert.False (Play.Active ("ScoreBoard"));
			Assert.DoesNotContain ("showing interstitial", log);
			Assert.Equal (State.TUTORIAL, p.State);
			Assert.Equal (0, Play.Pref ("prefIsTutorialSeen"));
			Assert.Equal ("TAP AND HOLD ANYWHERE TO CHANGE DIRECTIONS", Play.Text ("TutorialLabel"));
			p.Run ("back");
			Assert.Equal ("MainMenu", Engine.ActiveScene);
		}
	}

	[Fact]
	public void TheInterstitialShowsOnlyOnTheScoreBoardAndNeverOnceAdsAreRemoved ()
	{
		// The ad loaded for the first round is ready in every state that follows.
		const string quitFirstRound = "wait 1|click MainMenuCanvas onPlayAnimation 0|wait 2|back|wait 0.1";
		// The pause and unpause before the crash make sure that pausing alone never shows the
		// loaded ad.
		const string playAndCrash = "click MainMenuCanvas onPlayAnimation 0|wait 2|tap|click GamePlayInfoPanel onPauseGame|"
			+ "click GamePlayInfoPanel onUnpauseGame|touch EnemyLineLeft|wait 0.7";
		using (var p = new Play (false, Play.Seen)) {
			string log = p.Run (quitFirstRound.Split ('|'));
			Assert.Contains ("Ads: interstitial loaded", log);
			log = p.Run (playAndCrash.Split ('|'));
			Assert.DoesNotContain ("showing interstitial", log);
			// The ad must not appear within 0.7 s of the crash, but it must appear by 0.9 s,
			// together with the score board.
			Assert.Contains ("Ads: showing interstitial", p.Run ("wait 0.2"));
			Assert.Equal (State.SCORE_BOARD, p.State);
		}
		using (var p = new Play (false, Play.Seen)) {
			// The Play constructor turns paid billing off, so paid billing has to be switched on
			// after construction.
			Billing.SetPaidForTests (true);
			p.Run (quitFirstRound.Split ('|'));
			p.Run ("click MainMenuCanvas onAdsRemoveButton", "wait 0.1", "click IAPPopup(Clone) hidePopup");
			string log = p.Run (playAndCrash.Split ('|')) + p.Run ("wait 0.2");
			Assert.Equal (State.SCORE_BOARD, p.State);
			Assert.DoesNotContain ("interstitial requested", log);
			Assert.DoesNotContain ("showing interstitial", log);
		}
	}

	[Fact]
	public void AScoreBelowTheBestKeepsItWithoutTheNewBestLabel ()
	{
		// A best score of 5 and a round that crashes at 0 must leave the best at 5 on screen and
		// in prefs, with NewBestLabel hidden.
		using (var p = new Play (false, "isLaunchedFirstTime=1", "prefIsTutorialSeen=1", "prefPlayerBestScore=5")) {
			p.Round ();
			p.Run ("touch EnemyLineLeft", "wait 1");
			Assert.Equal ("0", Play.Digits ("CurrentScore"));
			Assert.Equal ("5", Play.Digits ("BestScore"));
			Assert.False (Play.Active ("NewBestLabel"));
			Assert.Equal (5, Play.Pref ("prefPlayerBestScore"));
		}
	}

	[Fact]
	public void UnaffordablePicksOpenTheStoreAndOwnedOnesSelectFree ()
	{
		using (var p = new Play (false, Play.Seen)) {
			p.Run ("wait 1");
			// These prefs mark character 1 and power-up 1 as owned before the panels open, so the
			// first slide right lands on an item whose label reads SELECT.
			Play.SetPref ("prefCharacter_1", 1);
			Play.SetPref ("prefPowerUp_1", 1);
			p.Run ("click MainMenuCanvas onCharacter", "click CharacterPanel onSlideRight");
			Assert.Equal ("SELECT", Play.Text ("CharacterSelectLabel"));
			p.Run ("click CharacterPanel onButtonClicked", "click CharacterPanel onSlideRight");
			Assert.Equal (1, Play.Pref ("prefCharacterSelected"));
			Assert.Equal ("1500 WATTS", Play.Text ("CharacterSelectLabel"));
			Assert.Equal ("Menu/button_disable", Play.Sprite ("CharacterSelect"));
			p.Run ("click CharacterPanel onButtonClicked");
			Assert.Equal (State.POPUP_STORE, p.State);
			Assert.False (Play.Active ("CharacterPanel"));
			Assert.Equal (0, Play.Pref ("prefCharacter_2"));

			p.Run ("click MainMenuCanvas onPowerup", "click PowerUpPanel onSlideRight");
			Assert.Equal ("SELECT", Play.Text ("PowerUpSelectLabel"));
			p.Run ("click PowerUpPanel onButtonClicked", "click PowerUpPanel onSlideRight");
			Assert.Equal (1, Play.Pref ("prefPowerUpSelected"));
			Assert.Equal ("1500 WATTS", Play.Text ("PowerUpSelectLabel"));
			Assert.Equal ("Menu/button_disable", Play.Sprite ("PowerUpSelect"));
			Assert.False (Play.Active ("PowerUpRight"));
			p.Run ("click PowerUpPanel onButtonClicked");
			Assert.Equal (State.POPUP_STORE, p.State);
			Assert.False (Play.Active ("PowerUpPanel"));
			Assert.Equal (0, Play.Pref ("prefPowerUp_2"));
			Assert.Equal (250, Play.Pref ("prefWatts"));
		}
	}

	[Fact]
	public void APaidPurchaseAddsThePackWattsAndRemovesAdsWhichRestoreBringsBack ()
	{
		using (var p = new Play (false, Play.Seen)) {
			Billing.SetPaidForTests (true);
			p.Run ("wait 1", "click MainMenuCanvas onStore");
			string log = p.Run ("click MainMenuCanvas onWattsPurschase 3", "wait 0.1");
			Assert.Equal (1250, Play.Pref ("prefWatts"));
			Assert.Equal ("1250", Play.Text ("StoreWatts"));
			Assert.Equal ("PURCHASE SUCCESSFUL", Play.Text ("Message"));
			Assert.Contains ("Analytics: business event", log);
			p.Run ("click IAPPopup(Clone) hidePopup", "click MainMenuCanvas onWattsPurschase 1", "wait 0.1", "click IAPPopup(Clone) hidePopup",
				"click MainMenuCanvas onWattsPurschase 2", "wait 0.1", "click IAPPopup(Clone) hidePopup");
			Assert.Equal (1850, Play.Pref ("prefWatts"));
			p.Run ("click MainMenuCanvas onAdsRemoveButton", "wait 0.1");
			Assert.Equal (1, Play.Pref ("prefIsIgnoreAds"));
			Assert.False (Play.Active ("RemoveAdsButton") || Play.Active ("RestoreButton"));

			// As after a reinstall: the stored flag is gone, the store still knows the purchase.
			Play.SetPref ("prefIsIgnoreAds", 0);
			// The button is turned back on by hand before the restore, so the final assertion
			// shows that the restore hides it again.
			p.Run ("click IAPPopup(Clone) hidePopup", "click RemoveAdsButton SetActive true", "click MainMenuCanvas onRestoreTransButton", "wait 0.1");
			Assert.Equal ("PURCHASES RESTORED", Play.Text ("Message"));
			Assert.Equal (1, Play.Pref ("prefIsIgnoreAds"));
			Assert.False (Play.Active ("RemoveAdsButton"));
		}
	}

	[Fact]
	public void TheAmazonBuildUsesGameCircleAndSendsNoAnalytics ()
	{
		// With the first constructor argument true, the leaderboard, achievement, rating and score
		// calls must print the alternate service's lines. The run must print no "Google Play
		// Games" or "Analytics:" line. One counted pass before the crash posts a score of 1.
		using (var p = new Play (true, Play.Seen)) {
			string log = p.Run ("wait 1", "click MainMenuCanvas onShowLeaderBoard", "click MainMenuCanvas onShowAchievements",
				"click MainMenuCanvas onShowRateUs", "click MainMenuCanvas onPlayAnimation 0", "wait 2", "tap",
				"touch CrossedEnemy", "touch EnemyLineLeft", "wait 1");
			Assert.Contains ("GameCircle: signed in", log);
			Assert.Contains ("GameCircle: showing leaderboards", log);
			Assert.Contains ("GameCircle: showing achievements", log);
			Assert.Contains ("[device] opens amzn://apps/android?p=", log);
			Assert.Contains ("GameCircle: achievement YOUR_ACHIEVEMENT_ID_HORIZONTAL_OPENING progress 100", log);
			Assert.Contains ("GameCircle: score 1 posted to YOUR_LEADERBOARD_ID", log);
			Assert.DoesNotContain ("Google Play Games", log);
			Assert.DoesNotContain ("Analytics:", log);
			Assert.Equal (State.SCORE_BOARD, p.State);
		}
	}
}
