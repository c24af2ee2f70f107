/*
 * Runs one scripted battle scene and then hands off to the overview scene. Awake finds the party,
 * the camera and the emoticon objects, shows the party's renderers and hides their emoticons.
 * Update starts the battle against "brigands" on the first frame, and later sees the completion
 * flag that DoneWithBrigands sets; it then records the result in the persistent VarHolder and sets
 * levelEnding. OnGUI then fades in an overview image, zooms the camera and loads "OverviewMode". A
 * colour-coded sidebar log is kept separately.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SceneDirector2Script : MonoBehaviour {

	private string doneBattling = string.Empty;

	public GameObject HealerEmoticon;
	public GameObject FighterEmoticon;
	public GameObject ThiefEmoticon;
	public GameObject BardEmoticon;
	public Texture2D emotiQuestion;
	public Texture2D emotiQuestion2;

	public GameObject Ordinary1;
	public GameObject Ordinary2;
	GameObject myCam;
	GameObject Healer;
	GameObject Fighter;
	GameObject Thief;
	GameObject Bard;
	GameObject Player;
	bool doneOrdinary = false;
	bool startedOrdinary = false;

	public Texture2D sidebarBox;
	public GUIStyle sideTextStyle;
	/// <summary>
	/// Accumulated rich-text log, and the line count that AddSidebarText uses to decide when to
	/// clear it.
	/// </summary>
	string sidebarText;
	int sidebarNumLines;

	public GUISkin battleSkin;

	Color tempTextColor = new Color();
	/// <summary>
	/// Runs from 0 to just past 1 at the end of the level; it sets the overlay alpha and chooses
	/// the ending phase.
	/// </summary>
	float fadeTimer = 0f;

	bool levelEnding = false;
	bool camOn = true;
	bool camZoomStarted = false;	// the zoom out at the level's end is started once

	public Texture2D overviewBG;
 
	static  Dictionary<string, int>  eg; 




	void Awake(){


		GameObject.Find ("VarHolder").GetComponent<Persistence>().myCamera.SetActive(true);

		myCam = GameObject.Find ("Main Camera");

		Fighter = GameObject.Find ("fighter");
		Healer = GameObject.Find ("Healer");
		Thief = GameObject.Find ("Thief");
		Bard = GameObject.Find ("Bard");

		FighterEmoticon = GameObject.Find("FighterEmoticon");
		HealerEmoticon = GameObject.Find("HealerEmoticon");
		ThiefEmoticon = GameObject.Find("ThiefEmoticon");
		BardEmoticon = GameObject.Find("BardEmoticon");

		RenderersOnOff(Healer, true);
		RenderersOnOff(Fighter, true);
		RenderersOnOff(Thief, true);
		RenderersOnOff(Bard, true);

		ThiefEmoticon.GetComponent<EmoticonController>().TurnOnOff(false, string.Empty, 1, string.Empty);
		BardEmoticon.GetComponent<EmoticonController>().TurnOnOff(false, string.Empty, 1, string.Empty);
		HealerEmoticon.GetComponent<EmoticonController>().TurnOnOff(false, string.Empty, 1, string.Empty);
		FighterEmoticon.GetComponent<EmoticonController>().TurnOnOff(false, string.Empty, 1, string.Empty);
	
		RenderersOnOff(GameObject.Find("ordinaryman"), true);
		RenderersOnOff(GameObject.Find("ordinaryman 2"), true);

		// GetInitValues runs after every lookup above.
		gameObject.GetComponent<GetBattleOMAssets>().GetInitValues();
	}


	// Use this for initialization
	void Start () {
		
		GameObject.Find("SidebarText").GetComponent<ChangeText>().ChangeDrawText(false);
	}
	
	// Update is called once per frame
	void Update () {

		if(!startedOrdinary){
			// Guarded by startedOrdinary so the battle is begun only once, from the marker's
			// position.
			GameObject.FindWithTag("Player").GetComponent<BattleClass>().BeginBattle("ePlainMan1", GameObject.Find("MarkerBattlePosition2").transform.position,"ENCOUNTER", string.Empty);
			GameObject.FindWithTag("Player").GetComponent<BattleClass>().BattleWith("brigands");
			startedOrdinary = true;
		}
		// The levelEnding guard writes battle2Complete once; after that, OnGUI handles the ending.
		if(doneOrdinary && !levelEnding){ 
		GameObject.Find ("VarHolder").GetComponent<Persistence>().battle2Complete = true;
		levelEnding = true;
		}  

	}

	void OnGUI(){
				if(levelEnding){
			GameObject myMainCam = GameObject.Find("Main Camera");

			if(camOn){
				// Turns off the follow camera so MoveCam can drive the transform without it
				// fighting back.
				myMainCam.GetComponent<ThirdPersonCamera>().enabled = false;
				camOn = false;
			}

			//This fades out the game level at end
			if(fadeTimer <= 1f && Event.current.type == EventType.Repaint){fadeTimer += Time.deltaTime/9f;}	// once a frame: OnGUI runs for each GUI event
			tempTextColor = GUI.color;
			if(fadeTimer<= 1){tempTextColor.a = fadeTimer;}
			GUI.color = tempTextColor;
			//END: Fade out
			//Draw background
			float ratio = (Screen.width+250f)/overviewBG.width;
			GUI.DrawTexture(new Rect(-100*ratio, -480*ratio, overviewBG.width*ratio, overviewBG.height*ratio), overviewBG);

			if(fadeTimer <= 0.9f){
				if(!camZoomStarted){
					camZoomStarted = true;
					// Started only once, while fadeTimer is still at or below 0.9. Over 5 seconds
					// the camera moves 5 units up and 5 forward and turns to face the player.
					StartCoroutine(MoveCam(myMainCam.transform, myMainCam.transform.position, myMainCam.transform.position + 5.0f*Vector3.up + 5.0f*Vector3.forward, myMainCam.transform.rotation, Quaternion.LookRotation(GameObject.FindWithTag("Player").transform.position - (myMainCam.transform.position + 5.0f*Vector3.up + 5.0f*Vector3.forward)), 5f));
				}
			}
			else{
				if(myMainCam && fadeTimer == 1){ }
				else if(fadeTimer >= 1){
				// OnGUI keeps running during the load, and this check stops the load from being
				// issued again.
				if(!Application.isLoadingLevel){
							ThiefEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);
							BardEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);
							HealerEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);
							FighterEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);
							
							Application.LoadLevel("OverviewMode");
					}
				}
			}
		}

	}

	/// <summary>
	/// Shows or hides every Renderer on the object and its children. Awake uses it to show the
	/// party and both ordinary men.
	/// </summary>
	public void RenderersOnOff(GameObject partyObject, bool turnOn){

		Renderer[] partyMemberMeshes = partyObject.GetComponentsInChildren<Renderer>();
		
		foreach(Renderer partyMemberPart in partyMemberMeshes)
		{
			partyMemberPart.enabled = turnOn;
		}


	}




	public void DoneWithBrigands(bool isDone){
		Debug.Log ("DoneWithBrigands called");
		// Places the camera at a fixed offset above and behind the player, with the player's
		// rotation, before the flag below lets Update end the level.
		myCam.transform.position = GameObject.FindWithTag("Player").transform.position + new Vector3(0f, 0.8f, -0.6847401f);
		myCam.transform.rotation = GameObject.FindWithTag("Player").transform.rotation;
		doneOrdinary = isDone;
	}

	IEnumerator MoveCam (Transform thisTransform, Vector3 startPos, Vector3 endPos, Quaternion startRot, Quaternion endRot, float time) {
		float i = 0.0f;
		// i grows by deltaTime/time each frame; with time 5 at 60 fps that is about 300 frames.
		// Lerp and Slerp clamp i, so an overshoot on the last frame still ends exactly at endPos
		// and endRot.
		float rate = 1.0f/time;
		while (i < 1.0f) {
			i += Time.deltaTime * rate;
			thisTransform.position = Vector3.Lerp(startPos, endPos, i);
			thisTransform.rotation = Quaternion.Slerp(startRot, endRot, i);
			
			yield return 0;
		}
	}

	public void AddSidebarText(string textToAdd, string whoseTag){
		// The log is cleared before adding once it has reached 11 counted lines. For example, at
		// 10 lines a 70-character entry raises the count to 12, and the next call starts fresh.
		if(sidebarNumLines >= 11){
			ClearSidebarText();
		}

		int linesToAdd = 1;
		// Empty text adds nothing and leaves the count unchanged.
		if(textToAdd != string.Empty){
			if(textToAdd.Length >60){linesToAdd = 2;}
			// The speaker tag selects a rich-text colour; unknown tags add plain text on a new
			// line.
			switch(whoseTag){

			case "ePlainMan2":
				sidebarText = sidebarText + "<color=teal>\n" + textToAdd +  "</color>";
				sidebarNumLines += linesToAdd;
				break;
			case "pFighter":
				sidebarText = sidebarText + "<color=lime>\n" + textToAdd +  "</color>";
				sidebarNumLines += linesToAdd;
				break;
			case "pHealer":
				sidebarText = sidebarText + "<color=orange>\n" + textToAdd +  "</color>";
				sidebarNumLines += linesToAdd;
				break;
			case "pThief":
				sidebarText = sidebarText + "<color=silver>\n" + textToAdd +  "</color>";
				sidebarNumLines += linesToAdd;
				break;
			case "pBard":
				sidebarText = sidebarText + "<color=aqua>\n" + textToAdd +  "</color>";
				sidebarNumLines += linesToAdd;
				break;
			default:
				sidebarText = sidebarText + "\n" + textToAdd;
				sidebarNumLines += linesToAdd;
				break;
			}

		}
		Debug.Log ("SceneDirector sidebarNumLines: " + sidebarNumLines);
	}

	public void ClearSidebarText(){
		sidebarText = string.Empty;
		sidebarNumLines = 0;
	}

}
