/*
 * Runs a scripted party scene with the NPC Evadne and then fades to the "OverviewMode" level. Init
 * places the party around the MarkerMemEnvirons object and sets useThisScript. From then on,
 * FixedUpdate advances a chain of one-way boolean flags each physics step, in the branch for
 * whichever of fighter, Healer, Thief or Bard carries the "Player" tag. The stages run in this
 * order: show emoticons on the other members and wait until all are dismissed; mark dialogs; let
 * Evadne walk in while the party turns to her; start a dialogue with her; wait for
 * IsConversationOver(true); regroup the party and repeat the emoticon round; give a last word; set
 * levelEnding. OnGUI reads levelEnding to fade in overviewBG, move the camera through the MoveCam
 * coroutine and load the next level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

public class SceneDirector4Script : MonoBehaviour {

	#region Variables
	#region Public Variables
	float speed = 1;
	public LayerMask MouseMask;
	RaycastHit terrainHit;
	
	public Texture2D sidebarBox;
	public GUIStyle sideTextStyle;					// the text to be displayed on the sidebarBox
	string sidebarText;									// the Id of the box for switch statement
	int sidebarNumLines = 0;						// the number of lines to space between
	public GUISkin battleSkin;
	
	// Player and NPC
	GameObject Healer;
	/// <summary>
	/// The party members are found by name in Awake. The one whose tag is "Player" picks the
	/// FixedUpdate branch, and when a companion is the player, Fighter takes that companion's NPC
	/// role.
	/// </summary>
	GameObject Fighter;
	GameObject Thief;
	GameObject Bard;
	GameObject Player;
	GameObject Evadne;
	
	// Emoticons
	public GameObject HealerEmoticon;
	/// <summary>
	/// Each emoticon is switched through its EmoticonController. The FixedUpdate stages wait until
	/// the activeSelf of every non-player member's emoticon reads false before going on.
	/// </summary>
	public GameObject FighterEmoticon;
	public GameObject ThiefEmoticon;
	public GameObject BardEmoticon;
	public GameObject EvadneEmoticon;
	public Texture2D emotiQuestion;
	public Texture2D emotiQuestion2;
	
	// Animaciones
	Animator animH;
	/// <summary>
	/// Each of these animators gets a "Speed" float. All four party animators are set to 0 when the
	/// event starts, and Evadne's is set to 0.3 while she walks in.
	/// </summary>
	Animator animF;
	Animator animT;
	Animator animB;
	Animator animEvadne;
	
	/// <summary>
	/// Drawn full-width by OnGUI during the ending, with its alpha raised by fadeTimer.
	/// </summary>
	public Texture2D overviewBG;
	
	#endregion
	
	#region Private Variables
	/// <summary>
	/// Scratch copy of GUI.color used to set the fade alpha before the texture is drawn.
	/// </summary>
	private Color tempTextColor = new Color();
	GameObject myCam;
	GameObject markerMemEnvirons;
	/// <summary>
	/// Counts the seconds Evadne walks after conversation 1 ends. Because it is summed in
	/// FixedUpdate, each step adds the fixed timestep, so at 0.02 s it reaches 4.5 after 225 steps.
	/// </summary>
	float timePassedSince;
	
	/// <summary>
	/// Gate for all of FixedUpdate. It stays false until Init runs, so nothing in the event happens
	/// before the party has been placed.
	/// </summary>
	bool useThisScript;
	
	/// <summary>
	/// Lets OnGUI disable ThirdPersonCamera only on the first ending frame, so it does not fight
	/// the MoveCam coroutine.
	/// </summary>
	private bool camOn = true;						// controls zoom out script
	private bool camZoomStarted = false;			// the zoom out is started once
	
	// event variables
	float fadeTimer;
	/// <summary>
	/// Stage flags, read in this order: startedConversation1, finishedConversation1,
	/// startConversation2, startedCon2, finishedCon2, backAtScope, bardsLastWord, levelEnding. Each
	/// is only ever set to true inside FixedUpdate, except finishedCon2, which only
	/// IsConversationOver writes.
	/// </summary>
	bool startedConversation1;
	bool finishedConversation1;
	bool startConversation2;
	bool startedCon2;
	bool finishedCon2;
	bool backAtScope;
	bool bardsLastWord;
	/// <summary>
	/// Once true, FixedUpdate stops at its last stage and OnGUI switches into the fade-and-load
	/// ending.
	/// </summary>
	bool levelEnding = false;
	
	
	#endregion
	#region Misc Variables
	GameObject mySidebarText;						// the text to be displayed in this event
	bool drawSidebarText = false;					// control the drawing of the text
	#endregion
	#endregion
	
	#region Awake and Update
	/// <summary>
	/// Caches scene objects by name with GameObject.Find, which only returns active objects. If
	/// "Healer", "fighter", "Thief", "Bard" or "Evadne" is missing or inactive, the GetComponent
	/// calls below throw NullReferenceException.
	/// </summary>
	void Awake()
	{
		myCam = GameObject.Find("Main Camera");
		markerMemEnvirons = GameObject.Find("MarkerMemEnvirons");
		Fighter = GameObject.Find("fighter");
		Healer = GameObject.Find("Healer");
		Thief = GameObject.Find("Thief");
		Bard = GameObject.Find("Bard");
		Evadne = GameObject.Find("Evadne");
		
		// Player holds whatever is tagged "Player" at Awake. Init looks it up again, so it uses
		// the object that carries the tag at that moment.
		Player = GameObject.FindWithTag("Player");
		
			animH = Healer.GetComponent<Animator>();
			animF = Fighter.GetComponent<Animator>();
			animT = Thief.GetComponent<Animator>();
			animB = Bard.GetComponent<Animator>();
			animEvadne = Evadne.GetComponent<Animator>();
		
		mySidebarText = GameObject.Find("SidebarText");
	
	}

	/// <summary>
	/// Runs the event as a flag-driven state machine on the physics clock. The first three stages
	/// are an if/else-if chain, so at most one of them runs per step. The later stages are separate
	/// ifs, so one step can go through several of them, for example setting startConversation2 and
	/// starting the Evadne dialogue in the same call.
	/// </summary>
	void FixedUpdate()
	{
		// event rules
		if(useThisScript)
		{
			// The fighter branch is chosen by looking the object up by name on every step; the
			// other branches test the cached fields. The branches are tried in the order fighter,
			// Healer, Thief, Bard, and if none is tagged "Player", the step does nothing.
			if(GameObject.Find("fighter").tag == "Player")
			{
				// initialize
				if(!startedConversation1 && !finishedConversation1)
				{
					animH.SetFloat("Speed", 0.0f);
					animT.SetFloat("Speed", 0.0f);
					animB.SetFloat("Speed", 0.0f);
					animF.SetFloat("Speed", 0.0f);
					
					Debug.Log(startedConversation1);
					FighterEmoticon.GetComponent<EmoticonController>().TurnOnOff(false, string.Empty, 1, string.Empty);
					ThiefEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);
					BardEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);
					HealerEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);
						EvadneEmoticon.GetComponent<EmoticonController>().TurnOnOff(false, string.Empty, 1, string.Empty);
						Player.GetComponent<BotControlScript>().enabled = true;
						
					startedConversation1 = true;
					Debug.Log("Why here again?" + startedConversation1);
				}
				// begin conversation 1
				else if(!finishedConversation1 && !ThiefEmoticon.activeSelf && !BardEmoticon.activeSelf && !HealerEmoticon.activeSelf 
				&& GameObject.FindWithTag("Player").GetComponent<BotControlScript>().enabled)
				{
					if(ThiefEmoticon.activeSelf)
					{
						Thief.GetComponent<NPCClientSide>().MarkDialogs(4, false);
					}else
					{
						Thief.GetComponent<NPCClientSide>().MarkDialogs(4, true);
					}
					
					if(BardEmoticon.activeSelf)
					{
						Bard.GetComponent<NPCClientSide>().MarkDialogs(4, false);
					}else
					{
						Bard.GetComponent<NPCClientSide>().MarkDialogs(4, true);
					}
					
					if(HealerEmoticon.activeSelf)
					{
						Healer.GetComponent<NPCClientSide>().MarkDialogs(5, false);
					}else
					{
						Healer.GetComponent<NPCClientSide>().MarkDialogs(5, true);
					}
					
					finishedConversation1 = true;
				}
				// after conversation 1
				else if(finishedConversation1 && !finishedCon2)
				{
					// For the first 4.5 seconds of summed fixed time, Evadne's animator speed
					// stays at 0.3; after that she stops and the party turns to her.
					if(timePassedSince < 4.5f)
					{
						timePassedSince += Time.deltaTime;
						animEvadne.SetFloat("Speed", 0.3f);
					}else
					{
						animEvadne.SetFloat("Speed", 0.0f);
						var smooth = 5.0f;
						var rotation = Quaternion.LookRotation(Evadne.transform.position - Fighter.transform.position);
						
						// Slerp with t = smooth × Time.deltaTime, which inside FixedUpdate is the
						// fixed timestep. At 0.02 s, t = 5 × 0.02 = 0.1, so each step covers 10%
						// of the remaining angle and the turn eases out over several steps.
						Fighter.transform.rotation = Quaternion.Slerp(Fighter.transform.rotation, rotation, smooth * Time.deltaTime);
						
						rotation = Quaternion.LookRotation(Evadne.transform.position - Thief.transform.position);
						Thief.transform.rotation = Quaternion.Slerp(Thief.transform.rotation, rotation, smooth * Time.deltaTime);
						
						rotation = Quaternion.LookRotation(Evadne.transform.position - Bard.transform.position);
						Bard.transform.rotation = Quaternion.Slerp(Bard.transform.rotation, rotation, smooth * Time.deltaTime);
						
						rotation = Quaternion.LookRotation(Evadne.transform.position - Healer.transform.position);
						Healer.transform.rotation = Quaternion.Slerp(Healer.transform.rotation, rotation, smooth * Time.deltaTime);
						
						// Set on every step once the walk ends; startedCon2 keeps the dialogue
						// start below from repeating.
						startConversation2 = true;
					}
				}
				// Starts the Evadne dialogue once. It calls KeepStill.ChangeMotion(true) on the
				// player character, tells its DrawDialogue to use "dEvadne", and calls
				// changeNPCCollision on the object tagged "dEvadne" rather than the cached Evadne
				// field.
				if(startConversation2 && !startedCon2)
				{
					Fighter.GetComponent<KeepStill>().ChangeMotion(true);
					Fighter.GetComponent<DrawDialogue>().WhichCharacter("dEvadne");
					Debug.Log("Sender: SceneDirector4Script");
					GameObject.FindWithTag("dEvadne").GetComponent<NPCClientSide>().changeNPCCollision("Evadne", "Player", true, "dEvadne", "SD4Script");
					startedCon2 = true;
				}
				// Runs once, after IsConversationOver(true). It moves the player to
				// MarkerEventPosition3 and moves the three companions to positions read from the
				// SceneDirector3Script on this same object, which must be present or GetComponent
				// returns null here. It turns each companion to face the player and shows their
				// emoticons again.
				if(finishedCon2 && !backAtScope)
				{
					Fighter.transform.rotation = GameObject.Find("MarkerEventPosition3").transform.rotation;
					Fighter.transform.position = GameObject.Find("MarkerEventPosition3").transform.position;
						
						Player.GetComponent<BotControlScript>().enabled = true;
					Healer.transform.position = gameObject.GetComponent<SceneDirector3Script>().tempPosition2;
					Healer.transform.rotation = Quaternion.LookRotation(Fighter.transform.position - Healer.transform.position);
					
					Thief.transform.position = gameObject.GetComponent<SceneDirector3Script>().tempPosition3;
					Thief.transform.rotation = Quaternion.LookRotation(Fighter.transform.position - Thief.transform.position);
					
					Bard.transform.position = gameObject.GetComponent<SceneDirector3Script>().tempPosition4;
					Bard.transform.rotation = Quaternion.LookRotation(Fighter.transform.position - Bard.transform.position);
					
					ThiefEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);
					BardEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);
					HealerEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);
					
					backAtScope = true;
				}
				// Second emoticon round. It has the same shape as conversation 1 but calls
				// MarkDialogs one step higher: 5 for the first two companions and 6 for the third.
				// It ends by showing only the Bard's emoticon again for a last word.
				if(backAtScope && !ThiefEmoticon.activeSelf && !BardEmoticon.activeSelf && !HealerEmoticon.activeSelf
				&& !bardsLastWord && GameObject.FindWithTag("Player").GetComponent<BotControlScript>().enabled)
				{
					if(ThiefEmoticon.activeSelf)
					{
						Thief.GetComponent<NPCClientSide>().MarkDialogs(5, false);
					}else
					{
						Thief.GetComponent<NPCClientSide>().MarkDialogs(5, true);
					}
					
					if(BardEmoticon.activeSelf)
					{
						Bard.GetComponent<NPCClientSide>().MarkDialogs(5, false);
					}else
					{
						Bard.GetComponent<NPCClientSide>().MarkDialogs(5, true);
					}
					
					if(HealerEmoticon.activeSelf)
					{
						Healer.GetComponent<NPCClientSide>().MarkDialogs(6, false);
					}else
					{
						Healer.GetComponent<NPCClientSide>().MarkDialogs(6, true);
					}
					
					BardEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);
					bardsLastWord = true;
				}
				// Closing stage, run once thanks to levelEnding. It marks the Bard's dialog 6,
				// sets event2Complete on the Persistence component of "VarHolder", and calls
				// ChangeInfoAvailable(false) on "MenuInfo". Setting levelEnding hands control to
				// OnGUI's ending.
				if(bardsLastWord && !BardEmoticon.activeSelf && !levelEnding && GameObject.FindWithTag("Player").GetComponent<BotControlScript>().enabled)
				{
					Bard.GetComponent<NPCClientSide>().MarkDialogs(6, true);
					
					GameObject.Find("VarHolder").GetComponent<Persistence>().event2Complete = true;
					levelEnding = true;
					
					GameObject.Find("MenuInfo").GetComponent<MenuInfo>().ChangeInfoAvailable(false);
				}
			}else if(Healer.tag == "Player")
			{
				// initialize
				if(!startedConversation1 && !finishedConversation1)
				{
					animH.SetFloat("Speed", 0.0f);
					animT.SetFloat("Speed", 0.0f);
					animB.SetFloat("Speed", 0.0f);
					animF.SetFloat("Speed", 0.0f);
					
					Debug.Log(startedConversation1);
					FighterEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);
					ThiefEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);
					BardEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);
					HealerEmoticon.GetComponent<EmoticonController>().TurnOnOff(false, string.Empty, 1, string.Empty);
						EvadneEmoticon.GetComponent<EmoticonController>().TurnOnOff(false, string.Empty, 1, string.Empty);
						Player.GetComponent<BotControlScript>().enabled = true;
						
					startedConversation1 = true;
					Debug.Log("Why here again?" + startedConversation1);
				}
				// begin conversation 1
				else if(!finishedConversation1 && !ThiefEmoticon.activeSelf && !BardEmoticon.activeSelf && !FighterEmoticon.activeSelf
				&& GameObject.FindWithTag("Player").GetComponent<BotControlScript>().enabled)
				{
					if(ThiefEmoticon.activeSelf)
					{
						Thief.GetComponent<NPCClientSide>().MarkDialogs(4, false);
					}else
					{
						Thief.GetComponent<NPCClientSide>().MarkDialogs(4, true);
					}
					
					if(BardEmoticon.activeSelf)
					{
						Bard.GetComponent<NPCClientSide>().MarkDialogs(4, false);
					}else
					{
						Bard.GetComponent<NPCClientSide>().MarkDialogs(4, true);
					}
					
					if(FighterEmoticon.activeSelf)
					{
						Fighter.GetComponent<NPCClientSide>().MarkDialogs(5, false);
					}else
					{
						Fighter.GetComponent<NPCClientSide>().MarkDialogs(5, true);
					}
					
					finishedConversation1 = true;
				}
				// after conversation 1
				else if(finishedConversation1 && !finishedCon2)
				{
					if(timePassedSince < 4.5f)
					{
						timePassedSince += Time.deltaTime;
						animEvadne.SetFloat("Speed", 0.3f);
					}else
					{
						animEvadne.SetFloat("Speed", 0.0f);
						var smooth = 5.0f;
						var rotation = Quaternion.LookRotation(Evadne.transform.position - Fighter.transform.position);
						
						Fighter.transform.rotation = Quaternion.Slerp(Fighter.transform.rotation, rotation, smooth * Time.deltaTime);
						
						rotation = Quaternion.LookRotation(Evadne.transform.position - Thief.transform.position);
						Thief.transform.rotation = Quaternion.Slerp(Thief.transform.rotation, rotation, smooth * Time.deltaTime);
						
						rotation = Quaternion.LookRotation(Evadne.transform.position - Bard.transform.position);
						Bard.transform.rotation = Quaternion.Slerp(Bard.transform.rotation, rotation, smooth * Time.deltaTime);
						
						rotation = Quaternion.LookRotation(Evadne.transform.position - Healer.transform.position);
						Healer.transform.rotation = Quaternion.Slerp(Healer.transform.rotation, rotation, smooth * Time.deltaTime);
						
						startConversation2 = true;
					}
				}
				if(startConversation2 && !startedCon2)
				{
					Healer.GetComponent<KeepStill>().ChangeMotion(true);
					Healer.GetComponent<DrawDialogue>().WhichCharacter("dEvadne");
					Debug.Log("Sender: SceneDirector4Script");
					GameObject.FindWithTag("dEvadne").GetComponent<NPCClientSide>().changeNPCCollision("Evadne", "Player", true, "dEvadne", "SD4Script");
					startedCon2 = true;
				}
				if(finishedCon2 && !backAtScope)
				{
					Healer.transform.rotation = GameObject.Find("MarkerEventPosition3").transform.rotation;
					Healer.transform.position = GameObject.Find("MarkerEventPosition3").transform.position;
						
						Player.GetComponent<BotControlScript>().enabled = true;
					Fighter.transform.position = gameObject.GetComponent<SceneDirector3Script>().tempPosition2;
					Fighter.transform.rotation = Quaternion.LookRotation(Healer.transform.position - Fighter.transform.position);
					
					Thief.transform.position = gameObject.GetComponent<SceneDirector3Script>().tempPosition3;
					Thief.transform.rotation = Quaternion.LookRotation(Healer.transform.position - Thief.transform.position);
					
					Bard.transform.position = gameObject.GetComponent<SceneDirector3Script>().tempPosition4;
					Bard.transform.rotation = Quaternion.LookRotation(Healer.transform.position - Bard.transform.position);
					
					ThiefEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);
					BardEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);
					FighterEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);
					
					backAtScope = true;
				}
				if(backAtScope && !ThiefEmoticon.activeSelf && !BardEmoticon.activeSelf && !FighterEmoticon.activeSelf
				&& !bardsLastWord && GameObject.FindWithTag("Player").GetComponent<BotControlScript>().enabled)
				{
					if(ThiefEmoticon.activeSelf)
					{
						Thief.GetComponent<NPCClientSide>().MarkDialogs(5, false);
					}else
					{
						Thief.GetComponent<NPCClientSide>().MarkDialogs(5, true);
					}
					
					if(BardEmoticon.activeSelf)
					{
						Bard.GetComponent<NPCClientSide>().MarkDialogs(5, false);
					}else
					{
						Bard.GetComponent<NPCClientSide>().MarkDialogs(5, true);
					}
					
					if(FighterEmoticon.activeSelf)
					{
						Fighter.GetComponent<NPCClientSide>().MarkDialogs(6, false);
					}else
					{
						Fighter.GetComponent<NPCClientSide>().MarkDialogs(6, true);
					}
					
					BardEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);
					bardsLastWord = true;
				}
				if(bardsLastWord && !BardEmoticon.activeSelf && !levelEnding && GameObject.FindWithTag("Player").GetComponent<BotControlScript>().enabled)
				{
					Bard.GetComponent<NPCClientSide>().MarkDialogs(6, true);
					
					GameObject.Find("VarHolder").GetComponent<Persistence>().event2Complete = true;
					levelEnding = true;
					
					GameObject.Find("MenuInfo").GetComponent<MenuInfo>().ChangeInfoAvailable(false);
				}
			}else if(Thief.tag == "Player")
			{
				// initialize
				if(!startedConversation1 && !finishedConversation1)
				{
					animH.SetFloat("Speed", 0.0f);
					animT.SetFloat("Speed", 0.0f);
					animB.SetFloat("Speed", 0.0f);
					animF.SetFloat("Speed", 0.0f);
					
					Debug.Log(startedConversation1);
					FighterEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);
					ThiefEmoticon.GetComponent<EmoticonController>().TurnOnOff(false, string.Empty, 1, string.Empty);
					BardEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);
					HealerEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);
						EvadneEmoticon.GetComponent<EmoticonController>().TurnOnOff(false, string.Empty, 1, string.Empty);
						Player.GetComponent<BotControlScript>().enabled = true;
						
					startedConversation1 = true;
					Debug.Log("Why here again?" + startedConversation1);
				}
				// begin conversation 1
				else if(!finishedConversation1 && !FighterEmoticon.activeSelf && !BardEmoticon.activeSelf && !HealerEmoticon.activeSelf
				&& GameObject.FindWithTag("Player").GetComponent<BotControlScript>().enabled)
				{
					if(FighterEmoticon.activeSelf)
					{
						Fighter.GetComponent<NPCClientSide>().MarkDialogs(4, false);
					}else
					{
						Fighter.GetComponent<NPCClientSide>().MarkDialogs(4, true);
					}
					
					if(BardEmoticon.activeSelf)
					{
						Bard.GetComponent<NPCClientSide>().MarkDialogs(4, false);
					}else
					{
						Bard.GetComponent<NPCClientSide>().MarkDialogs(4, true);
					}
					
					if(HealerEmoticon.activeSelf)
					{
						Healer.GetComponent<NPCClientSide>().MarkDialogs(5, false);
					}else
					{
						Healer.GetComponent<NPCClientSide>().MarkDialogs(5, true);
					}
					
					finishedConversation1 = true;
				}
				// after conversation 1
				else if(finishedConversation1 && !finishedCon2)
				{
					if(timePassedSince < 4.5f)
					{
						timePassedSince += Time.deltaTime;
						animEvadne.SetFloat("Speed", 0.3f);
					}else
					{
						animEvadne.SetFloat("Speed", 0.0f);
						var smooth = 5.0f;
						var rotation = Quaternion.LookRotation(Evadne.transform.position - Fighter.transform.position);
						
						Fighter.transform.rotation = Quaternion.Slerp(Fighter.transform.rotation, rotation, smooth * Time.deltaTime);
						
						rotation = Quaternion.LookRotation(Evadne.transform.position - Thief.transform.position);
						Thief.transform.rotation = Quaternion.Slerp(Thief.transform.rotation, rotation, smooth * Time.deltaTime);
						
						rotation = Quaternion.LookRotation(Evadne.transform.position - Bard.transform.position);
						Bard.transform.rotation = Quaternion.Slerp(Bard.transform.rotation, rotation, smooth * Time.deltaTime);
						
						rotation = Quaternion.LookRotation(Evadne.transform.position - Healer.transform.position);
						Healer.transform.rotation = Quaternion.Slerp(Healer.transform.rotation, rotation, smooth * Time.deltaTime);
						
						startConversation2 = true;
					}
				}
				if(startConversation2 && !startedCon2)
				{
					Thief.GetComponent<KeepStill>().ChangeMotion(true);
					Thief.GetComponent<DrawDialogue>().WhichCharacter("dEvadne");
					Debug.Log("Sender: SceneDirector4Script");
					GameObject.FindWithTag("dEvadne").GetComponent<NPCClientSide>().changeNPCCollision("Evadne", "Player", true, "dEvadne", "SD4Script");
					startedCon2 = true;
				}
				if(finishedCon2 && !backAtScope)
				{
					Thief.transform.rotation = GameObject.Find("MarkerEventPosition3").transform.rotation;
					Thief.transform.position = GameObject.Find("MarkerEventPosition3").transform.position;
						
						Player.GetComponent<BotControlScript>().enabled = true;
					Fighter.transform.position = gameObject.GetComponent<SceneDirector3Script>().tempPosition2;
					Fighter.transform.rotation = Quaternion.LookRotation(Thief.transform.position - Fighter.transform.position);
					
					Healer.transform.position = gameObject.GetComponent<SceneDirector3Script>().tempPosition3;
					Healer.transform.rotation = Quaternion.LookRotation(Thief.transform.position - Healer.transform.position);
					
					Bard.transform.position = gameObject.GetComponent<SceneDirector3Script>().tempPosition4;
					Bard.transform.rotation = Quaternion.LookRotation(Thief.transform.position - Bard.transform.position);
					
					HealerEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);
					BardEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);
					FighterEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);
					
					backAtScope = true;
				}
				if(backAtScope && !FighterEmoticon.activeSelf && !BardEmoticon.activeSelf && !HealerEmoticon.activeSelf
				&& !bardsLastWord && GameObject.FindWithTag("Player").GetComponent<BotControlScript>().enabled)
				{
					if(FighterEmoticon.activeSelf)
					{
						Fighter.GetComponent<NPCClientSide>().MarkDialogs(5, false);
					}else
					{
						Fighter.GetComponent<NPCClientSide>().MarkDialogs(5, true);
					}
					
					if(BardEmoticon.activeSelf)
					{
						Bard.GetComponent<NPCClientSide>().MarkDialogs(5, false);
					}else
					{
						Bard.GetComponent<NPCClientSide>().MarkDialogs(5, true);
					}
					
					if(HealerEmoticon.activeSelf)
					{
						Healer.GetComponent<NPCClientSide>().MarkDialogs(6, false);
					}else
					{
						Healer.GetComponent<NPCClientSide>().MarkDialogs(6, true);
					}
					
					BardEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);
					bardsLastWord = true;
				}
				if(bardsLastWord && !BardEmoticon.activeSelf && !levelEnding && GameObject.FindWithTag("Player").GetComponent<BotControlScript>().enabled)
				{
					Bard.GetComponent<NPCClientSide>().MarkDialogs(6, true);
					
					GameObject.Find("VarHolder").GetComponent<Persistence>().event2Complete = true;
					levelEnding = true;
					
					GameObject.Find("MenuInfo").GetComponent<MenuInfo>().ChangeInfoAvailable(false);
				}
			}else if(Bard.tag == "Player")
			{
				// initialize
				if(!startedConversation1 && !finishedConversation1)
				{
					animH.SetFloat("Speed", 0.0f);
					animT.SetFloat("Speed", 0.0f);
					animB.SetFloat("Speed", 0.0f);
					animF.SetFloat("Speed", 0.0f);
					
					Debug.Log(startedConversation1);
					FighterEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);
					ThiefEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);
					BardEmoticon.GetComponent<EmoticonController>().TurnOnOff(false, string.Empty, 1, string.Empty);
					HealerEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);
						EvadneEmoticon.GetComponent<EmoticonController>().TurnOnOff(false, string.Empty, 1, string.Empty);
						Player.GetComponent<BotControlScript>().enabled = true;
						
					startedConversation1 = true;
					Debug.Log("Why here again?" + startedConversation1);
				}
				// begin conversation 1
				else if(!finishedConversation1 && !ThiefEmoticon.activeSelf && !FighterEmoticon.activeSelf && !HealerEmoticon.activeSelf
				&& GameObject.FindWithTag("Player").GetComponent<BotControlScript>().enabled)
				{
					if(ThiefEmoticon.activeSelf)
					{
						Thief.GetComponent<NPCClientSide>().MarkDialogs(4, false);
					}else
					{
						Thief.GetComponent<NPCClientSide>().MarkDialogs(4, true);
					}
					
					if(FighterEmoticon.activeSelf)
					{
						Fighter.GetComponent<NPCClientSide>().MarkDialogs(4, false);
					}else
					{
						Fighter.GetComponent<NPCClientSide>().MarkDialogs(4, true);
					}
					
					if(HealerEmoticon.activeSelf)
					{
						Healer.GetComponent<NPCClientSide>().MarkDialogs(5, false);
					}else
					{
						Healer.GetComponent<NPCClientSide>().MarkDialogs(5, true);
					}
					
					finishedConversation1 = true;
				}
				// after conversation 1
				else if(finishedConversation1 && !finishedCon2)
				{
					if(timePassedSince < 4.5f)
					{
						timePassedSince += Time.deltaTime;
						animEvadne.SetFloat("Speed", 0.3f);
					}else
					{
						animEvadne.SetFloat("Speed", 0.0f);
						var smooth = 5.0f;
						var rotation = Quaternion.LookRotation(Evadne.transform.position - Fighter.transform.position);
						
						Fighter.transform.rotation = Quaternion.Slerp(Fighter.transform.rotation, rotation, smooth * Time.deltaTime);
						
						rotation = Quaternion.LookRotation(Evadne.transform.position - Thief.transform.position);
						Thief.transform.rotation = Quaternion.Slerp(Thief.transform.rotation, rotation, smooth * Time.deltaTime);
						
						rotation = Quaternion.LookRotation(Evadne.transform.position - Bard.transform.position);
						Bard.transform.rotation = Quaternion.Slerp(Bard.transform.rotation, rotation, smooth * Time.deltaTime);
						
						rotation = Quaternion.LookRotation(Evadne.transform.position - Healer.transform.position);
						Healer.transform.rotation = Quaternion.Slerp(Healer.transform.rotation, rotation, smooth * Time.deltaTime);
						
						startConversation2 = true;
					}
				}
				if(startConversation2 && !startedCon2)
				{
					Bard.GetComponent<KeepStill>().ChangeMotion(true);
					Bard.GetComponent<DrawDialogue>().WhichCharacter("dEvadne");
					Debug.Log("Sender: SceneDirector4Script");
					GameObject.FindWithTag("dEvadne").GetComponent<NPCClientSide>().changeNPCCollision("Evadne", "Player", true, "dEvadne", "SD4Script");
					startedCon2 = true;
				}
				if(finishedCon2 && !backAtScope)
				{
					Bard.transform.rotation = GameObject.Find("MarkerEventPosition3").transform.rotation;
					Bard.transform.position = GameObject.Find("MarkerEventPosition3").transform.position;
						
						Player.GetComponent<BotControlScript>().enabled = true;
					Fighter.transform.position = gameObject.GetComponent<SceneDirector3Script>().tempPosition2;
					Fighter.transform.rotation = Quaternion.LookRotation(Bard.transform.position - Fighter.transform.position);
					
					Thief.transform.position = gameObject.GetComponent<SceneDirector3Script>().tempPosition3;
					Thief.transform.rotation = Quaternion.LookRotation(Bard.transform.position - Thief.transform.position);
					
					Healer.transform.position = gameObject.GetComponent<SceneDirector3Script>().tempPosition4;
					Healer.transform.rotation = Quaternion.LookRotation(Bard.transform.position - Healer.transform.position);
					
					ThiefEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);
					HealerEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);
					FighterEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);
					
					backAtScope = true;
				}
				if(backAtScope && !ThiefEmoticon.activeSelf && !FighterEmoticon.activeSelf && !HealerEmoticon.activeSelf
				&& !bardsLastWord && GameObject.FindWithTag("Player").GetComponent<BotControlScript>().enabled)
				{
					if(ThiefEmoticon.activeSelf)
					{
						Thief.GetComponent<NPCClientSide>().MarkDialogs(5, false);
					}else
					{
						Thief.GetComponent<NPCClientSide>().MarkDialogs(5, true);
					}
					
					if(FighterEmoticon.activeSelf)
					{
						Fighter.GetComponent<NPCClientSide>().MarkDialogs(5, false);
					}else
					{
						Fighter.GetComponent<NPCClientSide>().MarkDialogs(5, true);
					}
					
					if(HealerEmoticon.activeSelf)
					{
						Healer.GetComponent<NPCClientSide>().MarkDialogs(6, false);
					}else
					{
						Healer.GetComponent<NPCClientSide>().MarkDialogs(6, true);
					}
					
					FighterEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);
					bardsLastWord = true;
				}
				if(bardsLastWord && !FighterEmoticon.activeSelf && !levelEnding && GameObject.FindWithTag("Player").GetComponent<BotControlScript>().enabled)
				{
					Fighter.GetComponent<NPCClientSide>().MarkDialogs(6, true);
					
					GameObject.Find("VarHolder").GetComponent<Persistence>().event2Complete = true;
					levelEnding = true;
					
					GameObject.Find("MenuInfo").GetComponent<MenuInfo>().ChangeInfoAvailable(false);
				}
			}
		}
	}
	#endregion

	/// <summary>
	/// Draws nothing before the ending; it only asks ChangeText on "SidebarText" to draw once. This
	/// also happens before Init, whenever the component is enabled. After levelEnding, it turns the
	/// sidebar off, fades in overviewBG, starts a camera move and finally loads "OverviewMode".
	/// </summary>
	void OnGUI()
	{

		if (!levelEnding && !drawSidebarText)
		{
			mySidebarText.GetComponent<ChangeText>().ChangeDrawText(true);
			drawSidebarText = true;
		}
		if (levelEnding)
		{
			if (drawSidebarText)
			{
				mySidebarText.GetComponent<ChangeText>().ChangeDrawText(false);
				drawSidebarText = false;
			}

			// Looked up on every GUI call during the ending, and used both for disabling
			// ThirdPersonCamera and as the MoveCam target.
			GameObject cam = GameObject.Find("Main Camera");
			if (camOn)
			{
				cam.GetComponent<ThirdPersonCamera>().enabled = false;
				camOn = false;
			}
			// At 1/9 of a second of frame time per repaint, fadeTimer goes from 0 to 1 in about 9
			// seconds regardless of frame rate. It stops growing after the first value above 1.
			if (fadeTimer <= 1)
			{
			if (Event.current.type == EventType.Repaint) fadeTimer += Time.deltaTime / 9;	// once a frame: OnGUI runs for each GUI event
			}
			tempTextColor = GUI.color;
			// Once fadeTimer passes 1, the alpha keeps its last value of at most 1.
			if (fadeTimer <= 1)
			{
				tempTextColor.a = fadeTimer;
			}
			GUI.color = tempTextColor;
			// Scales the texture so its drawn width equals Screen.width + 250. For example, a
			// 1030-pixel screen and a 1280-pixel texture give a ratio of 1. The texture is drawn
			// at (-100, -480) and reaches x = 1180, so it overflows both sides.
			float ratio = ((float)Screen.width + 250) / (float)overviewBG.width;
			GUI.DrawTexture(new Rect(-100 * ratio, -480 * ratio, overviewBG.width * ratio, overviewBG.height * ratio), overviewBG);
			// The move starts on the first ending call, because fadeTimer begins at 0.
			// camZoomStarted keeps the coroutine from starting again on later GUI events.
			if (fadeTimer <= (0.9f))
			{
				if (!camZoomStarted)
				{
					camZoomStarted = true;
					// Moves the camera 5 units up and 5 units forward in world axes over 5
					// seconds. It also rotates the camera to look at the player from the end
					// point, which is computed again from the start position.
					StartCoroutine(MoveCam(cam.transform, cam.transform.position, cam.transform.position + (5 * Vector3.up) + (5 * Vector3.forward), cam.transform.rotation, Quaternion.LookRotation(GameObject.FindWithTag("Player").transform.position - (cam.transform.position + (5 * Vector3.up) + (5 * Vector3.forward))), 5));
				}
			}
			else
			{
				if (cam && fadeTimer == 1)
				{
				}
				else if(fadeTimer >= 1 && !Application.isLoadingLevel)
				{
					ThiefEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);
					BardEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);
					HealerEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);
					FighterEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);
					
					RenderersOnOff(Healer, true);
					
					Application.LoadLevel("OverviewMode");
				}
			}	
		}
	}
	
	/// <summary>
	/// Must run before the event does anything, because it sets useThisScript. The player stands on
	/// MarkerMemEnvirons. Healer's slot is 2 back and 2 right, Thief's is 4 back, and Bard's is 2
	/// back and 2 left. If one of those is the player, Fighter takes its slot; for example, with
	/// Thief as the player, Fighter goes 4 units back.
	/// </summary>
	public void Init()
	{
		Player = GameObject.FindWithTag("Player");
			Player.transform.position = markerMemEnvirons.transform.position;
			Player.transform.rotation = markerMemEnvirons.transform.rotation;
		
			if(Healer.tag != "Player")
			{
		Healer.transform.position = markerMemEnvirons.transform.position + (2 * Vector3.back) + (2 * Vector3.right);
		Healer.transform.rotation = markerMemEnvirons.transform.rotation;
			}else
			{
				Fighter.transform.position = markerMemEnvirons.transform.position + (2 * Vector3.back) + (2 * Vector3.right);
				Fighter.transform.rotation = markerMemEnvirons.transform.rotation;
			}
			
			if(Thief.tag != "Player")
			{
		Thief.transform.position = markerMemEnvirons.transform.position + (4 * Vector3.back);
		Thief.transform.rotation = markerMemEnvirons.transform.rotation;
			}else
			{
				Fighter.transform.position = markerMemEnvirons.transform.position + (4 * Vector3.back);
				Fighter.transform.rotation = markerMemEnvirons.transform.rotation;
			}
			
			if(Bard.tag != "Player")
			{
		Bard.transform.position = markerMemEnvirons.transform.position + (2 * Vector3.back) + (2 * Vector3.left);
		Bard.transform.rotation = markerMemEnvirons.transform.rotation;
			}else
			{
				Fighter.transform.position = markerMemEnvirons.transform.position + (2 * Vector3.back) + (2 * Vector3.left);
				Fighter.transform.rotation = markerMemEnvirons.transform.rotation;
			}

		// Puts the camera 1 unit above and 1 unit behind the player in world axes and copies the
		// player's rotation, then hands the camera over to ThirdPersonCamera.
		myCam.transform.position = Player.transform.position + Vector3.up + Vector3.back;
		myCam.transform.rotation = Player.transform.rotation;
		myCam.GetComponent<ThirdPersonCamera>().enabled = true;
			
		Player.GetComponent<KeepStill>().ChangeMotion(false);
		
			useThisScript = true;
	}
	/// <summary>
	/// Sets enabled on every Renderer returned by GetComponentsInChildren, which includes the
	/// object itself but leaves out inactive children, so whatever is found is shown or hidden
	/// together.
	/// </summary>
	public void RenderersOnOff(GameObject partyObject, bool turnOn)
	{
		Renderer[] renderers = partyObject.GetComponentsInChildren<Renderer>();
		
		foreach(Renderer r in renderers)
		{
			r.enabled = turnOn;	
		}
	}
	
	/// <summary>
	/// The only writer of finishedCon2. Passing true after the Evadne dialogue has started lets
	/// FixedUpdate regroup the party; until that happens, the event stays in the turn-toward-Evadne
	/// stage.
	/// </summary>
	public void IsConversationOver(bool isConverseOver)
	{
		Debug.Log("Got to IsConversationOver");
		finishedCon2 = isConverseOver;
	}
	
	
	/// <summary>
	/// Interpolates the transform from start to end over time seconds, advancing once per frame.
	/// With time 5 at 60 fps, i grows by about 0.0033 a frame and the loop ends after about 300
	/// frames. Lerp and Slerp clamp i to 1, so the last overshooting step lands exactly on the end
	/// pose.
	/// </summary>
	IEnumerator MoveCam(Transform thisTransform, Vector3 startPos, Vector3 endPos, Quaternion startRot, Quaternion endRot, float time)
	{
        float i = 0.0f;
        float rate = 1.0f / time;
        while (i < 1.0f) {
            i += Time.deltaTime * rate;
            thisTransform.position = Vector3.Lerp(startPos, endPos, i);
            thisTransform.rotation = Quaternion.Slerp(startRot, endRot, i);
            yield return 0;
        }
    }
   /// <summary>
   /// Same per-frame interpolation as MoveCam, with an extra moveToOrig flag checked after the
   /// loop.
   /// </summary>
   IEnumerator MoveCam2(Transform thisTransform, Vector3 startPos, Vector3 endPos, Quaternion startRot, Quaternion endRot, float time, bool moveToOrig = false)
	{
        float i = 0.0f;
        float rate = 1.0f / time;
        while (i < 1.0f) {
            i += Time.deltaTime * rate;
            thisTransform.position = Vector3.Lerp(startPos, endPos, i);
            thisTransform.rotation = Quaternion.Slerp(startRot, endRot, i);
            yield return 0;
        }
		
		if (moveToOrig)
		{
			
		}
    }
}
