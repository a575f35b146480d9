using UnityEngine;
using UnityEngine.UI;

public class IAPPopup : MonoBehaviour {
	
	public Text textMsg;

	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Setting POPUP_IAP lets the back key close this popup. Disabling restores whatever
	/// GameManager reports as the previous state.
	/// </summary>
	void OnEnable(){
		GameManager.Instance.ChangeState(GameManager.GameState.POPUP_IAP);
	}

	void OnDisable(){
		GameManager.Instance.ChangeState(GameManager.Instance.GetPreviousGameState());
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void hidePopup(){
		// Destroys the first active object tagged IAPPopup, which need not be this one.
		Destroy(GameObject.FindGameObjectWithTag("IAPPopup"));
	}
}
