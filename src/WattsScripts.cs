/*
 * Drives one watt pickup. In Start it picks a random sprite, sets the shared charge value to match
 * and takes the current colour theme. It destroys itself after about three seconds of unpaused,
 * unattracted time, or as soon as the game ends. While the power-up state is 1 it moves toward the
 * ArmBox object and its lifetime count stops. Its Animator follows GameManager's pause toggles.
 */
using UnityEngine;
using UnityEngine.UI;

public class WattsScripts : MonoBehaviour {
    private bool isTimerStarted;
    private float timeLimit;
    private GameObject armObject;
    public Sprite[] WattSpitres;
    private bool isAnim = false;
    // Use this for initialization
    void Start () {

        armObject = GameObject.FindGameObjectWithTag("ArmBox");
        // Integer Random.Range excludes the maximum, so the index is always a valid sprite slot.
        // Indices 0, 1 and 2 set the charge to 1, 3 and 5; any higher index keeps the previous
        // charge.
        int wattNum = Random.Range(0, WattSpitres.Length);
        if (wattNum == 0)
        {
            RotatioConstants.WATT_CHARGE_CURRENT_VALUE = 1;
        }
        else if (wattNum == 1)
        {
            RotatioConstants.WATT_CHARGE_CURRENT_VALUE = 3;
        }
        else if (wattNum == 2)
        {
            RotatioConstants.WATT_CHARGE_CURRENT_VALUE = 5;
        }
        gameObject.GetComponent<Image>().sprite = WattSpitres[wattNum];
        // A new pickup takes the current theme here, because ToggleAssetScript recolours only the
        // pickups that exist when it runs.
        if (RotatioConstants.isAssetStateBlack)
        {
            gameObject.GetComponent<Image>().color = new Color(0f, 0f, 0f, 255f);
        }
        else
        {
            gameObject.GetComponent<Image>().color = new Color(225f, 255f, 255f, 255f);

        }


        isTimerStarted = true;
        
    }


    void OnEnable()
    {
        GameManager.onTogglePaused += onTogglePause;
    }

    void OnDisable()
    {
        GameManager.onTogglePaused -= onTogglePause;
    }
    // Update is called once per frame
    void Update()
    {
        // timeLimit grows only while the timer runs and the game is unpaused. It is checked before
        // it is increased, so destruction comes on the first frame after it exceeds 3.
        if (isTimerStarted && !GamePlayScript.isGamePause)
        {
            if (timeLimit > 3)
            {
                destoryObject();
            }
            else
            {
                timeLimit += Time.deltaTime;

            }

        }
        if (GamePlayScript.Instance.IsGameEnded)
        {
            destoryObject();

        }

    }



    void FixedUpdate()
    {
       if(GamePlayScript.powerUpCurrentState==1 && !GamePlayScript.isGamePause)
        {
            // Moves 2 units per second toward the arm. Clearing isTimerStarted pauses the lifetime
            // count while the pickup is being pulled.
            float step = 2 * Time.deltaTime; // calculate distance to move
            gameObject.transform.position = Vector3.MoveTowards(transform.position, armObject.transform.position, step);
           
            isTimerStarted = false;
        }
        else
        {
            isTimerStarted = true;
        }
    }


    void OnTriggerEnter2D(Collider2D other) {
        // When this pickup overlaps another watt or power-up while the power-up state is -1, it
        // moves to (70, 70, 0) plus the offset between the two local positions.
        if ((other.gameObject.CompareTag("WattObject")) || (other.gameObject.CompareTag("PowerUpObject")) ) {

            Vector3 current = gameObject.transform.localPosition;
            Vector3 next = other.gameObject.transform.localPosition;
            Vector3 delata = current - next;

            if (GamePlayScript.powerUpCurrentState == -1)
            {
                gameObject.transform.localPosition = new Vector3(70, 70, 0) + delata;
            }
        }
       

    }

    private void destoryObject()
    {
        timeLimit = 0;
        isTimerStarted = false;
        Destroy(gameObject);

    }


    /// <summary>
    /// Freezes the Animator while the game is paused and re-enables it on resume.
    /// </summary>
    private void onTogglePause()
    {
        if (GamePlayScript.isGamePause)
        {
            gameObject.GetComponent<Animator>().enabled = false;
        }
        else
        {
            gameObject.GetComponent<Animator>().enabled = true;
        }

    }
}
