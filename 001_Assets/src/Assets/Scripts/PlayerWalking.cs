/*
 * Sets one party member's Animator "Speed" to 0.25 each physics step while BeginWalking requests
 * walking, or to 0 once when it requests a stop.
 */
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
	/// <summary>
	/// Empty means no pending request, so FixedUpdate touches no animator.
	/// </summary>
	private string player = "";

	void Start () {
		animH = Healer.GetComponent<Animator>();
		animF = Fighter.GetComponent<Animator>();
		animT = Thief.GetComponent<Animator>();
		animB = Bard.GetComponent<Animator>();
	}
		
	void FixedUpdate () {
		if (player != "") {
			// walking, or stopped once after BeginWalking (false, ...)
			float speed = playWalking ? 0.25f : 0f;
			switch (player) {
			case "fighter" :
				animF.SetFloat ("Speed", speed);
				break;
			case "healer":
				animH.SetFloat ("Speed", speed);
				break;
			case "thief":
				animT.SetFloat ("Speed", speed);
				break;
			case "bard":
				animB.SetFloat ("Speed", speed);
				break;
		} 
			if (!playWalking)
				player = "";
		}
}

	/// <summary>
	/// Expects lowercase "fighter", "healer", "thief" or "bard"; any other name matches no
	/// animator.
	/// </summary>
	public void BeginWalking(bool isWalking, string playerObj) {
		playWalking = isWalking;
		player = playerObj;
	}
}
