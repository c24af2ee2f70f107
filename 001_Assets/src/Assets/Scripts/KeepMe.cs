using UnityEngine;

public class KeepMe : MonoBehaviour {

	// Use this for initialization
	void Awake () {
        // This object and its children survive scene loads.
        DontDestroyOnLoad(this.gameObject);
    }
	
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}
}
