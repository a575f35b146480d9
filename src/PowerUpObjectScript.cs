using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Power-up pickup. It gives the power-up the player selected, shows its sprite in the current
/// theme's colour and, like a watt pickup, expires after about 3 seconds of unpaused time or when
/// the game ends.
/// </summary>
public class PowerUpObjectScript : MonoBehaviour {
    public int selectedPowerUp;
    private float timeLimit;

    void Start () {
        selectedPowerUp = GamePrefManager.getPrefsInteger(GamePrefManager.prefPowerUpSelected);
        gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("PowerUps/powerup_" + selectedPowerUp);
        // Matches the theme currently set by ToggleAssetScript.
        if (RotatioConstants.isAssetStateBlack)
        {
            gameObject.GetComponent<Image>().color = new Color(0f, 0f, 0f, 255f);
        }
        else
        {
            gameObject.GetComponent<Image>().color = new Color(225f, 255f, 255f, 255f);
        }
    }

    void Update () {
        if (!GamePlayScript.isGamePause)
        {
            timeLimit += Time.deltaTime;
        }
        if (timeLimit > 3 || GamePlayScript.Instance.IsGameEnded)
        {
            Destroy(gameObject);
        }
    }
}
