using UnityEngine;
using System.Collections;

public class LoadingScript: MonoBehaviour {

	// Use this for initialization
	IEnumerator Start () {
		// allowSceneActivation is left at its default, so MainMenu activates as soon as it
		// finishes loading.
		AsyncOperation async = Application.LoadLevelAsync("MainMenu");
		yield return async;
		
		Debug.Log("Loading complete");
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
