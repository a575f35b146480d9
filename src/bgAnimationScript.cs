using UnityEngine;

public class bgAnimationScript : SingeltonBase<bgAnimationScript> {

	// Use this for initialization
	void Start () {
		// Keeps the background object alive across scene loads.
		DontDestroyOnLoad (gameObject);
	}
	
	// Update is called once per frame
	void Update () {

	}


}
