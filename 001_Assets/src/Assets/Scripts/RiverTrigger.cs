using UnityEngine;

public class RiverTrigger : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter(Collision collision){
		Debug.Log("collided with " + collision.gameObject);
		int side = 1;
		// Only Player-tagged objects report the edge.
		if (collision.gameObject.tag == "Player") {
			// Needs an active object named SceneDirector with that component; found anew each hit.
			GameObject.Find ("SceneDirector").GetComponent<SceneDirector> ().TouchedSceneEdge (side, true);
		}
	}
}
