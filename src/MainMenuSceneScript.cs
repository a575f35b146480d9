/*
 * Sets up the main menu when its scene starts: sets the game state and menu music, then colours
 * the tagged background's gradient material.
 */
using UnityEngine;

public class MainMenuSceneScript:MonoBehaviour {

	private GameObject mainCanvas;
	private GameObject bgPanel;
	private GameObject BgColor;

	private GameObject backgroundObject;

	void Start () {	
		GameManager.Instance.ChangeState(GameManager.GameState.MAIN_MENU);
		GameManager.Instance.playBgMusic(true, SoundManager.MUSIC_TYPE_MENU);

		this.backgroundObject = GameObject.FindGameObjectWithTag("BgColor");
		this.backgroundObject.GetComponent<Renderer>().material.SetColor("_ColorBottom", UtilsScript.hexToColor("#2b6fc4"));
		this.backgroundObject.GetComponent<Renderer>().material.SetColor("_ColorTop", UtilsScript.hexToColor("#65e2de"));

		// A missing key reads as 0, so the starting balance of 250 watts is granted only once.
		if (GamePrefManager.getPrefsInteger(GamePrefManager.isLaunchedFirstTime) == 0) {
			GamePrefManager.SavePrefs(GamePrefManager.isLaunchedFirstTime, 1);
			
			GamePrefManager.SavePrefs(GamePrefManager.prefWatts, 250);
		}
	}
	
	void Update () {
	}
}
