// Runs the game as the host does, from a clean start each time: a fresh prefs file, engine and
// static fields, the printed lines captured, then the host's commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

sealed class Play : IDisposable
{
	/// <summary>The stored prefs of a player who has seen the tutorial.</summary>
	public static readonly string[] Seen = { "isLaunchedFirstTime=1", "prefIsTutorialSeen=1", "prefWatts=250" };

	readonly string file = Path.GetTempFileName ();
	readonly List<string> log = new List<string> ();

	/// <summary>prefs: the stored "key=value" pairs the app starts with.</summary>
	public Play (bool amazon = false, params string[] prefs)
	{
		File.WriteAllLines (file, prefs.Select (p => p.Replace ('=', '\t')));
		Environment.SetEnvironmentVariable ("PLAYERPREFS_PATH", file);
		Engine.Reset ();
		Engine.Output = log.Add;
		RotatioConstants.isAssetStateBlack = true;
		RotatioConstants.isInvincible = false;
		RotatioConstants.currentScore = 0;
		RotatioConstants.isTutorial = true;
		RotatioConstants.GameSpeed = 0.0115f;
		RotatioConstants.GameRotation = -1;
		RotatioConstants.SlowFactor = 1;
		RotatioConstants.WATT_CHARGE_CURRENT_VALUE = 1;
		RotatioConstants.isMenuButtonInvincible = false;
		RotatioConstants.SOUND_PLAY_ELIMINATION_TIME = 0;
		RotatioConstants.FADER_VALUE = 0;
		GamePlayScript.isGamePause = GamePlayScript.isBegin = false;
		GamePlayScript.powerUpCurrentState = -1;
		GamePrefManager.isAmazonBuild = amazon;
		MoPubAndroidManager.INTERSTITIAL_AD_STATE = MoPubAndroidManager.INTERSTITIAL_STATES.NONE;
		Billing.SetPaidForTests (false);
		// Sign-ins and the pause event's subscribers outlast a run as well.
		Static (typeof(GooglePlayGames.PlayGamesPlatform), "instance", null);
		Static (typeof(AGSClient), "ready", false);
		Static (typeof(Facebook.FacebookShare), "<IsInitialized>k__BackingField", false);
		Static (typeof(GameManager), "onTogglePaused", null);
		UnityEngine.Random.InitState (1);
		Host.Game.Setup ();
		Host.Game.Start ();
	}

	static void Static (Type type, string field, object value)
	{
		type.GetField (field, BindingFlags.Static | BindingFlags.NonPublic).SetValue (null, value);
	}

	/// <summary>Runs host commands; returns what they printed.</summary>
	public string Run (params string[] commands)
	{
		int from = log.Count;
		foreach (string c in commands)
			Host.Game.Execute (c);
		return string.Join ("\n", log.Skip (from));
	}

	/// <summary>From the start to a round that the first tap has begun.</summary>
	public string Round ()
	{
		return Run ("wait 1", "click MainMenuCanvas onPlayAnimation 0", "wait 2", "tap");
	}

	public GameManager.GameState State { get { return GameManager.Instance.GetCurrentGameState (); } }

	public static int Pref (string key) { return PlayerPrefs.GetInt (key, 0); }

	public static void SetPref (string key, int value) { PlayerPrefs.SetInt (key, value); }

	/// <summary>The object by name, active ones first.</summary>
	public static GameObject Obj (string name)
	{
		var all = new List<GameObject> ();
		foreach (GameObject root in Engine.Roots)
			Collect (root, all);
		return all.Where (g => g.name == name).OrderBy (g => !g.activeInHierarchy).FirstOrDefault ();
	}

	static void Collect (GameObject go, List<GameObject> all)
	{
		all.Add (go);
		foreach (Transform child in go.transform)
			Collect (child.gameObject, all);
	}

	public static bool Active (string name) { return Obj (name) != null && Obj (name).activeInHierarchy; }

	public static T Get<T> (string name) { return Obj (name).GetComponent<T> (); }

	public static string Text (string name) { return Get<Text> (name).text; }

	public static string Sprite (string name) { return Get<Image> (name).sprite.name; }

	public static Vector3 Local (string name) { return Obj (name).transform.localPosition; }

	/// <summary>The digits a ScoreScript display shows.</summary>
	public static string Digits (string name)
	{
		string digits = "";
		foreach (Transform t in Obj (name).transform)
			digits += t.GetComponent<Image> ().sprite.name.Last ();
		return digits;
	}

	public void Dispose ()
	{
		Engine.Output = null;
		File.Delete (file);
	}
}
