using UnityEngine;
using System.Collections;

public class EmoticonController : MonoBehaviour {

	public GameObject myNPC;							// the NPC this icon floats over (its NPCClientSide.myEmoticon is this icon)
	public Vector3 overHead = new Vector3(0f, 2.2f, 0f);
	public GUIStyle emoticonStyle;

	private string fromScript = string.Empty;			// who wants to hear when the talk is over
	private int startEntry = 1;							// the dialogue entry the talk starts with
	private string extraTag = string.Empty;
	private string mood = "question";

	// Update is called once per frame
	void Update () {
		if(myNPC != null)
			transform.position = myNPC.transform.position + overHead;
	}

	void OnGUI () {
		if(!IsShown() || Camera.main == null)
			return;
		Vector3 iconPosition = Camera.main.WorldToScreenPoint(transform.position);
		if(iconPosition.z <= 0)
			return;		// behind the camera
		string iconText = "(" + mood + ")";
		if(mood == "question")
			iconText = "(?)";
		GUI.Label(new Rect(iconPosition.x - 40, Screen.height - iconPosition.y - 12, 80, 24), iconText, emoticonStyle);
	}

	// a click on the icon starts the talk
	void OnMouseDown () {
		if(!IsShown() || myNPC == null)
			return;
		GameObject player = GameObject.FindWithTag("Player");
		if(!player.GetComponent<BotControlScript>().enabled)
			return;		// the player is busy (talking, fighting, a scripted moment)
		player.GetComponent<KeepStill>().ChangeMotion(true);
		player.GetComponent<DrawDialogue>().WhichCharacter(myNPC.tag);
		string sender = fromScript;
		TurnOnOff(false, sender, startEntry, extraTag);
		myNPC.GetComponent<NPCClientSide>().StartCoroutine(StartTalk(sender));
	}

	// the talk starts in the next frame: the scene director sees the icon off first (the talk's mood turns it on again)
	IEnumerator StartTalk (string sender) {
		yield return null;
		myNPC.GetComponent<NPCClientSide>().changeNPCCollision(myNPC.GetComponent<NPCClientSide>().charInfo.GetName(), "Player", true, myNPC.tag, sender);
	}

	// on: the icon shows (a talk is waiting); off: it is gone
	public void TurnOnOff(bool on, string sender, int whichEntry, string whichTag = "")
	{
		if(on)
		{
			fromScript = sender;
			startEntry = whichEntry;
			extraTag = whichTag;
		}
		else
		{
			mood = "question";
		}
		gameObject.SetActive(on);
	}

	// the mood of the NPC's line is shown instead of the question mark
	public void ChangeEmoticon(string newMood)
	{
		mood = newMood;
	}

	public int GetStartEntry()
	{
		return startEntry;
	}

	private bool IsShown()
	{
		if(!gameObject.activeSelf)
			return false;
		foreach(Renderer r in GetComponentsInChildren<Renderer>())
		{
			if(!r.enabled)
				return false;
		}
		return true;
	}
}
