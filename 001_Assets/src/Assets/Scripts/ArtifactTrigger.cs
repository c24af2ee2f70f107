using UnityEngine;

public class ArtifactTrigger : MonoBehaviour {
	
	void Start () {
	}
	
	void Update () {
	
	}
	
	void OnTriggerEnter (Collider other) {
		Debug.Log("collided with " + other.gameObject);
		
		int numArtifact = 1;
		
		// the player, or the party member sent to it (pFighter, pHealer, pThief, pBard)
		if (other.gameObject.tag == "Player" || other.gameObject.tag.StartsWith ("p")){
			GameObject director = GameObject.Find ("SceneDirector");
			if (director != null)
				director.GetComponent<SceneDirector>().TouchedArtifact (numArtifact, true);
			else
				((SceneDirector3Script) FindObjectOfType (typeof (SceneDirector3Script))).TouchedArtifact (numArtifact, true);
		}
	}
}
