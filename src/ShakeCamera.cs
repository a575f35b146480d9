using UnityEngine;

public class ShakeCamera : MonoBehaviour {

    // Use this for initialization
    void Start () {
    }
    
    // Update is called once per frame
    void Update () {
    }

    /// <summary>
    /// Shakes vertically by up to 0.2 units for 1 s, starting after 0.3 s.
    /// </summary>
    public void shake () {
        iTween.ShakePosition (gameObject, iTween.Hash (
            "y", 0.2f,
            "time", 1f,
            "delay", 0.3f));
    }
}
