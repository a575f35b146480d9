/*
 * Plays the end-of-game animation by tweening the hurdle object with iTween. It moves to world
 * position (0, 1, 0) over 4.2 seconds, and scales to 2 and rotates to -23 degrees on Z in local
 * space over 5 seconds. boxObject and CameraComp are not animated.
 */
using UnityEngine;

public class GameEndScript : MonoBehaviour
{

    public GameObject boxObject;
    public GameObject hurdleObject;
    public Camera CameraComp;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void startGameEndAnimation()
    {
        gameEndAnimation();
    }

    private void gameEndAnimation()
    {
        // The move runs in world space ("islocal" false) while scale and rotation are local, and
        // the move finishes 0.8 seconds before the other two tweens.
        iTween.MoveTo(hurdleObject, iTween.Hash("position", new Vector3(0.0f, 1.0f, 0f), "time", 4.2f, "islocal", false, "delay", 0f,
                                                "easetype", "linear"));
        iTween.ScaleTo(hurdleObject, iTween.Hash("scale", new Vector3(2.0f, 2, 2), "time", 5f, "islocal", true, "delay", 0f,
                                                "easetype", "linear"));
        iTween.RotateTo(hurdleObject, iTween.Hash("rotation", new Vector3(0f, 0f, -23f), "time", 5f, "islocal", true, "delay", 0f,
                                                 "easetype", "linear"));

        if (CameraComp)
        {
        }
    }

}
