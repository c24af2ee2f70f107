using UnityEngine;

public class ThirdPersonCamera : MonoBehaviour {

	public float distanceAway = 8.0f;				// behind the character
	public float distanceUp = 6.0f;					// above the character
	private GameObject followMe;

	// Update is called once per frame
	void Update () {
		if(followMe != null)
		{
			// Places the camera distanceUp above and distanceAway behind the character along its
			// own facing, so the camera turns with the character.
			transform.position = followMe.transform.position + distanceUp * Vector3.up + distanceAway * (followMe.transform.rotation * Vector3.back);
			transform.LookAt(followMe.transform.position + Vector3.up);
		}
	}

	// the camera stands behind the character the player plays
	public void ChangeStandardPos(string whichClass)
	{
		// Unknown class names leave the current target unchanged.
		switch(whichClass)
		{
		case "fighter":
			followMe = GameObject.Find("fighter");
			break;
		case "healer":
			followMe = GameObject.Find("Healer");
			break;
		case "thief":
			followMe = GameObject.Find("Thief");
			break;
		case "bard":
			followMe = GameObject.Find("Bard");
			break;
		default:
			break;
		}
	}
}
