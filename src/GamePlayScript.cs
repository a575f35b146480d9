/*
 * Runs one round of a Unity game in which a box is steered by holding or releasing the mouse
 * button while hurdles cross the screen. Start chooses the character arm from prefs and finds
 * scene objects by tag. It then shows either the start prompt or the tutorial prompt. Update spins
 * the line and moves the box each frame, and the first tap creates the hurdle. Other scripts call
 * back in when a hurdle is passed or re-placed, a pickup is hit, or the round ends. Round state
 * lives in static fields and in RotatioConstants, so Start and onReset must put it back each
 * round.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class GamePlayScript : SingeltonBase<GamePlayScript> {
	public GameObject boxObject;
	public GameObject lineObject;
	public GameObject targetObject;
	public GameObject targetInverseObject;
	public GameObject ScoreObject;
	public GameObject textTabObject;
	public GameObject ArmObject;
	public GameObject ArmObjectWheel;
	public GameObject ArmObjectRobo;
	public GameObject ArmObjectTesseract;

	public GameEndScript gameEndScript;
	public GameObject ScoreBoardObject;
	public GameObject PauseMenuObject;
	public GameObject TutorialObject;

	private GameObject MainCanvas ;
	private GameObject tutorialLabel;
	private GameObject tutorialLabel_2;

	private GameObject hurdleObject;
	private GameObject hurdleAnimObject;

	private bool isGameEnded = false;
	/// <summary>
	/// Static, so the flag is shared with other scripts and kept across rounds; Start sets it back
	/// to false.
	/// </summary>
	public static bool isGamePause = false;
	/// <summary>
	/// Static flag for whether the first tap has happened; until then Update only waits for a tap,
	/// and onReset clears it for the next round.
	/// </summary>
	public static bool isBegin = false;

	/// <summary>
	/// Hurdle speed in the hurdle's velocity units; generateRandom raises it by 1 per placed hurdle
	/// while it is at most 250, so it stops at 251.
	/// </summary>
	private float speedConst = 150;
	private ToggleAssetScript toggleStateObject;
	private FlashyScript flashScript;
	private ScoreScript scoreScript;

	private AudioSource audioMainScreen;
	private AudioSource audioCrossEnemy;
	private AudioSource audioCollide;

	/// <summary>
	/// Set by one hurdle pass and cleared by the next; Update clears it on its own after timeLimit
	/// goes past 5 seconds.
	/// </summary>
	private bool isTimerStarted = false;
	private float timeLimit = 0f;
	private float timeMaxPowerUp = 0f;

	private GameObject pauseButtonObject;
	private Text pauseButtonLabel;
	private GameObject speedUpObject;

	/// <summary>
	/// Tracks which way the arm faces, so Update sets the arm rotation and animator bool once per
	/// change of input rather than every frame.
	/// </summary>
	private bool isArmClockwise = true;
	/// <summary>
	/// True when the last placed hurdle moves vertically (cases 1 to 4 set it); other cases leave
	/// the previous value, which onPassing passes to LockOpeningAchievement.
	/// </summary>
	private bool enemyHorizontal = true;
	/// <summary>
	/// Score at which the next random voice plays; PlayerScore moves it on by 10, so it fires at 5,
	/// 15, 25 and so on.
	/// </summary>
	public int PlayVoiceLevel = 5;
	private bool isTutorialEnemyPass = false;

	/// <summary>
	/// Active power-up type, 0 to 2, or -1 for none; static so other scripts can read it.
	/// </summary>
	public static int powerUpCurrentState = -1;

	private RuntimeAnimatorController bodyDisappearing;
	private RuntimeAnimatorController bodyOP;
	/// <summary>
	/// Multiplier on watts gained per pickup: 2 while power-up type 2 runs, otherwise 1.
	/// </summary>
	private int enchancedPowerUpFactor = 1;

	private GameObject wattCharge;
	private GameObject powerUpTimerDisplay;
	private GameObject powerUpTimerParent;

	private Animator armAnim;

	/// <summary>
	/// Seconds the current power-up has run; powerUpTimerHandler only advances it while
	/// isPowerUpTimerActive is set.
	/// </summary>
	private float time = 0;
	private bool isPowerUpTimerActive = false;
	private bool anim = false;
	/// <summary>
	/// Set when the power-up timer is paused or stopped, so the next Update re-enables the timer
	/// image and turns off its animator once.
	/// </summary>
	private bool checkFlag = false;
	/// <summary>
	/// Watts gained this round; shown added to the saved total, and only written to prefs in
	/// loadOnGameEnd.
	/// </summary>
	private int localWatts = 0;
	public bool stopRotation = false;
 
	
	private void setGameStateAfterTutorial(){
		// Guarded by the previous state so the pause button, which handlePauseGameButton toggles,
		// is not flipped twice when this runs from both the tap path and the tutorial path.
		if(GameManager.Instance.GetPreviousGameState() != GameManager.GameState.GAME_PLAY_BEGIN){
			GameManager.Instance.ChangeState(GameManager.GameState.GAME_PLAY_BEGIN);
			handlePauseGameButton();
		}
	}
	
	void Start () {

		// Setting isGamePause here matters because it is static and may still be true from a round
		// that ended while paused.
		GameManager.Instance.ChangeState(GameManager.GameState.GAME_PLAY);

		isGamePause = false;
		bodyDisappearing = Resources.Load("Animations/HurdleBody_Disappearing") as RuntimeAnimatorController;
		bodyOP = Resources.Load("Animations/HurdleBody_OP") as RuntimeAnimatorController;

		// wattCharge must be found before showWattCollected, which writes into its Text child.
		wattCharge = GameObject.FindGameObjectWithTag("WattCharge");
		wattCharge.SetActive(true);
		showWattCollected();

		//prefCharacterSelected
		if(GamePrefManager.getPrefsInteger("prefCharacterSelected") == 0){
			// Only the chosen variant is left active, and ArmObject is then re-found by the ImgArm
			// tag; FindGameObjectWithTag returns only active objects, so it picks the variant just
			// enabled. A pref value outside 0 to 3 matches no branch and keeps the inspector
			// object.
			ArmObject.SetActive(true);
			ArmObjectWheel.SetActive(false);
			ArmObjectRobo.SetActive(false);
			ArmObjectTesseract.SetActive(false);
			ArmObject = GameObject.FindGameObjectWithTag("ImgArm");
		}else if(GamePrefManager.getPrefsInteger("prefCharacterSelected") == 1){
			ArmObject.SetActive(false);
			ArmObjectWheel.SetActive(true);
			ArmObjectRobo.SetActive(false);
			ArmObjectTesseract.SetActive(false);
			ArmObject = GameObject.FindGameObjectWithTag("ImgArm");
		}else if(GamePrefManager.getPrefsInteger("prefCharacterSelected") == 2){
			ArmObject.SetActive(false);
			ArmObjectWheel.SetActive(false);
			ArmObjectRobo.SetActive(true);
			ArmObjectTesseract.SetActive(false);
			ArmObject = GameObject.FindGameObjectWithTag("ImgArm");
		}else if(GamePrefManager.getPrefsInteger("prefCharacterSelected") == 3){
			ArmObject.SetActive(false);
			ArmObjectWheel.SetActive(false);
			ArmObjectRobo.SetActive(false);
			ArmObjectTesseract.SetActive(true);
			ArmObject = GameObject.FindGameObjectWithTag("ImgArm");
		}

		
		


		MainCanvas = GameObject.FindGameObjectWithTag("GamePlayDisplayPanel");
		toggleStateObject = GameObject.FindGameObjectWithTag("GamePlaySceneScript").GetComponent<ToggleAssetScript>();
		flashScript = GameObject.FindGameObjectWithTag("GamePlaySceneScript").GetComponent<FlashyScript>();
		scoreScript = GameObject.FindGameObjectWithTag("ScoreOnScreen").GetComponent<ScoreScript>();

		audioMainScreen = GameObject.FindGameObjectWithTag("MainPanel").GetComponent<AudioSource>();
		audioCrossEnemy = GameObject.FindGameObjectWithTag("CrossedEnemy").GetComponent<AudioSource>();
		audioCollide = GameObject.FindGameObjectWithTag("ArmBox").GetComponent<AudioSource>();

		pauseButtonLabel = GameObject.FindGameObjectWithTag("PauseButtonLabel").GetComponent<Text>();
		pauseButtonObject = GameObject.FindGameObjectWithTag("PauseButton");
		pauseButtonObject.SetActive(false);

		speedUpObject = GameObject.FindGameObjectWithTag("speedUpImage");
        speedUpObject.SetActive(false);

		// Shared constants are reset here because they are static and still hold the last round's
		// score, colour state and invincibility.
		RotatioConstants.isAssetStateBlack = true;
		RotatioConstants.isInvincible = false;
		RotatioConstants.currentScore = 0;
		speedConst = 150;
		tutorialLabel = GameObject.FindGameObjectWithTag("tutorialLabel");
		tutorialLabel.SetActive(false);

		powerUpTimerParent = GameObject.FindGameObjectWithTag("PowerUpTimerParent");
		powerUpTimerParent.SetActive(false);
		// A player who has seen the tutorial gets the TAP TO START label. Otherwise the game runs
		// at the slower tutorial speed of 0.00575 under the TUTORIAL state.
		if(GamePrefManager.getPrefBoolPrefs("prefIsTutorialSeen")){
			RotatioConstants.isTutorial = false;
			setTutorialLabels(1);
		}else{
			RotatioConstants.GameSpeed = 0.00575f;
			setTutorialLabels(2);
			GameManager.Instance.ChangeState(GameManager.GameState.TUTORIAL);
		}

		//Music and Sounds
		GameManager.Instance.playBgMusic(true, SoundManager.MUSIC_TYPE_MENU);

		toggleStateObject.selectBackground(1, 6);

		// Read after ArmObject is re-assigned above, so the animator belongs to the chosen
		// character; it may be null, and every later use checks for that.
		armAnim = ArmObject.GetComponentInChildren<Animator>();

	}

	private void showWattCollected(){
		int val = GamePrefManager.getPrefsInteger("prefWatts");
		// Shows the saved total plus this round's watts. Example: 40 saved and 3 collected shows
		// "43".
		wattCharge.GetComponentInChildren<Text>().text = (val + localWatts) + "";
	}


	public void togglePauseGame(){
		GAManager.Instance.LogDesignEvent("togglePauseGame");
		// Pausing does nothing once the round has ended, so the score board flow cannot be
		// interrupted.
		if(!isGameEnded){
			if(isGamePause){
				isGamePause = false;
				GameManager.Instance.ChangeState(GameManager.GameState.GAME_PLAY_BEGIN);
				PauseMenuObject.SetActive(false);
				GameManager.Instance.playBgMusic(true, SoundManager.MUSIC_TYPE_GAME_PLAY);
				pauseButtonLabel.text = "Pause";
				pauseButtonObject.SetActive(true);
				// Resume path: the state goes back to GAME_PLAY_BEGIN, the menu closes, gameplay
				// music plays, and the pause button returns.
				GameManager.Instance.onToggleGamePause();
				// The power-up timer goes on only if a power-up is still running.
				if(powerUpCurrentState != -1){
					powerUpPauseHandler(false);
				}
				if(armAnim != null){
					armAnim.enabled = true;
				}
			}else{
				// Pause path: the power-up timer is frozen with powerUpPauseHandler(true) and the
				// arm animator is stopped, so neither moves while paused.
				isGamePause = true;
				GameManager.Instance.ChangeState(GameManager.GameState.PAUSED);
				PauseMenuObject.SetActive(true);
				GameManager.Instance.playBgMusic(false,false, SoundManager.MUSIC_TYPE_GAME_PLAY);
				pauseButtonLabel.text = "Play";
				pauseButtonObject.SetActive(false);
				GameManager.Instance.onToggleGamePause();
				powerUpPauseHandler(true);
				if(armAnim != null){
					armAnim.enabled = false;
				}
			}
		}
	}

	public void tutorialAfterPassing(){
		// Runs only after a hurdle has been passed during the tutorial (onPassing sets
		// isTutorialEnemyPass). It switches to the normal starting speed 0.008625 and records the
		// tutorial as seen.
		if(RotatioConstants.isTutorial && isTutorialEnemyPass){
			RotatioConstants.isTutorial = false;
			RotatioConstants.GameSpeed = 0.008625f;
			GamePrefManager.SavePrefs("prefIsTutorialSeen", 1);
			setGameStateAfterTutorial();
			setTutorialLabels(4);
			MainCanvas.SetActive(true);
		}
	}

	private void setTutorialLabels(int pKey){
		// Keys: 1 and 2 show the start and hold prompts, 3 shows the gap prompt, 4 hides the
		// label; any other key changes nothing.
		switch(pKey){
			case 1://TAP TO START
				tutorialLabel.GetComponent<Text>().text = "TAP TO START";
				tutorialLabel.SetActive(true);
			break;

			case 2://TAP AND HOLD ANYWHERE TO CHANGE DIRECTIONS
				tutorialLabel.GetComponent<Text>().text = "TAP AND HOLD ANYWHERE TO CHANGE DIRECTIONS";
				tutorialLabel.SetActive(true);
			break;

			case 3:
				tutorialLabel.GetComponent<Text>().text = "PASS THROUGH EACH GAP";
				tutorialLabel.SetActive(true);
			break;

			case 4:
				tutorialLabel.SetActive(false);
			break;
		}
	}
	
	private void resumeGame(){
	}

	void FixedUpdate(){
	}
	
	void Update () {

		// Example: a pass starts the timer, and if another pass comes before timeLimit exceeds 5
		// seconds, onPassing finds it running and locks the achievement.
		if(isTimerStarted){
			if(timeLimit > 5.0f){
				timeLimit = 0;
				isTimerStarted = false;
			}else{
				timeLimit = timeLimit + Time.deltaTime;
			}
		}

		// Called before the pause check so the timer's one-off reset after a pause (checkFlag)
		// runs even while paused.
		powerUpTimerHandler();
		// In the tutorial a pause does not stop this method: input is still read, but the check
		// below keeps the line from turning.
		if(isGamePause && !RotatioConstants.isTutorial){
			return;
		}
		if(!isGameEnded){

			if(!isGamePause){
				lineObject.transform.Rotate(new Vector3(0, 0, RotatioConstants.GameRotation));
			}

			

			if(isBegin){

				if(Input.GetMouseButton(0)){
					
					// Holding the button moves the box against the target's position vector,
					// scaled by GameSpeed and frame time. Releasing it moves the box along the
					// vector, so the input picks the direction of travel.
					boxObject.transform.Translate( -1 * new Vector3(targetObject.transform.position.x, targetObject.transform.position.y, 0) * RotatioConstants.GameSpeed * Time.deltaTime);
					// The arm takes the target's rotation once, on the first held frame; the
					// achievement call is skipped during the tutorial.
					if(isArmClockwise){
						
						isArmClockwise = false;
						ArmObject.transform.rotation = targetObject.transform.rotation;
						if(armAnim != null){
							armAnim.SetBool("isClockwise", false);
						}

						if(!RotatioConstants.isTutorial){
							GameManager.Instance.LockDirectionAchievement();
						}
					}
					
				}else{
					
					boxObject.transform.Translate(new Vector3(targetObject.transform.position.x, targetObject.transform.position.y, 0) * RotatioConstants.GameSpeed * Time.deltaTime);
					if( ! isArmClockwise){
						isArmClockwise = true;
						if(armAnim != null){
							armAnim.SetBool("isClockwise", true);
						}
						// On release the arm takes the inverse target's rotation, again only on
						// the first frame after the change.
						ArmObject.transform.rotation = targetInverseObject.transform.rotation;
					}
					
				}
			}else{
				// The first tap starts play. The tutorial shows the hold prompt and spawns the
				// first hurdle 3 seconds later; otherwise the hurdle comes at once and the pause
				// button appears.
				if(Input.GetMouseButtonDown(0)){
					GAManager.Instance.LogDesignEvent("GamePlayScript::Update::GetMouseButtonDown");
					isBegin = true;
					GameManager.Instance.playBgMusic(true, SoundManager.MUSIC_TYPE_GAME_PLAY);

					setTutorialLabels(4);
					if(RotatioConstants.isTutorial){
						
						setTutorialLabels(2);
						Invoke("tutorialHurdleCreatation", 3f);
					}else{
						setGameStateAfterTutorial();
						createHurdle();
					}
					
				}
			}
		}
		
	}
	private void tutorialHurdleCreatation(){
		// Checked because the round may end during the 3-second Invoke delay; no hurdle is created
		// then.
		if(!IsGameEnded){
			setTutorialLabels(3);
			createHurdle();
		}
	}
	public void createHurdle(){
		Debug.Log("createHurdle!");
		// Caches the hurdle objects found by tag; setEnemiesPosition and onObjectDestory use these
		// fields, so this must run first.
		hurdleObject = GameObject.FindGameObjectWithTag("HurdleObject");
		hurdleAnimObject = GameObject.FindGameObjectWithTag("HurdleAnimObject");
		hurdleAnimObject.GetComponent<Animator>().enabled = false;
		hurdleAnimObject.GetComponent<HurdleAnimScript>().resetPositions();
		setEnemiesPosition();
	}

	public void onObjectDestory(){
		Debug.Log("onObjectDestory!");
		// The same hurdle object is reused: it is placed again rather than a new one created.
		setEnemiesPosition();
	}

	public void setEnemiesPosition(){
		if(!isGameEnded){
			
			// Each placement puts the hurdle under EnemyPanel and resets scale, alpha and animator
			// before a new pattern is picked, so effects from the last pattern do not carry over.
			hurdleObject.transform.parent = GameObject.Find("EnemyPanel").transform;
			hurdleObject.transform.localScale = new Vector3(1,1,1);
			hurdleObject.GetComponent<CanvasGroup>().alpha = 1;
			hurdleAnimObject.GetComponent<Animator>().enabled = false;
			hurdleAnimObject.GetComponent<HurdleAnimScript>().resetPositions();
			// Score sets how many patterns may appear. Example: a score of 7 calls
			// generateRandom(1, 4), so only the plain patterns 1 to 4 are picked; the animated
			// ones (9 to 16) need a score of 20 or more.
			if(RotatioConstants.currentScore < 6){
				generateRandom (1, 2); // 2 types of randomness..

			}else if(RotatioConstants.currentScore < 10){
				generateRandom (1, 4); // four types of randomness..
				
			}else if(RotatioConstants.currentScore < 20){
				generateRandom (1, 8); // eight types of randomness..
				
			}else if(RotatioConstants.currentScore < 30){
				generateRandom (1, 12); // 12 types of randomness..
			}else{
				generateRandom (1, 16); // 16 types of randomness..
			}
			// A watt pickup comes with every hurdle; Random.Range(0, 3) returns 0, 1 or 2, so a
			// power-up also appears about one time in three.
			placePickup("Prefabs/WattObject");
			if(UnityEngine.Random.Range(0, 3) == 0){
				placePickup("Prefabs/PowerUpObject");
			}
		}
	}

	private void placePickup(string pPrefab){
		GameObject pickup = Instantiate(Resources.Load(pPrefab)) as GameObject;
		// Parented without keeping world position, then moved to within one unit on each axis of
		// the box's world position.
		pickup.transform.SetParent(hurdleObject.transform.parent, false);
		pickup.transform.position = boxObject.transform.position + new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), 0);
	}

	private void generateRandom(int pMin, int pMax){

		// The integer Random.Range excludes its upper bound, so pMax + 1 makes pMax possible. The
		// tutorial always uses pattern 1 with x fixed at 50.
		int random = (RotatioConstants.isTutorial)?1:(UnityEngine.Random.Range(pMin, pMax+1));
		if(random == 1){

			// Pattern 1 starts at the top (y 1) and moves down, and 2 starts at the bottom (y
			// -2158) and moves up; both pick x at random in EMENY_RANGE_X. Patterns 3 and 4 start
			// at the left or right edge, turned 90 degrees, and move sideways.
			int randomXVal = (RotatioConstants.isTutorial)?50:UnityEngine.Random.Range(RotatioConstants.EMENY_RANGE_X[0], RotatioConstants.EMENY_RANGE_X[1]);
			hurdleObject.transform.localPosition = new Vector3(randomXVal,1,1);
			hurdleObject.transform.rotation = Quaternion.Euler(new Vector3(0,0,0)); ;
			hurdleObject.GetComponent<HurdleObjectScript>().setHurdleVelocity(0f,-1*speedConst,0f);
			enemyHorizontal = true;

		}else if(random == 2){

			int randomXVal = UnityEngine.Random.Range(RotatioConstants.EMENY_RANGE_X[0], RotatioConstants.EMENY_RANGE_X[1]);
			hurdleObject.transform.localPosition = new Vector3(randomXVal, -2158,1);
			hurdleObject.transform.rotation = Quaternion.Euler(new Vector3(0,0,0)); ;
			hurdleObject.GetComponent<HurdleObjectScript>().setHurdleVelocity(0f,1*speedConst,0f);
			enemyHorizontal = true;

		}else if(random == 3){
			// The Y for side-entering hurdles comes from the box's height, so the hurdle arrives
			// level with the box.
			int[] relativePoints = getRelativePoints();
			int randomYVal = UnityEngine.Random.Range(relativePoints[0], relativePoints[1]);
			hurdleObject.transform.localPosition = new Vector3(-837, randomYVal,1);
			hurdleObject.transform.rotation = Quaternion.Euler(new Vector3(0,0,90)); ;
			hurdleObject.GetComponent<HurdleObjectScript>().setHurdleVelocity(1*speedConst,0f,0f);
			enemyHorizontal = false;

		}else if(random == 4){

			int[] relativePoints = getRelativePoints();
			int randomYVal = UnityEngine.Random.Range(relativePoints[0], relativePoints[1]);
			hurdleObject.transform.localPosition = new Vector3(804, randomYVal,1);
			hurdleObject.transform.rotation = Quaternion.Euler(new Vector3(0,0,90)); ;
			hurdleObject.GetComponent<HurdleObjectScript>().setHurdleVelocity(-1*speedConst,0f,0f);
			enemyHorizontal = false;
		}else if(random == 5){

			// Patterns 5 to 8 start from a corner and move diagonally, with vertical speed 1.8
			// times horizontal; they do not set enemyHorizontal.
			hurdleObject.transform.localPosition = new Vector3(690, 1,1);
			hurdleObject.transform.rotation = Quaternion.Euler(new Vector3(0,0,331));
			hurdleObject.GetComponent<HurdleObjectScript>().setHurdleVelocity(-1*speedConst,-1.8f*speedConst,0f);

		}else if(random == 6){
			
			hurdleObject.transform.localPosition = new Vector3(-600,1,1);
			hurdleObject.transform.rotation = Quaternion.Euler(new Vector3(0,0,-324));
			hurdleObject.GetComponent<HurdleObjectScript>().setHurdleVelocity(1*speedConst,-1.8f*speedConst,0f);

		}else if(random == 7){
			
			hurdleObject.transform.localPosition = new Vector3(690, -2158,1);
			hurdleObject.transform.rotation = Quaternion.Euler(new Vector3(0,0,-330));
			hurdleObject.GetComponent<HurdleObjectScript>().setHurdleVelocity(-1*speedConst,1.8f*speedConst,0f);
			
		}else if(random == 8){
			
			hurdleObject.transform.localPosition = new Vector3(-600, -2158,1);
			hurdleObject.transform.rotation = Quaternion.Euler(new Vector3(0,0,330));
			hurdleObject.GetComponent<HurdleObjectScript>().setHurdleVelocity(1*speedConst,1.8f*speedConst,0f);
			
		}else if(random == 13){
			
			
			//HurdleBody_OP
			int randomXVal = UnityEngine.Random.Range(RotatioConstants.EMENY_RANGE_X[0], RotatioConstants.EMENY_RANGE_X[1]);
			// Patterns 13 to 16 repeat the paths of 1 to 4 with the HurdleBody_OP animator
			// enabled; patterns 9 to 12 do the same with HurdleBody_Disappearing.
			hurdleObject.transform.localPosition = new Vector3(randomXVal,1,1);
			hurdleObject.transform.rotation = Quaternion.Euler(new Vector3(0,0,0)); ;
			hurdleObject.GetComponent<HurdleObjectScript>().setHurdleVelocity(0f,-1*speedConst,0f);
			hurdleAnimObject.GetComponent<Animator>().runtimeAnimatorController =  bodyOP;
			hurdleAnimObject.GetComponent<Animator>().enabled = true;
			
		}else if(random == 14){
			
			int randomXVal = UnityEngine.Random.Range(RotatioConstants.EMENY_RANGE_X[0], RotatioConstants.EMENY_RANGE_X[1]);
			hurdleObject.transform.localPosition = new Vector3(randomXVal, -2158,1);
			hurdleObject.transform.rotation = Quaternion.Euler(new Vector3(0,0,0)); ;
			hurdleObject.GetComponent<HurdleObjectScript>().setHurdleVelocity(0f,1*speedConst,0f);
			hurdleAnimObject.GetComponent<Animator>().runtimeAnimatorController =  bodyOP;
			hurdleAnimObject.GetComponent<Animator>().enabled = true;
			
		}else if(random == 15){
			
			int[] relativePoints = getRelativePoints();
			int randomYVal = UnityEngine.Random.Range(relativePoints[0], relativePoints[1]);
			hurdleObject.transform.localPosition = new Vector3(-837, randomYVal,1);
			hurdleObject.transform.rotation = Quaternion.Euler(new Vector3(0,0,90)); ;
			hurdleObject.GetComponent<HurdleObjectScript>().setHurdleVelocity(1*speedConst,0f,0f);
			hurdleAnimObject.GetComponent<Animator>().runtimeAnimatorController =  bodyOP;
			hurdleAnimObject.GetComponent<Animator>().enabled = true;
			
		}else if(random == 16){
			
			int[] relativePoints = getRelativePoints();
			int randomYVal = UnityEngine.Random.Range(relativePoints[0], relativePoints[1]);
			hurdleObject.transform.localPosition = new Vector3(804, randomYVal,1);
			hurdleObject.transform.rotation = Quaternion.Euler(new Vector3(0,0,90)); ;
			hurdleObject.GetComponent<HurdleObjectScript>().setHurdleVelocity(-1*speedConst,0f,0f);
			hurdleAnimObject.GetComponent<Animator>().runtimeAnimatorController =  bodyOP;
			hurdleAnimObject.GetComponent<Animator>().enabled = true;
		}else if(random == 9){
			
			int randomXVal = UnityEngine.Random.Range(RotatioConstants.EMENY_RANGE_X[0], RotatioConstants.EMENY_RANGE_X[1]);
			hurdleObject.transform.localPosition = new Vector3(randomXVal,1,1);
			hurdleObject.transform.rotation = Quaternion.Euler(new Vector3(0,0,0)); ;
			hurdleObject.GetComponent<HurdleObjectScript>().setHurdleVelocity(0f,-1*speedConst,0f);
			hurdleAnimObject.GetComponent<Animator>().runtimeAnimatorController =  bodyDisappearing;
			hurdleAnimObject.GetComponent<Animator>().enabled = true;
		}else if(random == 10){
			
			int randomXVal = UnityEngine.Random.Range(RotatioConstants.EMENY_RANGE_X[0], RotatioConstants.EMENY_RANGE_X[1]);
			hurdleObject.transform.localPosition = new Vector3(randomXVal, -2158,1);
			hurdleObject.transform.rotation = Quaternion.Euler(new Vector3(0,0,0)); ;
			hurdleObject.GetComponent<HurdleObjectScript>().setHurdleVelocity(0f,1*speedConst,0f);
			hurdleAnimObject.GetComponent<Animator>().runtimeAnimatorController =  bodyDisappearing;
			hurdleAnimObject.GetComponent<Animator>().enabled = true;
		}else if(random == 11){
			
			int[] relativePoints = getRelativePoints();
			int randomYVal = UnityEngine.Random.Range(relativePoints[0], relativePoints[1]);
			hurdleObject.transform.localPosition = new Vector3(-837, randomYVal,1);
			hurdleObject.transform.rotation = Quaternion.Euler(new Vector3(0,0,90)); ;
			hurdleObject.GetComponent<HurdleObjectScript>().setHurdleVelocity(1*speedConst,0f,0f);
			hurdleAnimObject.GetComponent<Animator>().runtimeAnimatorController =  bodyDisappearing;
			hurdleAnimObject.GetComponent<Animator>().enabled = true;
		}else if(random == 12){
			
			int[] relativePoints = getRelativePoints();
			int randomYVal = UnityEngine.Random.Range(relativePoints[0], relativePoints[1]);
			hurdleObject.transform.localPosition = new Vector3(804, randomYVal,1);
			hurdleObject.transform.rotation = Quaternion.Euler(new Vector3(0,0,90)); ;
			hurdleObject.GetComponent<HurdleObjectScript>().setHurdleVelocity(-1*speedConst,0f,0f);
			hurdleAnimObject.GetComponent<Animator>().runtimeAnimatorController =  bodyDisappearing;
			hurdleAnimObject.GetComponent<Animator>().enabled = true;
		}

		// Raised once per placement. Example: starting at 150, after 101 hurdles it reaches 251
		// and then stays there.
		if(speedConst <= 250){
			speedConst = speedConst + 1;
		}
	}

	private int[] getRelativePoints(){
		int B  = -1756;
		int A = -411;
		// pLength is 1756 - 411 = 1345. middle uses integer division, (-1756 + -411) / 2 = -1083,
		// before it is stored as a float.
		float pLength = Mathf.Abs(B) - Mathf.Abs(A);
		float middle = (B+A)/2;
		float actualHeight = 10;
		// Scales the box's local Y by 1345 / 10 = 134.5. Example: box y 2 gives xC 269 and a
		// middlePoint of -814.
		float xC = (pLength/actualHeight)*boxObject.transform.localPosition.y;
		float middlePoint = middle + xC;
		
		float p = 0f;
		float q = 0f;
		
		// With p and q both 0 the two bounds are equal, so the caller's Random.Range(int, int)
		// returns that value.
		return new int[]{Mathf.FloorToInt(middlePoint - q),Mathf.FloorToInt(middlePoint + p)};
	}

	public void PlayerScore(){
		RotatioConstants.currentScore = RotatioConstants.currentScore +1;
		GameManager.Instance.LockScoringAchievement(RotatioConstants.currentScore);
		Debug.Log("PlayerScore:: " + RotatioConstants.currentScore);
		// Every tenth point adds 0.0025 to GameSpeed and shows the speed-up image for 2 seconds.
		// This check comes first, so a multiple of 10 never reaches the branches below.
		if(RotatioConstants.currentScore % 10 == 0){
			RotatioConstants.GameSpeed = RotatioConstants.GameSpeed + 0.0025f;
			
			GameManager.Instance.ChangeSoundState(GameManager.SoundState.VOICE_SPEEDING_UP);
			speedUpObject.SetActive(true);
			Invoke("removeSpeedupIndicator", 2f);
		}else if(RotatioConstants.GameSpeed == 0.008625f && RotatioConstants.currentScore == 2){
			RotatioConstants.GameSpeed = 0.0115f;
		}else if(RotatioConstants.currentScore == PlayVoiceLevel){
			GameManager.Instance.ChangeSoundState(GameManager.SoundState.VOICE_RANDOM);
			PlayVoiceLevel = PlayVoiceLevel + 10;
		}
		
		// Drawn with the current colour state, which stateToggle may have just flipped in
		// onPassing.
		scoreScript.showScore(RotatioConstants.currentScore, RotatioConstants.isAssetStateBlack);
	}
	
	private void setWattChargeMode(int pType){
		switch(pType){
			case 1:
			break;
			
			case 2:
			break;
			
			case 3:
			break;
		}
	}

	private void removeSpeedupIndicator(){
		speedUpObject.SetActive(false);
	}

	public bool IsGameEnded {
		get {
			return this.isGameEnded;
		}
		set {
			isGameEnded = value;
		}
	}
	
	public bool IsGamePause {
		get {
			return isGamePause;
		}
		set {
			isGamePause = value;
		}
	}
	
	private void stateToggle(){
		toggleStateObject.toggleState();
	}
	
	public void onPassing(){
		GameManager.Instance.ChangeSoundState(GameManager.SoundState.CROSS_ENEMY_SOUND);
		// Each pass flips the 5-second timer: a pass while it runs locks the achievement, and any
		// other pass starts it.
		if(isTimerStarted){
			isTimerStarted = false;
			GameManager.Instance.LockAchievement("YOUR_ACHIEVEMENT_ID");
		}else{
			isTimerStarted = true;
		}

		if(RotatioConstants.isTutorial){
			isTutorialEnemyPass = true;
		}
		// Score is raised before stateToggle runs, so showScore in PlayerScore uses the colour
		// state from before the toggle.
		PlayerScore();
		stateToggle();
		flashScript.isInvincibleState();

		GameManager.Instance.LockOpeningAchievement(enemyHorizontal);
	}
	
	public void loadOnGameEnd(){
		// The round's watts are saved before onReset sets localWatts back to zero; swapping these
		// lines would save nothing extra.
		int val = GamePrefManager.getPrefsInteger("prefWatts");
		GamePrefManager.SavePrefs("prefWatts", val + localWatts);
		onReset();

		GameManager.Instance.playBgMusic(false, SoundManager.MUSIC_TYPE_GAME_PLAY);
		GameManager.Instance.ChangeSoundState(GameManager.SoundState.COLLIDE_SOUND);
		GAManager.Instance.LogDesignEvent("GamePlayScript::loadOnGameEnd");

		GameManager.Instance.LockLosingAchievement();
		GCManager.Instance.PostToLeaderboard();

		// After the tutorial the pause button was never shown, so it is not toggled; in a normal
		// round this hides it.
		if(RotatioConstants.isTutorial){
			setTutorialLabels(4);
		}else{
			handlePauseGameButton();
		}
		
		// Found by tag into a local, so the ArmLine object is the one hidden here.
		GameObject lineObject = GameObject.FindGameObjectWithTag("ArmLine");
		lineObject.SetActive(false);

		GameObject objectExploderImg = GameObject.FindGameObjectWithTag("ImgArm");
		objectExploderImg.SetActive(false);
		
		GameObject exploder = GameObject.FindGameObjectWithTag("Exploder");
		exploder.GetComponent<ParticleEmitter>().emit = true;
		// Particles take black or white from isAssetStateBlack, matching the colour the round was
		// in when it ended.
		exploder.GetComponent<Renderer>().material.color = RotatioConstants.isAssetStateBlack?new Color(0f, 0f, 0f, 1f /*alpha*/):new Color(1f, 1f, 1f, 1f /*alpha*/);
		
		
		GameObject exploderLine = GameObject.FindGameObjectWithTag("ExploderLine");
		exploderLine.GetComponent<ParticleSystem>().Play();
		exploderLine.GetComponent<Renderer>().material.color = RotatioConstants.isAssetStateBlack?new Color(0f, 0f, 0f, 1f /*alpha*/):new Color(1f, 1f, 1f, 1f /*alpha*/);
		flashScript.isInvincibleState();
		
		// The score menu waits 2 seconds in the tutorial and 0.8 seconds otherwise, so the
		// explosion can play first.
		Invoke("loadScoreMenu", (RotatioConstants.isTutorial)?2:0.8f);
	}
	
	private void loadScoreMenu(){
		if(RotatioConstants.isTutorial){
			// A tutorial death goes through MenuScript.onChangeScene(1) rather than to the score
			// board.
			GameObject.FindGameObjectWithTag("GamePlayInfoPanel").GetComponent<MenuScript>().onChangeScene(1);
		}else{
			GameManager.Instance.ChangeState(GameManager.GameState.SCORE_BOARD);
			ScoreBoardObject.SetActive(true);
			gameEndScript.startGameEndAnimation();
		}
	}
	
	
	public void onReset(){
		isBegin = false;
		PlayVoiceLevel = 5;

		// Shared speed, rotation, watt value and slow factor go back to their defaults here; Start
		// resets only some of them.
		RotatioConstants.GameSpeed = 0.0115f;
		RotatioConstants.GameRotation = -1;

		RotatioConstants.WATT_CHARGE_CURRENT_VALUE = 1;
		enchancedPowerUpFactor = 1;
		powerUpCurrentState = -1;
		localWatts = 0;
		RotatioConstants.SlowFactor = 1;

		// Stops the power-up timer and sets checkFlag, then hides the timer display; the effects
		// were already cleared above.
		powerUpPauseHandler(true);
		powerUpTimerParent.SetActive(false);

		wattCharge.SetActive(false);
	}
	
	private void handlePauseGameButton(){
		// Uses Unity's object truth test, so a missing or destroyed button is skipped and its
		// state is flipped only when it exists.
		if(pauseButtonObject){
			if(pauseButtonObject.activeSelf){
				pauseButtonObject.SetActive(false);
			}else{
				pauseButtonObject.SetActive(true);
			}
		}
	}
	
	private void soundEnabler(int pSoundNo){
		// Sounds play only when the sound pref is 1. Case 3 stops the main-screen audio before the
		// collide sound.
		if(GamePrefManager.getPrefSound("prefSound") == 1){
			switch(pSoundNo){
			case 1:
				audioMainScreen.Play();
				break;
				
			case 2:
				audioCrossEnemy.Play();
				break;
				
			case 3:
				audioMainScreen.Stop();
				audioCollide.Play();
			
				break;
			}
		}
	}

	/// <summary>
	/// pType is the state that was active when the timer ran out or a new pickup replaced it; -1
	/// matches no branch and changes nothing.
	/// </summary>
	private void powerUpEnd(int pType){
		// Type 0 clears the slow factor, type 2 clears the watt multiplier, and type 1 has no
		// lasting effect to clear.
		if(pType == 0){
			powerUpCurrentState = -1;
			RotatioConstants.SlowFactor = 1;
		}else if(pType == 1){
			powerUpCurrentState = -1;
		}else if(pType == 2){
			powerUpCurrentState = -1;
			enchancedPowerUpFactor = 1;
		}
	}

	public void onPowerUp(int pType){
		GameManager.Instance.ChangeSoundState(GameManager.SoundState.POWERUP_SOUND);
		// The running power-up's effect is undone first, as its timer would have at expiry.
		powerUpEnd(powerUpCurrentState);
		// Durations are 5, 10 and 20 seconds for types 0, 1 and 2. Type 0 sets SlowFactor to 3,
		// and type 2 doubles watts per pickup. Any other value ends the running power-up without
		// starting one.
		if(pType == 0){

			timeMaxPowerUp = 5;
			powerUpCurrentState = 0;
			
			powerUpTimer();
			RotatioConstants.SlowFactor = 3;
			
		}else if(pType == 1){

			timeMaxPowerUp = 10;
			powerUpCurrentState = 1;

			powerUpTimer();
			
		}else if(pType == 2){

			timeMaxPowerUp = 20;
			powerUpCurrentState = 2;
			powerUpTimer();
			enchancedPowerUpFactor = 2;
			Debug.Log("WATT_CHARGE_CURRENT_VALUE:: " + RotatioConstants.WATT_CHARGE_CURRENT_VALUE);
		}
	}

	public void onCollideWithWatt(){
		GameManager.Instance.ChangeSoundState(GameManager.SoundState.BATTERY_CURRENCY_SOUND);
		 // Example: with type 2 running and a watt value of 1, each pickup adds 2.
		 localWatts = localWatts + (enchancedPowerUpFactor * RotatioConstants.WATT_CHARGE_CURRENT_VALUE);
		Debug.Log("onCollideWithWatt: localWatts:: " + localWatts);
			showWattCollected();
			Debug.Log("localWatts:: " + localWatts);
	}
	
	public void onCollideWithPowerUps(int pType){
		onPowerUp(pType);
	}


	private void powerUpTimerHandler(){
		if(isPowerUpTimerActive){
			time = time + Time.deltaTime;

			// The warning animation starts once in the last 2 seconds. Example: a 5-second
			// power-up starts it when time passes 3 and ends at 5.
			if(time > timeMaxPowerUp - 2){
				if(!anim){
					anim = true;
					powerUpTimerParent.GetComponent<Animator>().enabled = true;
				}
			}

			if(time >= timeMaxPowerUp){
				isPowerUpTimerActive = false;
				anim = false;
				time = 0;
				powerUpTimerParent.SetActive(false);
				powerUpTimerParent.GetComponent<Animator>().enabled = false;
				// Undoes the effect of the type that was active, as onPowerUp does when a new
				// pickup replaces it.
				powerUpEnd(powerUpCurrentState);

			}
		}else if(checkFlag){
			// Runs on the first frame after the timer was paused or stopped. It shows the image
			// again and turns off its animator so the display is left steady.
			checkFlag = false;
			powerUpTimerParent.GetComponent<Image>().enabled = true;
			powerUpTimerParent.GetComponent<Animator>().enabled = false;
		}
	}

	private void powerUpPauseHandler(bool isPause){
		if(isPause){
			isPowerUpTimerActive = false;
			checkFlag = true;
		}else{
			// Resuming clears anim, so the warning animation can start again if the remaining time
			// is within 2 seconds.
			isPowerUpTimerActive = true;
			checkFlag = false;
			anim = false;
			powerUpTimerParent.SetActive(true);
			powerUpTimerParent.GetComponent<Image>().enabled = true;
		}
	}

	private void powerUpTimer(){

		// The icon is set from powerUpCurrentState, so onPowerUp must set the state before calling
		// here. The timer then starts through powerUpPauseHandler(false).
		if(powerUpCurrentState == 0){
			powerUpTimerParent.GetComponent<Image>().sprite = Resources.Load<Sprite>("PowerUps/powerup_0");
		}else if(powerUpCurrentState == 1){
			powerUpTimerParent.GetComponent<Image>().sprite = Resources.Load<Sprite>("PowerUps/powerup_1");
		}else if(powerUpCurrentState == 2){
			powerUpTimerParent.GetComponent<Image>().sprite = Resources.Load<Sprite>("PowerUps/powerup_2");
		}

		powerUpPauseHandler(false);
	}
}
