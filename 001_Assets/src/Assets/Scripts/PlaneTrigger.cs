/*
 * On trigger entry, parses the first character of this object's tag as an integer and, if the
 * collider is tagged Player, passes that number and true to SceneDirector's CrossedPosition. The
 * parse runs for every collider, before the Player check.
 */
using UnityEngine;

public class PlaneTrigger : MonoBehaviour {
	
	void Start () {
	}
	
	void Update () {
	
	}
	
	void OnTriggerEnter (Collider other) {
		Debug.Log("collided with " + other.gameObject);
		
		int numCrossed = int.Parse (gameObject.tag.Substring (0, 1));
		
		if (other.gameObject.tag == "Player"){
			GameObject.Find ("SceneDirector").GetComponent<SceneDirector>().CrossedPosition (numCrossed, true);	
		}
	}
}
