/*
 * Shows and adjusts RotatioConstants.GameSpeed and GameRotation from a control panel. The panel
 * keeps its own display values: speed is game speed times 100 and rotation is game rotation
 * negated. Each button press writes the converted value back into the shared constant, and the
 * panel hides itself at Start after filling its labels.
 */
using UnityEngine;
using UnityEngine.UI;
public class ControlScript : MonoBehaviour
{



    public Text txtRotation;
    public Text txtSpeed;

    private float speed;
    private float rotation;

    // Use this for initialization
    void Start()
    {
        // For example, a GameSpeed of 0.05 is shown as 5 and a GameRotation of 1.5 is shown as
        // -1.5.
        speed = GetControlSpeedFromGameSpeed(RotatioConstants.GameSpeed);
        rotation = GetControlRotationFromGameRotation(RotatioConstants.GameRotation);
        setSpeedText(speed);
        setRotationText(rotation);

        // Disable Control Panel
        this.enabled = false;
        // The panel starts hidden with its labels already set; Start does not run again when the
        // object is reactivated.
        this.gameObject.SetActive(false);
    }

    private void setSpeedText(float speed)
    {
        txtSpeed.text = "" + speed;
    }

    private void setRotationText(float rotation)
    {
        txtRotation.text = "" + rotation;
    }

    private float GetControlSpeedFromGameSpeed(float gameSpeed)
    {
        return gameSpeed * 100;
    }

    private float GetControlRotationFromGameRotation(float gameRotation)
    {
        return gameRotation * -1;
    }

    private float GetGameSpeedFromControlSpeed(float controlSpeed)
    {
        return controlSpeed / 100;
    }

    private float GetGameRotationFromControlRotation(float controlRotation)
    {
        return controlRotation * -1f;
    }

    public void IncreaseSpeed()
    {
        // Each 0.05 step in display units moves GameSpeed by 0.0005, so 5 becomes 5.05 and
        // GameSpeed becomes 0.0505. There is no bound in either direction.
        speed += 0.05f;
        RotatioConstants.GameSpeed = GetGameSpeedFromControlSpeed(speed);
        Debug.Log("Game speed: " + RotatioConstants.GameSpeed);
        setSpeedText(speed);
    }


    public void DecreaseSpeed()
    {
        speed -= 0.05f;
        RotatioConstants.GameSpeed = GetGameSpeedFromControlSpeed(speed);
        Debug.Log("Game speed: " + RotatioConstants.GameSpeed);
        setSpeedText(speed);
    }

    public void IncreaseRotation()
    {
        // Because the display value is negated, raising it by 0.15 lowers GameRotation by 0.15.
        rotation += 0.15f;
        RotatioConstants.GameRotation = GetGameRotationFromControlRotation(rotation);
        Debug.Log("Game Rotation: " + RotatioConstants.GameRotation);
        setRotationText(rotation);
    }


    public void DecreaseRotation()
    {
        rotation -= 0.15f;
        RotatioConstants.GameRotation = GetGameRotationFromControlRotation(rotation);
        Debug.Log("Game Rotation: " + RotatioConstants.GameRotation);
        setRotationText(rotation);
    }
}
