// What the scripts load through Resources: blank placeholder sprites, the score digit sheets, the
// hurdle animator controllers and the prefabs, registered under the paths the scripts use.
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	/// <summary>
	/// Every path here gets a sprite built from that same path and registered under it, so a script
	/// that loads one of these paths gets a sprite and not null.
	/// </summary>
	static class Assets
	{
		static readonly string[] sprites = {
			"Menu/sound_on_unpressed", "Menu/sound_off_unpressed", "Menu/button_enable", "Menu/button_disable",
			"White/Enemy_White", "Black/Enemy_Black", "White/pause_unpressed", "Black/pause_unpressed",
			"Characters/ch_1", "Characters/ch_2", "Characters/ch_3", "Characters/ch_4",
			"PowerUps/powerup_0", "PowerUps/powerup_1", "PowerUps/powerup_2"
		};

		/// <summary>
		/// Called from Game.Setup behind its ready flag, before any scene is loaded. Every
		/// Resources entry the scene scripts load is therefore in place first.
		/// </summary>
		internal static void Register ()
		{
			foreach (string path in sprites)
				Resources.Register (path, new Sprite (path));
			// Each score sheet is an array of ten sprites, indexed by digit; see Digits.
			Resources.Register ("White/Score_White", Digits ("Score_White_"));
			Resources.Register ("White/Score_White_SB", Digits ("Score_White_SB_"));
			Resources.Register ("Animations/HurdleBody_Disappearing", new RuntimeAnimatorController ("HurdleBody_Disappearing"));
			Resources.Register ("Animations/HurdleBody_OP", new RuntimeAnimatorController ("HurdleBody_OP"));

			// The prefab templates are made inside the callback handed to Engine.Build. Each one
			// is created, given its components and registered under its Prefabs path.
			// GameManager.postOnTwitter, for one, instantiates Prefabs/TweetDialog.
			Engine.Build (() => {
				// One digit of a ScoreScript display.
				GameObject image = new GameObject ("Image");
				image.AddComponent<Image> ();
				Resources.Register ("Prefabs/Image", image);

				// A null parent makes a root object, and the third argument becomes its tag.
				GameObject popup = Game.Make ("IAPPopup", null, "IAPPopup");
				popup.AddComponent<Image> ().sprite = new Sprite ("popup");
				// The message label is a child of the popup, so textMsg points into the popup's
				// own hierarchy.
				popup.AddComponent<IAPPopup> ().textMsg = Game.Label ("Message", popup, "");
				Resources.Register ("Prefabs/IAPPopup", popup);

				GameObject tweet = Game.Make ("TweetDialog", null, "PopupTwitter");
				tweet.AddComponent<Image> ().sprite = new Sprite ("popup");
				tweet.AddComponent<TweetDialogScript> ().popUpText = Game.Label ("PopUpText", tweet, "");
				Resources.Register ("Prefabs/TweetDialog", tweet);

				// Sprites 0, 1 and 2 are the charges 1, 3 and 5.
				GameObject watt = Game.Make ("Watt", null, "WattObject");
				watt.AddComponent<Image> ();
				watt.AddComponent<Animator> ();
				watt.AddComponent<BoxCollider2D> ();
				watt.AddComponent<WattsScripts> ().WattSpitres = new[] { new Sprite ("watt_1"), new Sprite ("watt_3"), new Sprite ("watt_5") };
				Resources.Register ("Prefabs/WattObject", watt);

				GameObject powerUp = Game.Make ("PowerUp", null, "PowerUpObject");
				powerUp.AddComponent<Image> ();
				powerUp.AddComponent<BoxCollider2D> ();
				powerUp.AddComponent<PowerUpObjectScript> ();
				Resources.Register ("Prefabs/PowerUpObject", powerUp);
			});
		}

		/// <summary>A sprite sheet with the digits 0 to 9 in order.</summary>
		static Sprite[] Digits (string prefix)
		{
			// For the prefix "Score_White_" this yields the sprites Score_White_0 to
			// Score_White_9. Game.Shows reads a digit back as the last character of a sprite's
			// name, so each suffix must stay a single character.
			var sheet = new Sprite[10];
			for (int i = 0; i < 10; i++)
				sheet [i] = new Sprite (prefix + i);
			return sheet;
		}
	}
}
