using UnityEngine;

public class HurdleAnimScript:MonoBehaviour
{

	public GameObject leftPart;
	public GameObject rightPart;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	/// <summary>
	/// Returns both parts to their parent origin at full opacity. Each part must carry a
	/// CanvasGroup, or this throws.
	/// </summary>
	public void resetPositions ()
	{
		leftPart.transform.localPosition = new Vector3 (0f, 0f, 0f);
		rightPart.transform.localPosition = new Vector3 (0f, 0f, 0f);
		
		leftPart.GetComponent<CanvasGroup> ().alpha = 1f;
		rightPart.GetComponent<CanvasGroup> ().alpha = 1f;
	}
}
