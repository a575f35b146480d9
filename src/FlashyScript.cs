/*
 * Blinks the screen border and the hurdle during half a second of invincibility. When it ends, the
 * flag is cleared and enemies are repositioned through GamePlayScript. isInvincibleState starts
 * the period, and Update drives it while RotatioConstants.isInvincible is true.
 */
using UnityEngine;
public class FlashyScript : MonoBehaviour
{

    public GameObject screenBoarderObject;
    public GameObject hurdleObject;
    private float timeSpentInvincible = 0.0f;
    private CanvasGroup cgScreen;
    private CanvasGroup cgEnemy;

    // Use this for initialization
    void Start()
    {
        cgScreen = screenBoarderObject.GetComponent<CanvasGroup>();
        cgEnemy = hurdleObject.GetComponent<CanvasGroup>();
    }

    // Update is called once per frame
    void Update()
    {
        if (RotatioConstants.isInvincible)
        {
            timeSpentInvincible += Time.deltaTime;
            if (timeSpentInvincible < 0.5f)
            {
                // The cycle lasts 0.3 s: alpha is 0 for the first 0.15 s of each cycle and 1 after
                // that. For example, the objects show at 0.2 s and hide at 0.35 s.
                var modulo = timeSpentInvincible % 0.3f;
                cgScreen.alpha = modulo > 0.15f ? 1 : 0;
                cgEnemy.alpha = modulo > 0.15f ? 1 : 0;

            }
            else
            {
                RotatioConstants.isInvincible = false;
                cgScreen.alpha = 1;
                cgEnemy.alpha = 1;
                // The timer is reset here, so a period started by setting the flag directly also
                // begins from zero.
                timeSpentInvincible = 0;

                GamePlayScript.Instance.setEnemiesPosition();
            }
        }
    }

    public void isInvincibleState()
    {
        timeSpentInvincible = 0.0f;
        RotatioConstants.isInvincible = true;
    }
}
