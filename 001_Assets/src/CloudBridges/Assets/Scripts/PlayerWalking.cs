using UnityEngine;

public class PlayerWalking : MonoBehaviour {

	public GameObject Healer;	
	public GameObject Fighter;
	public GameObject Thief;
	public GameObject Bard;

	Animator animH;
	Animator animF;
	Animator animT;
	Animator animB;


	private bool playWalking;
	private string player = "";

	void Start () {
		animH = Healer.GetComponent<Animator>();
		animF = Fighter.GetComponent<Animator>();
		animT = Thief.GetComponent<Animator>();
		animB = Bard.GetComponent<Animator>();
	}
		
	void FixedUpdate () {
		if (playWalking) {
			switch (player) {
			case "fighter" :
				animF.SetFloat ("Speed", 0.25f);
				break;
			case "healer":
				animH.SetFloat ("Speed", 0.25f);
				break;
			case "thief":
				animT.SetFloat ("Speed", 0.25f);
				break;
			case "bard":
				animB.SetFloat ("Speed", 0.25f);
				break;
		} 
		}
}

	public void BeginWalking(bool isWalking, string playerObj) {
		playWalking = isWalking;
		player = playerObj;
	}
}
