using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Power-up picker that slides through the three power-ups (0 slow, 1 magnet, 2 double watts) and
/// buys or selects them, with ownership and selection kept in prefs.
/// </summary>
public class PowerUpScript : MonoBehaviour {

    public Text TextHeader;
    public Image ImagePowerUp;
    public GameObject BtnRight;
    public GameObject BtnLeft;
    public GameObject BtnSelection;

    /// <summary>
    /// slideIndex is 0-based and matches the "powerup_N" sprite names and the pref keys.
    /// </summary>
    private int slideIndex = 0;

    private string[] powerUpTitles = {"SLOW", "MAGNET", "DOUBLE WATTS"};
    /// <summary>
    /// Prices line up with powerUpTitles by index; entry 0 is free.
    /// </summary>
    private int[] powerUpPrices = {0,500,1500};

    void OnEnable(){
        GameManager.Instance.ChangeState(GameManager.GameState.POPUP_POWERUP);
    }

    void OnDisable(){
        GameManager.Instance.ChangeState(GameManager.GameState.MAIN_MENU);
    }

    public void onStart()
    {
        // The first power-up is owned from the start, as the first character is.
        GamePrefManager.SavePrefs(GamePrefManager.prefPowerUp_+0,1);
        showSlide(0);
    }

    public void onSlideLeft()
    {
        showSlide(slideIndex-1);
    }

    public void onSlideRight()
    {
        showSlide(slideIndex+1);
    }

    private void showSlide(int pIndex)
    {
        slideIndex = pIndex;
        BtnLeft.SetActive(slideIndex > 0);
        BtnRight.SetActive(slideIndex < powerUpTitles.Length-1);
        TextHeader.text = powerUpTitles[slideIndex];
        ImagePowerUp.sprite = Resources.Load<Sprite>("PowerUps/powerup_"+slideIndex);

        // Button states in priority order: currently selected, owned, affordable, unaffordable.
        bool isEnabled = true;
        string label;
        if(slideIndex == GamePrefManager.getPrefsInteger(GamePrefManager.prefPowerUpSelected))
        {
            label = "SELECTED";
        }
        else if(GamePrefManager.getPrefsInteger(GamePrefManager.prefPowerUp_+slideIndex) == 1)
        {
            label = "SELECT";
        }
        else
        {
            isEnabled = GamePrefManager.getPrefsInteger(GamePrefManager.prefWatts) >= powerUpPrices[slideIndex];
            label = powerUpPrices[slideIndex] +" WATTS";
        }
        BtnSelection.GetComponent<Image>().sprite = Resources.Load<Sprite>(isEnabled ? "Menu/button_enable" : "Menu/button_disable");
        BtnSelection.GetComponentInChildren<Text>().text = label;
    }

    public void onButtonClicked()
    {
        int currentPoints = GamePrefManager.getPrefsInteger(GamePrefManager.prefWatts);
        if(GamePrefManager.getPrefsInteger(GamePrefManager.prefPowerUp_+slideIndex) == 0)
        {
            if(currentPoints < powerUpPrices[slideIndex])
            {
                // Tapping an unaffordable power-up opens the store, as the character picker does.
                GameObject.FindGameObjectWithTag("MainMenuCanvas").GetComponent<MenuScript>().onStore();
                return;
            }
            GamePrefManager.SavePrefs(GamePrefManager.prefWatts, currentPoints - powerUpPrices[slideIndex]);
            GamePrefManager.SavePrefs(GamePrefManager.prefPowerUp_+slideIndex,1);
        }

        GamePrefManager.SavePrefs(GamePrefManager.prefPowerUpSelected,slideIndex);
        showSlide(slideIndex);
    }
}
