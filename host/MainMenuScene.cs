// The main menu: background, the menu canvas with its MenuScript and buttons, and the store,
// character and power-up panels inside MainPanel (all closed at start), and the fade overlay.
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	static class MainMenuScene
	{
		internal static void Build ()
		{
			Game.Make ("Main Camera").AddComponent<Camera> ();
			Game.Make ("Background", null, "BgColor").AddComponent<Renderer> ().sharedMaterial = new Material ("Gradient");
			// Unlike the play scene, this camera has no ShakeCamera and no tag.
			Game.Make ("MainMenuScene").AddComponent<MainMenuSceneScript> ();

			GameObject canvas = Game.Make ("MainMenuCanvas", null, "MainMenuCanvas");
			// MenuScript sits on the canvas, and FadeScript's menuScriptObject below points back
			// at that same canvas.
			MenuScript menu = canvas.AddComponent<MenuScript> ();
			menu.btnPlay = Game.Button ("PlayButton", canvas);
			// imgSound is the SoundButton's Image, whose placeholder sprite is built from the name
			// SoundButton.
			menu.imgSound = Game.Button ("SoundButton", canvas).GetComponent<Image> ();
			foreach (string name in new[] { "LeaderboardButton", "AchievementsButton", "RateButton", "ShareButton", "FacebookButton",
				"TwitterButton", "StoreButton", "CharactersButton", "PowerUpsButton" })
				Game.Button (name, canvas);
			// These two buttons are the only ones here with tags, AdsBtn and RestoreTransc.
			Game.Button ("RemoveAdsButton", canvas, "AdsBtn");
			Game.Button ("RestoreButton", canvas, "RestoreTransc");
			menu.BlockerObject = Game.Make ("Blocker", canvas);
			// The Blocker is a transparent image shared with the fader through BlockerObject.
			menu.BlockerObject.AddComponent<Image> ().color = new Color (0, 0, 0, 0);

			// MainPanel holds all three popups. Each popup is also deactivated at the end, so
			// activating MainPanel alone shows none of them.
			menu.MainPanel = Game.Make ("MainPanel", canvas);
			menu.storePanel = Game.Make ("StorePanel", menu.MainPanel, "PopupStore");
			menu.storePanel.AddComponent<StoreScript> ();
			// GameManager.showTotalWatts finds this label by the StoreWattsText tag to write the
			// watt count. It starts empty, so show lists nothing for it.
			Game.Label ("StoreWatts", menu.storePanel, "", "StoreWattsText");
			foreach (string name in new[] { "Watt100Button", "Watt500Button", "Watt1000Button", "StoreCloseButton" })
				Game.Button (name, menu.storePanel);

			menu.CharacterPanel = Game.Make ("CharacterPanel", menu.MainPanel, "PopupCharacter");
			CharacterScript character = menu.CharacterPanel.AddComponent<CharacterScript> ();
			character.TextHeader = Game.Label ("CharacterName", menu.CharacterPanel, "");
			character.ImageCharacter = Game.Picture ("CharacterImage", menu.CharacterPanel, null).GetComponent<Image> ();
			character.BtnLeft = Game.Button ("CharacterLeft", menu.CharacterPanel);
			character.BtnRight = Game.Button ("CharacterRight", menu.CharacterPanel);
			character.BtnSelection = Game.Button ("CharacterSelect", menu.CharacterPanel);
			// buttonImage is the select button's own Image, not a separate object.
			character.buttonImage = character.BtnSelection.GetComponent<Image> ();
			Game.Label ("CharacterSelectLabel", character.BtnSelection, "");
			Game.Button ("CharacterCloseButton", menu.CharacterPanel);

			menu.powerUpPanel = Game.Make ("PowerUpPanel", menu.MainPanel, "PopupPower");
			PowerUpScript powerUp = menu.powerUpPanel.AddComponent<PowerUpScript> ();
			powerUp.TextHeader = Game.Label ("PowerUpName", menu.powerUpPanel, "");
			powerUp.ImagePowerUp = Game.Picture ("PowerUpImage", menu.powerUpPanel, null).GetComponent<Image> ();
			powerUp.BtnLeft = Game.Button ("PowerUpLeft", menu.powerUpPanel);
			powerUp.BtnRight = Game.Button ("PowerUpRight", menu.powerUpPanel);
			powerUp.BtnSelection = Game.Button ("PowerUpSelect", menu.powerUpPanel);
			Game.Label ("PowerUpSelectLabel", powerUp.BtnSelection, "");
			Game.Button ("PowerUpCloseButton", menu.powerUpPanel);

			GameObject fade = Game.Make ("FadeEffect", canvas, "FadeEffect");
			fade.AddComponent<Image> ().color = new Color (0, 0, 0, 0);
			FadeScript fader = fade.AddComponent<FadeScript> ();
			fader.animationTime = 0.5f;
			fader.menuScriptObject = canvas;
			fader.BlockerObject = menu.BlockerObject;

			// Everything is deactivated only after the wiring, so the references held by
			// MenuScript and FadeScript already point at these objects.
			menu.BlockerObject.SetActive (false);
			menu.MainPanel.SetActive (false);
			menu.storePanel.SetActive (false);
			menu.CharacterPanel.SetActive (false);
			menu.powerUpPanel.SetActive (false);
		}
	}
}
