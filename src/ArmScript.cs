/*
 * Reacts to 2D trigger contacts on the arm and routes each one to game-wide singletons, chosen by
 * the other object's name or tag. Passing a CrossedEnemy scores unless
 * RotatioConstants.isInvincible is set. Enemy lines and the screen edge end the game once. Watt
 * and power-up pickups are reported and then destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArmScript : MonoBehaviour {

    void Start () {
	
	}
	
	void Update () {
	
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        Debug.Log("OnCollisionEnter2D");
        // The name checks come before the tag checks, so an object named CrossedEnemy is handled
        // here whatever its tag; while invincible it calls LockAchievement instead of counting a
        // pass.
        if(!RotatioConstants.isInvincible && other.gameObject.name.Equals("CrossedEnemy"))
        {
            GamePlayScript.Instance.onPassing();
        }else if (RotatioConstants.isInvincible && other.gameObject.name.Equals("CrossedEnemy"))
        {
            GameManager.Instance.LockAchievement("YOUR_ACHIEVEMENT_ID_TECHNO");
        }
        else if (other.CompareTag("EnemyLineLeft") || other.CompareTag("EnemyLineRight"))
        {
            // Loss
            if(!GamePlayScript.Instance.IsGameEnded)
            {
                // Setting IsGameEnded before loadOnGameEnd means any later lethal contact finds
                // the flag already set and does nothing.
                GamePlayScript.Instance.IsGameEnded = true;
                GamePlayScript.Instance.loadOnGameEnd();
            }
        }
        else if (other.gameObject.CompareTag("ScreenCollider"))
        {
            // Loss
            if(!GamePlayScript.Instance.IsGameEnded)
            {
                GamePlayScript.Instance.IsGameEnded = true;
                GamePlayScript.Instance.loadOnGameEnd();
            }
        }else if(other.gameObject.CompareTag("tutorialColliderAfter"))
        {
            GamePlayScript.Instance.tutorialAfterPassing();
        }
        else if (other.gameObject.CompareTag("WattObject"))
        {
            GamePlayScript.Instance.onCollideWithWatt();
            // Destroying the pickup right after reporting it keeps it from triggering a second
            // time.
            Destroy(other.gameObject);
        }else if(other.gameObject.CompareTag("PowerUpObject"))
        {
            // Objects with this tag are expected to carry PowerUpObjectScript, since its
            // selectedPowerUp is read directly from the result of GetComponent.
            GamePlayScript.Instance.onCollideWithPowerUps(other.gameObject.GetComponent<PowerUpObjectScript>().selectedPowerUp);
            Destroy(other.gameObject);
        }
    }

    void OnTriggerExit2D(Collider2D collisionInfo)
    {
        Debug.Log("OnCollisionExit");
        // The achievement call happens on leaving the CloseProximity trigger, not on entering it.
        if (collisionInfo.gameObject.name.Equals("CloseProximity"))
        {
            GameManager.Instance.LockAchievement("YOUR_ACHIEVEMENT_ID_SO_CLOSE");
        }
    }

    void OnTriggerStay2D(Collider2D collisionInfo)
    {
        Debug.Log("OnCollisionStay");
    }
}
