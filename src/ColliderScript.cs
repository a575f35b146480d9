/*
 * Logs each 2D trigger entry; the tutorial branch currently takes no action.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColliderScript : MonoBehaviour {

    void Start () {
	
	}
	
	void Update () {
	
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        Debug.Log("OnCollisionEnter2D");
        if(RotatioConstants.isTutorial)
        {

        }
    }

}
