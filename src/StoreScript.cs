using UnityEngine;

public class StoreScript : MonoBehaviour {
    // Use this for initialization
    void Start () {
    }

    /// <summary>
    /// Opening the store puts GameManager in POPUP_STORE.
    /// </summary>
    void OnEnable () {
        GameManager.Instance.ChangeState (GameManager.GameState.POPUP_STORE);
    }

    void OnDisable () {
        // Closing always returns to MAIN_MENU, whatever the state was before.
        GameManager.Instance.ChangeState (GameManager.GameState.MAIN_MENU);
    }
    // Update is called once per frame
    void Update () {}
}
