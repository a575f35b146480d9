/*
 * Fades a black overlay from its current opacity to RotatioConstants.FADER_VALUE_LIMIT with
 * iTween, then runs the MenuScript action picked by the code passed to moveToNextScene. Each tween
 * step writes the opacity into RotatioConstants.FADER_VALUE and onto the object's Image or
 * SpriteRenderer.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeScript : MonoBehaviour {

    private float overlayOpacity;
    public float animationTime;
    public GameObject menuScriptObject;
    private int typeOf;
    public GameObject BlockerObject;

    void Start () {
	
	}
	
	void Update () {
	
	}

    public void moveToNextScene(int pTypeOf){

        // Stored here because iTween calls onAnimationComplete by name with no arguments, so the
        // completion step needs this value to know which action to run.
        typeOf = pTypeOf;

        iTween.ValueTo(this.gameObject, iTween.Hash("from", overlayOpacity, "to", RotatioConstants.FADER_VALUE_LIMIT, "onupdate", "updateOpacity",
                                                    "easetype", "linear",
                                                    "time", animationTime, "oncomplete", "onAnimationComplete"));
    }

    public void onAnimationComplete(){

        if(BlockerObject != null){
            BlockerObject.SetActive(false);
        }


        // Codes 0 to 3 map to onPlay, onRePlay, onGameEnd and onScoreBoard; any other value only
        // hides the blocker.
        if (typeOf == 0)
        {
            menuScriptObject.GetComponent<MenuScript>().onPlay();
        }
        else if (typeOf == 1)
        {
            menuScriptObject.GetComponent<MenuScript>().onRePlay();
        }
        else if (typeOf == 2)
        {
            menuScriptObject.GetComponent<MenuScript>().onGameEnd();
        }
        else if (typeOf == 3)
        {
            menuScriptObject.GetComponent<MenuScript>().onScoreBoard();
        }



    }

    public void updateOpacity(float opc){
        
        RotatioConstants.FADER_VALUE = overlayOpacity = opc;
        // A UI Image is used when present; otherwise the object must have a SpriteRenderer.
        if (GetComponent<Image>() != null)
        {
            GetComponent<Image>().color = new Color(0, 0, 0, overlayOpacity);
        }
        else
        {
            GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, overlayOpacity);
        }
    }
}
