/*
 * Renders an integer score as a row of digit sprites under this object, and stateOfObject decides
 * which score to show. Start dispatches on that state. The current-score mode shows
 * RotatioConstants.currentScore. The best-score mode first lets showHighScoreLabel save a new
 * record, then reads and shows the stored best, so a fresh record appears at once. Each showScore
 * call replaces the previous digits, and in the Display mode the row then fades out through iTween
 * and is removed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ScoreScript : MonoBehaviour {
    private const int Display = 0;
    private const int DisplayCurrentScore = 1;
    private const int DisplayCreateAndShowScore = 2;
    /// <summary>
    /// Compared against the three constants above; any other value makes Start show nothing.
    /// </summary>
    public int stateOfObject;
    private Color imgColor;
    public GameObject HighScoreLabel;

    // Use this for initialization
    void Start () {
        if (stateOfObject == Display) {
            //on màn play ko cần
        } else if (stateOfObject == DisplayCurrentScore) {
            showScore(RotatioConstants.currentScore);
        } else if (stateOfObject == DisplayCreateAndShowScore) {
            if(HighScoreLabel != null){
                showHighScoreLabel();                
            }
            Debug.Log("Score stateOfObject prefPlayerBestScore" + GamePrefManager.getPrefsInteger("prefPlayerBestScore"));
            showScore(GamePrefManager.getPrefsInteger("prefPlayerBestScore"));
        }
    }
    
    // Update is called once per frame
    void Update () {
        
    }

    public void showScore(int pScore) {
        showScore (pScore, true);
    }

    public void showScore(int pScore,bool isBlackState) {
        Sprite[] sprites;

        List<int> numArr = new List<int> ();

        // Collects digits least significant first, so 305 gives 5, 0, 3; a score of 0 or below
        // leaves the list empty.
        while (pScore > 0) {
            numArr.Add(pScore % 10);
            pScore /= 10;
        }
        if (stateOfObject == Display) {
            //ở ngoài menu
            sprites = Resources.LoadAll<Sprite>("White/Score_White");
        } else {
            //playing hidden display
            sprites = Resources.LoadAll<Sprite>("White/Score_White_SB");
        }

        // The tint is applied only in the Display mode; true gives half-transparent white, false
        // gives half-transparent black.
        if (!isBlackState) {
            imgColor = new Color(0f, 0f, 0f, 0.5f);
        } else {
            imgColor = new Color(1f, 1f, 1f, 0.5f);
        }

        foreach (Transform child in gameObject.transform) {
            Destroy(child.gameObject);
        }

        // An empty digit list draws one image with sprites[0], so a score of 0 still shows a
        // single digit.
        if (numArr.Count == 0) {
            GameObject digitImage = Instantiate(Resources.Load("Prefabs/Image")) as GameObject;
            digitImage.transform.parent = gameObject.transform;
            if (stateOfObject == Display) {
                digitImage.transform.localScale = new Vector3 (1f, 1f, 1f);
                digitImage.GetComponent<UnityEngine.UI.Image>().color = imgColor;
            }else{
                digitImage.transform.localScale = new Vector3 (0.8f, 0.8f, 0.8f);
            }
            digitImage.GetComponent<UnityEngine.UI.Image>().sprite = sprites[0];
        } else {
            // Reversed to most significant first, so 305 is added as 3, 0, 5 and child order
            // follows reading order; sprites[num] relies on sprite indexes matching digit values.
            numArr.Reverse ();

            foreach (int num in numArr) {
                GameObject digitImage = Instantiate(Resources.Load("Prefabs/Image")) as GameObject;
                digitImage.transform.parent = gameObject.transform;
                if (stateOfObject == Display) {
                    digitImage.transform.localScale = new Vector3 (1f, 1f, 1f);
                    digitImage.GetComponent<UnityEngine.UI.Image>().color = imgColor;
                }else{
                    digitImage.transform.localScale = new Vector3 (0.8f, 0.8f, 0.8f);
                }
                digitImage.GetComponent<UnityEngine.UI.Image>().sprite = sprites [num];
            }
        }
        if (stateOfObject == Display) {
            clearAll();
        }
    }

    /// <summary>
    /// Waits 0.5 s, then animates a value from 1 to 0 over 1.2 s; iTween calls updateFromValue by
    /// name with each value and callbackOnComplete at the end.
    /// </summary>
    void clearAll () {
        iTween.ValueTo(gameObject, iTween.Hash(
            "from", 1f,
            "to", 0f,
            "time", 1.2f,
            "islocal", true,
            "delay", 0.5f,
            "easetype", "linear",
            "onupdate", "updateFromValue",
            "oncomplete", "callbackOnComplete"
            ));
    }

    /// <summary>
    /// Restores full alpha before removing the digits, so the next showScore call is visible.
    /// </summary>
    void callbackOnComplete () {
        gameObject.GetComponent<CanvasGroup> ().alpha = 1f;
        foreach (Transform child in gameObject.transform) {
            Destroy(child.gameObject);
        }
    }

    void updateFromValue(float pNewValue) {
        gameObject.GetComponent<CanvasGroup> ().alpha = pNewValue;
    }


    void showHighScoreLabel () {
        Debug.Log ("Score showHighScoreLabel currentScore" + RotatioConstants.currentScore);
        // A zero score never counts as a record, and the save happens before Start reads the best
        // score back.
        if (RotatioConstants.currentScore != 0 && RotatioConstants.currentScore > GamePrefManager.getPrefsInteger ("prefPlayerBestScore")) {
            GamePrefManager.SavePrefs ("prefPlayerBestScore",RotatioConstants.currentScore);
            HighScoreLabel.SetActive (true);
        } else {
            HighScoreLabel.SetActive (false);
        }
    }
}
