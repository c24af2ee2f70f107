using UnityEngine;

public class ArtifactTrigger : MonoBehaviour {
	
	void Start () {
	}
	
	void Update () {
	
	}
	
	void OnTriggerEnter (Collider other) {
		Debug.Log("collided with " + other.gameObject);
		
		int numArtifact = 1;
		
		if (other.gameObject.tag == "Player"){
			GameObject director = GameObject.Find ("SceneDirector");
			if (director != null)
				director.GetComponent<SceneDirector>().TouchedArtifact (numArtifact, true);
			else
				((SceneDirector3Script) FindObjectOfType (typeof (SceneDirector3Script))).TouchedArtifact (numArtifact, true);
		}
	}
}
