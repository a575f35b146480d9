/*
 * Drives a character-selection popup that pages through four characters and lets the player buy or
 * select one. slideIndex is 1-based: it maps to the title, price and prefCharacter_ entry at
 * slideIndex-1 and to the sprite "Characters/ch_"+slideIndex. Each page change calls
 * showButtonType, which restyles the action button from saved prefs. onButtonClicked spends
 * prefWatts on an unowned character, marks it owned and selected, or opens the store when the
 * button is disabled. Enabling and disabling the object switches GameManager between the
 * POPUP_CHARACTER and MAIN_MENU states.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterScript : MonoBehaviour {

    public Text TextHeader;
    public Image ImageCharacter;
    public GameObject BtnRight;
    public GameObject BtnLeft;
    public GameObject BtnSelection;
    public Image buttonImage;
    
    /// <summary>
    /// Holds the last state chosen by showButtonType; onButtonClicked reads it to choose between
    /// buying or selecting and opening the store.
    /// </summary>
    private bool disabled = true;
    private int slideIndex = 1;
    private int slideMinIndex = 1;
    /// <summary>
    /// Matches the four entries in characterTitles and characterPrices; raising it without growing
    /// both arrays would index past their ends.
    /// </summary>
    private int slideMaxIndex = 4;

    private string[] characterTitles = {"DEFAULT", "WHEEL", "ROBOSLOTH", "TESSERACT"};
    /// <summary>
    /// Prices in watts by character index; index 0 is free and is also marked owned in onStart.
    /// </summary>
    private int[] characterPrices = {0,500,1500,5000};

	// Use this for initialization
	void Start () {

        onStart();
	}

    void OnEnable(){
        GameManager.Instance.ChangeState(GameManager.GameState.POPUP_CHARACTER);
    }
    
    void OnDisable(){
        GameManager.Instance.ChangeState(GameManager.GameState.MAIN_MENU);
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void onStart()
    {
        // Resets to the first page each time it runs, so the left arrow is hidden and the right
        // arrow is shown.
        slideIndex = slideMinIndex;
        BtnLeft.SetActive(false);
        BtnRight.SetActive(true);
        TextHeader.text = characterTitles[slideIndex-1];
        ImageCharacter.sprite = Resources.Load<Sprite>("Characters/ch_"+slideIndex);

        // Writes prefCharacter_0 = 1 on every start, so the first character counts as owned
        // without a purchase.
        GamePrefManager.SavePrefs("prefCharacter_"+(slideIndex-1),1);

        // showButtonType needs buttonImage, and onStart fetches it here from BtnSelection before
        // the first call.
        buttonImage = BtnSelection.GetComponent<Image>();
        showButtonType(slideIndex-1);
    }

    public void onSlideLeft()
    {
        // There is no bounds check here; the method relies on the left arrow being hidden on page
        // 1. For example, going from 4 to 3 takes the else branch and shows the right arrow again.
        slideIndex--;
        Debug.Log("slideRight:: slideIndex: "+slideIndex);

        if(slideIndex == slideMinIndex)
        {
            BtnLeft.SetActive(false);
        }
        else if(slideIndex < slideMaxIndex)
        {
            BtnLeft.SetActive(true);
            BtnRight.SetActive(true);
        }

        TextHeader.text = characterTitles[slideIndex-1];
        ImageCharacter.sprite = Resources.Load<Sprite>("Characters/ch_"+slideIndex);

        showButtonType(slideIndex-1);
    }

    public void onSlideRight()
    {
        slideIndex++;

        Debug.Log("slideRight:: slideIndex: "+slideIndex);
        // Mirrors onSlideLeft: reaching 4 hides the right arrow, and any page in between shows
        // both arrows, so going from 1 to 2 shows the left arrow again.
        if(slideIndex == slideMaxIndex)
        {
            BtnRight.SetActive(false);
        }
        else if(slideIndex > slideMinIndex)
        {   
            BtnLeft.SetActive(true);
            BtnRight.SetActive(true);
        }

        TextHeader.text = characterTitles[slideIndex-1];
        ImageCharacter.sprite = Resources.Load<Sprite>("Characters/ch_"+slideIndex);
        showButtonType(slideIndex-1);
    }

    private void showButtonType(int pIndex)
    {
        // Branches are tested in order: currently selected, then owned, then affordable, otherwise
        // disabled. A selected character is owned as well, but it is labelled SELECTED.
        int preCash = GamePrefManager.getPrefsInteger("prefWatts");
        int currentCharacterSelected = GamePrefManager.getPrefsInteger("prefCharacterSelected");

        if(pIndex == currentCharacterSelected)
        {
            disabled = false;
            buttonImage.sprite = Resources.Load<Sprite>("Menu/button_enable");

            // The three enabled branches build the same ColorBlock with a green pressed colour;
            // only the label text differs between them.
            ColorBlock cb = new ColorBlock();
            cb.colorMultiplier = 1;
            cb.normalColor = UtilsScript.hexToColor("#FFFFFF");
            cb.pressedColor = new Color(119f/255f, 170f/255f, 85f/255f, 165f/255f);
            cb.highlightedColor = UtilsScript.hexToColor("#FFFFFF");
            cb.disabledColor = UtilsScript.hexToColor("#DD6666FF");

            BtnSelection.GetComponent<Button>().colors = cb;
            BtnSelection.GetComponentInChildren<Text>().text = "SELECTED";
        }
        else if(GamePrefManager.getPrefsInteger("prefCharacter_"+pIndex) == 1)
        {
            disabled = false;
            buttonImage.sprite = Resources.Load<Sprite>("Menu/button_enable");

            ColorBlock cb = new ColorBlock();
            cb.colorMultiplier = 1;
            cb.normalColor = UtilsScript.hexToColor("#FFFFFF");
            cb.pressedColor = new Color(119f/255f, 170f/255f, 85f/255f, 165f/255f);
            cb.highlightedColor = UtilsScript.hexToColor("#FFFFFF");
            cb.disabledColor = UtilsScript.hexToColor("#DD6666FF");

            BtnSelection.GetComponent<Button>().colors = cb;
            BtnSelection.GetComponentInChildren<Text>().text = "SELECT";

        }
        else if(preCash >= characterPrices[pIndex])
        {
            disabled = false;
            buttonImage.sprite = Resources.Load<Sprite>("Menu/button_enable");

            ColorBlock cb = new ColorBlock();
            cb.colorMultiplier = 1;
            cb.normalColor = UtilsScript.hexToColor("#FFFFFF");
            cb.pressedColor = new Color(119f/255f, 170f/255f, 85f/255f, 165f/255f);
            cb.highlightedColor = UtilsScript.hexToColor("#FFFFFF");
            cb.disabledColor = UtilsScript.hexToColor("#DD6666FF");

            BtnSelection.GetComponent<Button>().colors = cb;
            // For an affordable character that is not owned, the label shows the price; for
            // example index 1 reads "500 WATTS" once prefWatts is at least 500.
            BtnSelection.GetComponentInChildren<Text>().text = string.Empty+characterPrices[pIndex] +" WATTS";
        }
        else
        {
            // The button still receives clicks, but disabled is set and the pressed colour is red,
            // so a click goes to the store.
            disabled = true;
            buttonImage.sprite = Resources.Load<Sprite>("Menu/button_disable");

            ColorBlock cb = new ColorBlock();
            cb.colorMultiplier = 1;
            cb.normalColor = UtilsScript.hexToColor("#FFFFFF");
            cb.pressedColor = new Color(221f/255f, 102f/255f, 102f/255f, 202f/255f);
            cb.highlightedColor = UtilsScript.hexToColor("#FFFFFF");
            cb.disabledColor = UtilsScript.hexToColor("#DD6666FF");

            BtnSelection.GetComponent<Button>().colors = cb;
            BtnSelection.GetComponentInChildren<Text>().text = string.Empty+characterPrices[pIndex] +" WATTS";
        }
    }

    public void onButtonClicked()
    {                                    
        if(!disabled)
        {

            // Only an unowned character is paid for; an owned one just becomes selected. For
            // example, buying index 1 with 600 watts leaves 100.
            if(GamePrefManager.getPrefsInteger("prefCharacter_"+(slideIndex-1)) == 0)
            {
                // get points
                int currentPoints = GamePrefManager.getPrefsInteger("prefWatts");
                // The price is subtracted from the stored total; whether it was affordable comes
                // from the showButtonType call that cleared disabled.
                int newPoints = currentPoints - characterPrices[slideIndex-1];

                GamePrefManager.SavePrefs("prefWatts",newPoints);
                GamePrefManager.SavePrefs("prefCharacter_"+(slideIndex-1),1);

            }

            // save character as selected
            GamePrefManager.SavePrefs("prefCharacterSelected",slideIndex-1);

            // Redrawing after saving turns the label to SELECTED, because the first branch now
            // matches.
            showButtonType(slideIndex-1);

        }
        else
        {
            // A disabled click looks up the object tagged MainMenuCanvas and opens the store
            // through its MenuScript.
            GameObject.FindGameObjectWithTag("MainMenuCanvas").GetComponent<MenuScript>().onStore();
        }
    }

}
