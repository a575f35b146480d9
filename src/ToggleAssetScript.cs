/*
 * Switches the scene's art between a black theme and a light theme. toggleState flips the shared
 * RotatioConstants.isAssetStateBlack flag, then tints or re-sprites the Inspector-assigned arm,
 * border, countdown, pause, power-up timer and currency objects. It also recolours whatever
 * objects tagged WattObject or PowerUpObject exist at that moment. It finishes by choosing a
 * random background gradient through selectBackground and calling shake on every ShakeObject.
 * Start must have run first, since it caches the ShakeObject list that toggleState iterates.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// The public GameObjects are assigned in the Inspector, and each must carry the component
/// toggleState reads from it (SpriteRenderer, Image or Text), or GetComponent returns null.
/// </summary>
public class ToggleAssetScript : MonoBehaviour
{
    // bands
    public GameObject ArmObject;
    public GameObject ArmObjectWheel;
    // power shape
    public GameObject ArmObjectRobo;
    public GameObject ArmObjectRobo_b;
    public GameObject ArmObjectTesseract;
    // arm lines
    public GameObject ArmLineRightObject;
    public GameObject ArmLineLeftObject;
    // boarders
    public GameObject ScreenBoarderLeft;
    public GameObject ScreenBoarderRight;
    public GameObject ScreenBoarderTop;
    public GameObject ScreenBoarderBottom;
    public GameObject EnemyLineLeft;
    public GameObject EnemyLineRight;
    // count down
    public GameObject EnemyCirLeft;
    public GameObject EnemyCirRight;
    // Other
    public GameObject PauseButton;
	public GameObject PowerUpTimer;
	public GameObject CurrencyCounter;
	public GameObject CurrencyCounterText;
    
    /// <summary>
    /// Object tagged BgColor whose material holds the _ColorBottom and _ColorTop gradient colours.
    /// </summary>
    private GameObject backgroundObject;
    private ShakeCamera shakeCameraScript;
    /// <summary>
    /// Cached once in Start, so objects given the ShakeObject tag afterwards are not in this array.
    /// </summary>
    private GameObject[] shakeObjects;
    /// <summary>
    /// Last gradient number drawn by selectBackground.
    /// </summary>
    private int rndValue;

    // Use this for initialization
    void Start()
    {
        // These tag lookups run only once, and FindGameObjectsWithTag returns only objects that
        // are active at that moment.
        shakeObjects = GameObject.FindGameObjectsWithTag("ShakeObject");
        backgroundObject = GameObject.FindGameObjectWithTag("BgColor");
    }

    // Update is called once per frame
    void Update()
    {

    }

   
   /// <summary>
   /// Entry point for the theme switch. The new theme is stored in
   /// RotatioConstants.isAssetStateBlack, so objects spawned later, such as watt pickups in their
   /// Start, can colour themselves to match.
   /// </summary>
   public void toggleState() 
    {
		// Looked up on every call so pickups spawned since the last toggle are recoloured too; an
		// empty result simply skips the loops below.
		GameObject[] wattSprites = GameObject.FindGameObjectsWithTag("WattObject");
		GameObject[] powerUpSprites = GameObject.FindGameObjectsWithTag("PowerUpObject");
        // The flag holds the current theme, so true means this call switches to the light theme
        // and false means it switches to black.
        if (RotatioConstants.isAssetStateBlack)
        {
            RotatioConstants.isAssetStateBlack = false;
            ArmObject.GetComponent<SpriteRenderer>().color = new Color(255f, 255f, 255f, 255f);
            ArmObjectWheel.GetComponent<SpriteRenderer>().color = new Color(255f, 255f, 255f, 255f);
            // power shape
            ArmObjectRobo.GetComponent<SpriteRenderer>().color = new Color(255f, 255f, 255f, 255f);
            ArmObjectRobo_b.GetComponent<SpriteRenderer>().color = new Color(255f, 255f, 255f, 255f);
            ArmObjectTesseract.GetComponent<SpriteRenderer>().color = new Color(255f, 255f, 255f, 255f);
            // bridge
            ArmLineRightObject.GetComponent<SpriteRenderer>().color = new Color(255f, 255f, 255f, 255f);
            ArmLineLeftObject.GetComponent<SpriteRenderer>().color = new Color(255f, 255f, 255f, 255f);
            //boarders
            ScreenBoarderLeft.GetComponent<Image>().color = new Color(225f, 255f, 255f, 255f);
            ScreenBoarderRight.GetComponent<Image>().color = new Color(225f, 255f, 255f, 255f);
            ScreenBoarderTop.GetComponent<Image>().color = new Color(225f, 255f, 255f, 255f);
            ScreenBoarderBottom.GetComponent<Image>().color = new Color(225f, 255f, 255f, 255f);
            //countdown line
            EnemyLineRight.GetComponent<Image>().color = new Color(225f, 255f, 255f, 255f);
            EnemyLineLeft.GetComponent<Image>().color = new Color(225f, 255f, 255f, 255f);
            //countdown circle
            EnemyCirRight.GetComponent<Image>().sprite= Resources.Load<Sprite>("White/Enemy_White");
            EnemyCirLeft.GetComponent<Image>().sprite = Resources.Load<Sprite>("White/Enemy_White");
            //Pause

            PauseButton.GetComponent<Image>().sprite = Resources.Load<Sprite>("White/pause_unpressed");
			// PowerUp
			PowerUpTimer.GetComponent<Image>().color = new Color(225f, 255f, 255f, 255f);
			//Currency
			CurrencyCounter.GetComponent<Image>().color = new Color(225f, 255f, 255f, 255f);
			CurrencyCounterText.GetComponent<Text>().color = new Color(225f, 255f, 255f, 255f);
			for (int j = 0; j < wattSprites.Length; j++)
			{
				Image image = wattSprites[j].GetComponent<Image>();
				     
				// Tagged objects without an Image component are skipped rather than failing.
				if(image!=null)
				{
					image.color = new Color(225f, 255f, 255f, 255f);
				}         
										        
			}

			for (int j = 0; j < powerUpSprites.Length; j++)
			{
				Image image = powerUpSprites[j].GetComponent<Image>();
				
				if(image!=null)
				{
					image.color = new Color(225f, 255f, 255f, 255f);
				}         
				
			}
			// Random.Range with ints excludes the maximum, so the light theme draws gradients 6 to
			// 10; for example (6, 11) can return 10 but never 11.
			selectBackground(6,11);
        }
        else
        {
            // Mirror of the light branch: every element listed above is set to opaque black, and
            // the sprites come from the Black folder.
            RotatioConstants.isAssetStateBlack = true;
            //Pause
            PauseButton.GetComponent<Image>().sprite = Resources.Load<Sprite>("Black/pause_unpressed");

            ArmObject.GetComponent<SpriteRenderer>().color = new Color(0f, 0f, 0f, 255f);
            ArmObjectWheel.GetComponent<SpriteRenderer>().color = new Color(0f, 0f, 0f, 255f);
            // power shape
            ArmObjectRobo.GetComponent<SpriteRenderer>().color = new Color(0f, 0f, 0f, 255f);
            ArmObjectRobo_b.GetComponent<SpriteRenderer>().color = new Color(0f, 0f, 0f, 255f);
            ArmObjectTesseract.GetComponent<SpriteRenderer>().color = new Color(0f, 0f, 0f, 255f);
            // bridge
            ArmLineRightObject.GetComponent<SpriteRenderer>().color = new Color(0f, 0f, 0f, 255f);
            ArmLineLeftObject.GetComponent<SpriteRenderer>().color = new Color(0f, 0f, 0f, 255f);
            //boarders
            ScreenBoarderLeft.GetComponent<Image>().color = new Color(0f, 0f, 0f, 255f);
            ScreenBoarderRight.GetComponent<Image>().color = new Color(0f, 0f, 0f, 255f);
            ScreenBoarderTop.GetComponent<Image>().color = new Color(0f, 0f, 0f, 255f);
            ScreenBoarderBottom.GetComponent<Image>().color = new Color(0f, 0f, 0f, 255f);
            //countdown line
            EnemyLineRight.GetComponent<Image>().color = new Color(0f, 0f, 0f, 255f);
            EnemyLineLeft.GetComponent<Image>().color = new Color(0f, 0f, 0f, 255f);
            //countdown circle
            EnemyCirRight.GetComponent<Image>().sprite = Resources.Load<Sprite>("Black/Enemy_Black");
            EnemyCirLeft.GetComponent<Image>().sprite = Resources.Load<Sprite>("Black/Enemy_Black");
			// PowerUp
			PowerUpTimer.GetComponent<Image>().color = new Color(0f, 0f, 0f, 255f);
			//Currency
			CurrencyCounter.GetComponent<Image>().color = new Color(0f, 0f, 0f, 255f);
			CurrencyCounterText.GetComponent<Text>().color = new Color(0f, 0f, 0f, 255f);
			for (int j = 0; j < wattSprites.Length; j++)
			{
				Image image = wattSprites[j].GetComponent<Image>();
				
				if(image!=null)
				{
					image.color = new Color(0f, 0f, 0f, 255f);
				}         
				
			}

			for (int j = 0; j < powerUpSprites.Length; j++)
			{
				Image image = powerUpSprites[j].GetComponent<Image>();
				
				if(image!=null)
				{
					image.color = new Color(0f, 0f, 0f, 255f);
				}         
				
			}
			// The black theme draws gradients 1 to 5, since 6 is the excluded upper bound.
			selectBackground(1,6);
        
        }
        // Runs after either branch. Every ShakeObject needs a ShakeCamera component, and the array
        // must already have been filled by Start, or this loop fails on null.
        foreach (GameObject shakeObject in shakeObjects)
        {
            shakeObject.GetComponent<ShakeCamera>().shake();
        }
    }

    /// <summary>
    /// Picks a gradient number in [pMin, pMax) and writes its bottom and top colours to the
    /// background material. toggleState passes ranges that keep the two themes apart: 1 to 5 for
    /// black, 6 to 10 for light.
    /// </summary>
    public void selectBackground(int pMin, int pMax)
    {
        // Stored in a field and logged, so the chosen gradient shows in the console.
        rndValue = UnityEngine.Random.Range(pMin, pMax);
        Debug.Log("selectBackground::" + rndValue);
        // Re-finds the background if Start has not run yet or the cached object was destroyed,
        // since Unity's null check treats destroyed objects as null.
        if (backgroundObject == null)
        {
            backgroundObject = GameObject.FindGameObjectWithTag("BgColor");
        }


        // Each number maps to a fixed pair of hex colours converted by UtilsScript.hexToColor; a
        // number outside 1 to 10 leaves the material unchanged.
        if (rndValue == 1)
        {
            backgroundObject.GetComponent<Renderer>().material.SetColor("_ColorBottom", UtilsScript.hexToColor("#2b6fc4"));
            backgroundObject.GetComponent<Renderer>().material.SetColor("_ColorTop", UtilsScript.hexToColor("#65e2de"));
        }
        else if (rndValue == 2)
        {
            backgroundObject.GetComponent<Renderer>().material.SetColor("_ColorBottom", UtilsScript.hexToColor("#392bc4"));
            backgroundObject.GetComponent<Renderer>().material.SetColor("_ColorTop", UtilsScript.hexToColor("#6580e2"));
        }
        else if (rndValue == 3)
        {
            backgroundObject.GetComponent<Renderer>().material.SetColor("_ColorBottom", UtilsScript.hexToColor("#aa49dd"));
            backgroundObject.GetComponent<Renderer>().material.SetColor("_ColorTop", UtilsScript.hexToColor("#3c8bdd"));
        }
        else if (rndValue == 4)
        {
            backgroundObject.GetComponent<Renderer>().material.SetColor("_ColorBottom", UtilsScript.hexToColor("#621bb2"));
            backgroundObject.GetComponent<Renderer>().material.SetColor("_ColorTop", UtilsScript.hexToColor("#b438e2"));
        }
        else if (rndValue == 5)
        {
            backgroundObject.GetComponent<Renderer>().material.SetColor("_ColorBottom", UtilsScript.hexToColor("#f026b0"));
            backgroundObject.GetComponent<Renderer>().material.SetColor("_ColorTop", UtilsScript.hexToColor("#e63320"));
        }
		else if (rndValue == 6)
		{
			backgroundObject.GetComponent<Renderer>().material.SetColor("_ColorBottom", UtilsScript.hexToColor("#c92c9b"));
			backgroundObject.GetComponent<Renderer>().material.SetColor("_ColorTop", UtilsScript.hexToColor("#ff75d6"));
		}
		else if (rndValue == 7)
		{
			backgroundObject.GetComponent<Renderer>().material.SetColor("_ColorBottom", UtilsScript.hexToColor("#e55600"));
			backgroundObject.GetComponent<Renderer>().material.SetColor("_ColorTop", UtilsScript.hexToColor("#f1b83d"));
		}
		else if (rndValue == 8)
		{
			backgroundObject.GetComponent<Renderer>().material.SetColor("_ColorBottom", UtilsScript.hexToColor("#ffa018"));
			backgroundObject.GetComponent<Renderer>().material.SetColor("_ColorTop", UtilsScript.hexToColor("#ffee61"));
		}
		else if (rndValue == 9)
		{
			backgroundObject.GetComponent<Renderer>().material.SetColor("_ColorBottom", UtilsScript.hexToColor("#53b158"));
			backgroundObject.GetComponent<Renderer>().material.SetColor("_ColorTop", UtilsScript.hexToColor("#a9ce50"));
		}
		else if (rndValue == 10)
		{
			backgroundObject.GetComponent<Renderer>().material.SetColor("_ColorBottom", UtilsScript.hexToColor("#1adb7e"));
			backgroundObject.GetComponent<Renderer>().material.SetColor("_ColorTop", UtilsScript.hexToColor("#50afce"));
		}
    }



}
