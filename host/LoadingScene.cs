// The first scene: the loading screen and the managers, which keep themselves through
// DontDestroyOnLoad as root objects.
using UnityEngine;

namespace Host
{
	static class LoadingScene
	{
		internal static void Build ()
		{
			// Each manager gets its own root object. Game.Screen later finds GameManager with
			// FindObjectOfType, so its header shows a state once this scene has run.
			Game.Make ("Loading").AddComponent<LoadingScript> ();
			Game.Make ("GameManager").AddComponent<GameManager> ();

			// Music plays on the manager's own AudioSource, effects and voices on the child's.
			GameObject sound = Game.Make ("SoundManager");
			// The music AudioSource goes on the SoundManager object itself. The effects source is
			// a separate child, so the two never share one component.
			sound.AddComponent<AudioSource> ();
			SoundManager manager = sound.AddComponent<SoundManager> ();
			manager.gamePlayEffectsSource = Game.Make ("EffectsSource", sound).AddComponent<AudioSource> ();
			// Clips are assigned straight to SoundManager fields, each built from a name and a
			// number. Both music tracks use 90.
			manager.buttonClickSound = new AudioClip ("button_click", 1f);
			manager.CrossEnemySound = new AudioClip ("cross_enemy", 0.5f);
			manager.CollideSound = new AudioClip ("collide", 1.2f);
			manager.GamePlaySound = new AudioClip ("gameplay_music", 90f);
			manager.MenuSound = new AudioClip ("menu_music", 90f);
			manager.BatteryCurrencySound = new AudioClip ("battery_currency", 0.4f);
			manager.PowerUpSound = new AudioClip ("power_up", 0.6f);
			manager.Voice_Amazing = new AudioClip ("voice_amazing", 1f);
			manager.Voice_Astounding = new AudioClip ("voice_astounding", 1f);
			manager.Voice_Awesome = new AudioClip ("voice_awesome", 1f);
			manager.Voice_Cool = new AudioClip ("voice_cool", 1f);
			manager.Voice_Good = new AudioClip ("voice_good", 1f);
			manager.Voice_Great = new AudioClip ("voice_great", 1f);
			manager.Voice_Nice = new AudioClip ("voice_nice", 1f);
			manager.Voice_Rotatio = new AudioClip ("voice_title", 1f);
			manager.Voice_Speeding_Up = new AudioClip ("voice_speeding_up", 1f);
			manager.Voice_Striking = new AudioClip ("voice_striking", 1f);

			Game.Make ("GCManager").AddComponent<GCManager> ();
			Game.Make ("AdsManager").AddComponent<AdsManager> ();
			Game.Make ("GAManager").AddComponent<GAManager> ();
			Game.Make ("StoreManager").AddComponent<StoreManager> ();
		}
	}
}
