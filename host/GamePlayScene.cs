// The play scene. World units: the screen is about 5.6 wide and 10 high around the origin. The arm
// box starts at the centre; its line turns 60 degrees a second and carries the target 100 units out,
// so at the normal speed the box moves about 1.15 units a second (GamePlayScript moves it by the
// target's world position times GameSpeed) on a circle about 2.2 across. EnemyPanel is a canvas
// scaled so that its local band x -837..804, y -2158..50 (HurdleObjectScript) covers the screen;
// barriers and pickups live in it.
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	static class GamePlayScene
	{
		internal static void Build ()
		{
			// Only this scene's camera has ShakeCamera and the ShakeObject tag. GameEndScript is
			// given its Camera component directly below.
			GameObject camera = Game.Make ("Main Camera", null, "ShakeObject");
			Camera cameraComp = camera.AddComponent<Camera> ();
			camera.AddComponent<ShakeCamera> ();
			// Game.Format prints this Gradient material's top and bottom colours when the object
			// is shown.
			Game.Make ("Background", null, "BgColor").AddComponent<Renderer> ().sharedMaterial = new Material ("Gradient");

			GameObject world = Game.Make ("GamePlay");
			// One object carries the four scene scripts. Their references are set near the end,
			// once every target object exists.
			GameObject scene = Game.Make ("GamePlayScene", world, "GamePlaySceneScript");
			GamePlayScript play = scene.AddComponent<GamePlayScript> ();
			ToggleAssetScript toggle = scene.AddComponent<ToggleAssetScript> ();
			FlashyScript flash = scene.AddComponent<FlashyScript> ();
			GameEndScript end = scene.AddComponent<GameEndScript> ();

			// The arm: the box moves, the line turns, the character image shows the direction.
			GameObject box = Game.Make ("ArmBox", world, "ArmBox");
			box.AddComponent<AudioSource> ().clip = new AudioClip ("collide", 1.2f);
			box.AddComponent<BoxCollider2D> ();
			box.AddComponent<ArmScript> ();
			GameObject line = Game.Make ("ArmLine", box, "ArmLine");
			// Target and TargetInverse are children of the line, so they turn with it. The inverse
			// sits on the opposite side, rotated 180 degrees so its local x axis points the other
			// way.
			GameObject target = Game.Make ("Target", line, 100, 0);
			GameObject targetInverse = Game.Make ("TargetInverse", line, -100, 0);
			targetInverse.transform.localRotation = Quaternion.Euler (0, 0, 180);
			GameObject lineRight = SpriteObject ("ArmLineRight", line, new Sprite ("arm_line"));
			GameObject lineLeft = SpriteObject ("ArmLineLeft", line, new Sprite ("arm_line"));
			// The four character images share the ImgArm tag and use the Characters art from
			// Assets. Only Arm stays active; the other three are switched off at the end of Build.
			GameObject arm = SpriteObject ("Arm", box, Game.Art ("Characters/ch_1"), "ImgArm");
			GameObject wheel = SpriteObject ("ArmWheel", box, Game.Art ("Characters/ch_2"), "ImgArm");
			GameObject robo = SpriteObject ("ArmRobo", box, Game.Art ("Characters/ch_3"), "ImgArm");
			// ArmRobo_b is a child of ArmRobo, so it is hidden along with it.
			GameObject roboB = SpriteObject ("ArmRobo_b", robo, new Sprite ("robo_b"));
			GameObject tesseract = SpriteObject ("ArmTesseract", box, Game.Art ("Characters/ch_4"), "ImgArm");
			foreach (GameObject character in new[] { arm, wheel, robo, tesseract })
				character.AddComponent<Animator> ();
			GameObject exploder = Game.Make ("Exploder", box, "Exploder");
			exploder.AddComponent<ParticleEmitter> ();
			exploder.AddComponent<Renderer> ();
			GameObject exploderLine = Game.Make ("ExploderLine", box, "ExploderLine");
			exploderLine.AddComponent<ParticleSystem> ();
			exploderLine.AddComponent<Renderer> ();

			// The barrier: two halves with the gap (CrossedEnemy) between them.
			GameObject panel = Game.Make ("EnemyPanel", world, 0.07f, 4.775f);
			panel.transform.localScale = new Vector3 (0.0045f, 0.0045f, 1);
			// Hurdle sits at local (50, 1), which is world x 0.07 + 0.225 = 0.295.
			GameObject hurdle = Game.Make ("Hurdle", panel, 50, 1, "HurdleObject");
			hurdle.AddComponent<CanvasGroup> ();
			hurdle.AddComponent<HurdleObjectScript> ();
			GameObject hurdleAnim = Game.Make ("HurdleAnim", hurdle, "HurdleAnimObject");
			// The hurdle's Animator starts disabled, and HurdleAnimScript gets both halves as
			// fields instead of looking them up.
			hurdleAnim.AddComponent<Animator> ().enabled = false;
			HurdleAnimScript halves = hurdleAnim.AddComponent<HurdleAnimScript> ();
			halves.leftPart = Game.Make ("LeftPart", hurdleAnim);
			halves.rightPart = Game.Make ("RightPart", hurdleAnim);
			halves.leftPart.AddComponent<CanvasGroup> ();
			halves.rightPart.AddComponent<CanvasGroup> ();
			// The halves sit at x -550 and 550, and each circle sits 450 back toward the middle.
			// That puts the circles at -100 and 100 local, 200 units apart, which is 0.9 world
			// units at this scale.
			GameObject enemyLineLeft = Barrier ("EnemyLineLeft", halves.leftPart, -550);
			GameObject enemyLineRight = Barrier ("EnemyLineRight", halves.rightPart, 550);
			GameObject enemyCirLeft = Game.Picture ("EnemyCirLeft", enemyLineLeft, Game.Art ("Black/Enemy_Black"));
			GameObject enemyCirRight = Game.Picture ("EnemyCirRight", enemyLineRight, Game.Art ("Black/Enemy_Black"));
			enemyCirLeft.transform.localPosition = new Vector3 (450, 0, 0);
			enemyCirRight.transform.localPosition = new Vector3 (-450, 0, 0);
			// The gap's collider belongs to the hurdle itself, not to either half, so it does not
			// move with the halves' own objects.
			GameObject gap = Game.Make ("CrossedEnemy", hurdle, "CrossedEnemy");
			gap.AddComponent<BoxCollider2D> ();
			gap.AddComponent<AudioSource> ().clip = new AudioClip ("cross_enemy", 0.5f);
			Game.Make ("CloseProximity", hurdle).AddComponent<BoxCollider2D> ();
			// This collider sits 150 local units, or 0.675 world units, below the hurdle's origin.
			Game.Make ("TutorialColliderAfter", hurdle, 0, -150, "tutorialColliderAfter").AddComponent<BoxCollider2D> ();

			GameObject border = Game.Make ("ScreenBoarder", world);
			border.AddComponent<CanvasGroup> ();
			// All four borders share the tag ScreenCollider. The barrier halves, by contrast, are
			// tagged with their own names.
			GameObject borderLeft = Border ("ScreenBoarderLeft", border, -2.8f, 0);
			GameObject borderRight = Border ("ScreenBoarderRight", border, 2.8f, 0);
			GameObject borderTop = Border ("ScreenBoarderTop", border, 0, 5);
			GameObject borderBottom = Border ("ScreenBoarderBottom", border, 0, -5);

			// The UI: the in-play display, then the info panel with score board, pause menu and the rest.
			GameObject canvas = Game.Make ("Canvas", null, "MainPanel");
			canvas.AddComponent<AudioSource> ().clip = new AudioClip ("gameplay_music", 90f);
			GameObject display = Game.Make ("GamePlayDisplayPanel", canvas, "GamePlayDisplayPanel");
			GameObject score = Game.Make ("ScoreOnScreen", display, "ScoreOnScreen");
			// Three ScoreScripts are built, with stateOfObject 0 here, 1 for CurrentScore and 2
			// for BestScore. Only BestScore gets a HighScoreLabel.
			score.AddComponent<ScoreScript> ().stateOfObject = 0;
			score.AddComponent<CanvasGroup> ();
			GameObject pause = Game.Picture ("PauseButton", display, Game.Art ("Black/pause_unpressed"), "PauseButton");
			pause.AddComponent<Button> ();
			Game.Label ("PauseButtonLabel", pause, "Pause", "PauseButtonLabel");
			GameObject wattCharge = Game.Picture ("WattCharge", display, new Sprite ("watt_charge"), "WattCharge");
			Text wattText = Game.Label ("WattText", wattCharge, "0");
			// The timer starts with no sprite and a disabled Animator, so Game.Shows lists nothing
			// for it until a sprite is set.
			GameObject timer = Game.Picture ("PowerUpTimer", display, null, "PowerUpTimerParent");
			timer.AddComponent<Animator> ().enabled = false;
			GameObject speedUp = Game.Picture ("SpeedUp", display, new Sprite ("speed_up"), "speedUpImage");
			Text tutorialLabel = Game.Label ("TutorialLabel", display, "", "tutorialLabel");

			GameObject info = Game.Make ("GamePlayInfoPanel", canvas, "GamePlayInfoPanel");
			MenuScript menu = info.AddComponent<MenuScript> ();
			GameObject board = Game.Make ("ScoreBoard", info);
			Game.Make ("CurrentScore", board).AddComponent<ScoreScript> ().stateOfObject = 1;
			ScoreScript best = Game.Make ("BestScore", board).AddComponent<ScoreScript> ();
			best.stateOfObject = 2;
			// The NEW BEST label is a sibling of the score objects on the board and starts hidden
			// along with them.
			best.HighScoreLabel = Game.Label ("NewBestLabel", board, "NEW BEST").gameObject;
			menu.btnRePlay = Game.Button ("ReplayButton", board);
			menu.btnMenu = Game.Button ("MenuButton", board);
			foreach (string name in new[] { "LeaderboardButton", "ShareButton", "FacebookButton", "TwitterButton" })
				Game.Button (name, board);
			GameObject pauseMenu = Game.Make ("PauseMenu", info);
			menu.btnUnpause = Game.Button ("UnpauseButton", pauseMenu);
			Game.Button ("PauseMenuButton", pauseMenu);
			GameObject tutorial = Game.Make ("TutorialPanel", info);
			Game.Label ("TutorialText", tutorial, "PASS THROUGH EACH GAP");

			// The debug panel: ControlScript reads the speeds and hides it at its Start.
			ControlScript control = Game.Make ("ControlPanel", info).AddComponent<ControlScript> ();
			control.txtSpeed = Game.Label ("TxtSpeed", control.gameObject, "");
			control.txtRotation = Game.Label ("TxtRotation", control.gameObject, "");
			foreach (string name in new[] { "SpeedUpButton", "SpeedDownButton", "RotationUpButton", "RotationDownButton" })
				Game.Button (name, control.gameObject);

			GameObject fade = Game.Make ("FadeEffect", info, "FadeEffect");
			// The overlay starts fully transparent. menuScriptObject points at the info panel that
			// holds MenuScript.
			fade.AddComponent<Image> ().color = new Color (0, 0, 0, 0);
			FadeScript fader = fade.AddComponent<FadeScript> ();
			fader.animationTime = 0.5f;
			fader.menuScriptObject = info;

			// The fields are assigned directly, and only after all the objects above exist.
			play.boxObject = box;
			play.lineObject = line;
			play.targetObject = target;
			play.targetInverseObject = targetInverse;
			play.ScoreObject = score;
			play.textTabObject = tutorialLabel.gameObject;
			play.ArmObject = arm;
			play.ArmObjectWheel = wheel;
			play.ArmObjectRobo = robo;
			play.ArmObjectTesseract = tesseract;
			play.gameEndScript = end;
			play.ScoreBoardObject = board;
			play.PauseMenuObject = pauseMenu;
			play.TutorialObject = tutorial;

			toggle.ArmObject = arm;
			toggle.ArmObjectWheel = wheel;
			toggle.ArmObjectRobo = robo;
			toggle.ArmObjectRobo_b = roboB;
			toggle.ArmObjectTesseract = tesseract;
			toggle.ArmLineRightObject = lineRight;
			toggle.ArmLineLeftObject = lineLeft;
			toggle.ScreenBoarderLeft = borderLeft;
			toggle.ScreenBoarderRight = borderRight;
			toggle.ScreenBoarderTop = borderTop;
			toggle.ScreenBoarderBottom = borderBottom;
			toggle.EnemyLineLeft = enemyLineLeft;
			toggle.EnemyLineRight = enemyLineRight;
			toggle.EnemyCirLeft = enemyCirLeft;
			toggle.EnemyCirRight = enemyCirRight;
			toggle.PauseButton = pause;
			toggle.PowerUpTimer = timer;
			toggle.CurrencyCounter = wattCharge;
			toggle.CurrencyCounterText = wattText.gameObject;

			flash.screenBoarderObject = border;
			flash.hurdleObject = hurdle;

			end.boxObject = box;
			end.hurdleObject = hurdle;
			end.CameraComp = cameraComp;

			// Deactivation comes last, so every reference above is already set on hidden objects,
			// and Game.Find can still reach them when activeOnly is false.
			foreach (GameObject inactive in new[] { wheel, robo, tesseract, board, best.HighScoreLabel, pauseMenu, tutorial })
				inactive.SetActive (false);
		}

		static GameObject SpriteObject (string name, GameObject parent, Sprite sprite, string tag = null)
		{
			GameObject go = Game.Make (name, parent, tag);
			go.AddComponent<SpriteRenderer> ().sprite = sprite;
			return go;
		}

		/// <summary>One half of a barrier; touching it ends the round.</summary>
		static GameObject Barrier (string name, GameObject parent, float x)
		{
			// Each barrier half is tagged with its own name, so the left and right halves carry
			// different tags.
			GameObject go = Game.Picture (name, parent, new Sprite ("enemy_line"), name);
			go.transform.localPosition = new Vector3 (x, 0, 0);
			go.AddComponent<BoxCollider2D> ();
			return go;
		}

		/// <summary>A screen edge; touching it ends the round.</summary>
		static GameObject Border (string name, GameObject parent, float x, float y)
		{
			GameObject go = Game.Picture (name, parent, new Sprite ("border"), "ScreenCollider");
			go.transform.localPosition = new Vector3 (x, y, 0);
			go.AddComponent<BoxCollider2D> ();
			return go;
		}
	}
}
