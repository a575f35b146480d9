/*
 * Popup that puts the game into the Twitter popup state while enabled and restores the earlier
 * state when disabled. It posts its displayed text as a status update.
 */
using UnityEngine;
using UnityEngine.UI;
using Prime31;


public class TweetDialogScript : SingeltonBase<TweetDialogScript>
{
	
	public Text popUpText;
    // Use this for initialization
    void Start()
    {

    }

    void OnEnable()
    {
        GameManager.Instance.ChangeState(GameManager.GameState.POPUP_TWITTER);
    }

    void OnDisable()
    {
        // Returns to whatever state GameManager recorded before the popup opened.
        GameManager.Instance.ChangeState(GameManager.Instance.GetPreviousGameState());
    }

    // Update is called once per frame
    void Update()
    {

    }

	public void textType(bool pMsgType){

	}

	public void setText(string pText){
		popUpText.text = pText;
	}

	public void remove(){
		GameObject.Destroy(gameObject);
	}

	public void onTweet()
    {
        // Posts the text currently shown, then destroys the dialog, which also runs OnDisable.
        TwitterAndroid.postStatusUpdate(popUpText.text);

		this.remove();
	}
}
