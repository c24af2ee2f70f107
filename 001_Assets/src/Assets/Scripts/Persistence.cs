using UnityEngine;

public class Persistence : MonoBehaviour {
	
	public string myGender;
	public string myClass;
	public GameObject myCamera;
	public GameObject currentScene;
	public bool battle2Complete;
	public bool event2Complete;
	public bool hermitEventComplete;
	public Rect overPartyRect;
	
	void Awake () {
		// Keeps VarHolder alive across scene loads, so fields set on it survive LoadLevel.
		DontDestroyOnLoad(GameObject.Find("VarHolder"));
	}
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
