/*
 * Moves a hurdle in local space at a velocity set through setHurdleVelocity, and reports to
 * GamePlayScript once it leaves a fixed box. Until that setter is called, every component is zero
 * and the hurdle stays put.
 */
using UnityEngine;

public class HurdleObjectScript:MonoBehaviour
{
	private float objectTransX = 0f;
	private float objectTransY = 0f;
	private float objectTransZ = 0f;

	private float objectRotX = 0f;
	private float objectRotY = 0f;
	private float objectRotZ = 0f;
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Skips the frame while the game is ended or paused; because the motion scales by
		// deltaTime, nothing catches up on resume.
		if (GamePlayScript.Instance.IsGameEnded
		    || GamePlayScript.Instance.IsGamePause) {
			return;
		}
	       
		Vector3 position = transform.localPosition;
		// The velocity is divided by SlowFactor, e.g. 300 units per second with a SlowFactor of 2
		// moves 150 per second.
		position.x += this.objectTransX / RotatioConstants.SlowFactor * Time.deltaTime;
		position.y += this.objectTransY / RotatioConstants.SlowFactor * Time.deltaTime;
		position.z += this.objectTransZ / RotatioConstants.SlowFactor * Time.deltaTime;
		transform.localPosition = position;
		
		if (transform.localPosition.y < -2158f || transform.localPosition.y > 50f) {
			GamePlayScript.Instance.onObjectDestory ();
		} else if (transform.localPosition.x < -837f || transform.localPosition.x > 804f) {
			GamePlayScript.Instance.onObjectDestory ();
		}
	}

	/// <summary>
	/// The hurdle's velocity, in local units per second along each axis.
	/// </summary>
	public void setHurdleVelocity (float pObjectTransX, float pObjectTransY, float pObjectTransZ)
	{
		this.objectTransX = pObjectTransX;
		this.objectTransY = pObjectTransY;
		this.objectTransZ = pObjectTransZ;
	}
}
