/*
 * Runs a scripted encounter scene. On load it enables the persistent camera, stands the three
 * non-player party members on the ground beside the player's marker, and hides their emoticons.
 * FixedUpdate then walks the party forward for two seconds, stops them and shows the companions'
 * emoticons, and waits for TouchedArtifact to report the artifact. Three seconds after that touch
 * it sets dialog marks for each companion and sets transitionTriggered, which OnGUI reads to stop
 * the follow camera, glide it to a memory marker and fade in a noise overlay. When the fade ends
 * it reveals the memory environment and calls Init on the SceneDirector4Script on the same object,
 * to which Awake handed the emoticon references.
 */
using UnityEngine;
using System.Collections;

public class SceneDirector3Script : MonoBehaviour 
{

	private GameObject myCam;
	/// <summary>
	/// Seconds counted in FixedUpdate. It first times the opening walk, then is reset to 0 on the
	/// artifact touch to time the three-second banner.
	/// </summary>
	private float timePassedSince = 0;
	public LayerMask MouseMask;
	/// <summary>
	/// Shared result of the ground raycasts in Awake; each cast overwrites it.
	/// </summary>
	private RaycastHit terrainHit;
	
	private GameObject Healer;
	private GameObject Fighter;
	private GameObject Thief;
	private GameObject Bard;
	private GameObject Player;
	
	public GameObject HealerEmoticon;
	public GameObject FighterEmoticon;
	public GameObject ThiefEmoticon;
	public GameObject BardEmoticon;
	public GameObject EvadneEmoticon;
	
	public Texture2D emotiQuestion;
	public Texture2D emotiQuestion2;
	
	private Animator animH, animF, animT, animB;
	
	public GameObject Ordinary1;
	public GameObject Ordinary2;
	private bool doneOrdinary = false;
	private bool startedOrdinary = false;
	
	public Texture2D sidebarBox;
	public GUIStyle sideTextStyle;
	private string sidebarText = string.Empty;
	private int sidebarNumLines = 0;
	public GUISkin battleSkin;
	
	private string doneBattling = string.Empty;
	
	private float speed = 1.0f;
	
	/// <summary>
	/// Fade progress from 0 upward, used directly as the overlay alpha while it is at most 1.
	/// </summary>
	private float fadeTimer = 0;
	
	private bool levelEnding = false;
	
	private bool startedConversation1 = false;
	private bool finishedConversation1 = false;

	/// <summary>
	/// Ground spots beside the player, computed in Awake as offsets of (4,0,-2), (6,0,0) and
	/// (4,0,2) from the player, with y taken from the terrain below.
	/// </summary>
	public Vector3 tempPosition2, tempPosition3, tempPosition4;
	
	/// <summary>
	/// artifactTouch1 is written only through TouchedArtifact and read by FixedUpdate.
	/// </summary>
	private bool artifactTouch1, artifactTouch2;
	/// <summary>
	/// hasTouched1 latches the first touch, so the freeze, banner and timer reset run once.
	/// </summary>
	private bool hasTouched1 = false;
	private bool hasTouched2 = false;
	/// <summary>
	/// Set by FixedUpdate three seconds after the touch; OnGUI starts the camera transition once it
	/// is true.
	/// </summary>
	private bool transitionTriggered = false;
	/// <summary>
	/// Set by MoveCam when the camera reaches the memory marker, which switches OnGUI from moving
	/// to fading.
	/// </summary>
	private bool doneMovingCam = false;
	/// <summary>
	/// Stops all transition work in OnGUI once the fade has finished.
	/// </summary>
	private bool transitionComplete = false;
	
	
	public Texture2D overviewBG, noiseBG;
	private Color tempTextColor = new Color();
	
	private GameObject mySidebarText;
	/// <summary>
	/// Lets OnGUI turn the sidebar text on only once, before the transition.
	/// </summary>
	private bool drawSidebarText = false;
	
	/// <summary>
	/// Stays true until OnGUI disables the third-person camera, so that disable runs once.
	/// </summary>
	private bool camOn = true;
	/// <summary>
	/// False while MoveCam runs; keeps OnGUI from starting a second coroutine on later GUI events.
	/// </summary>
	private bool notMovingCam = true;

	
	/// <summary>
	/// Runs before the first FixedUpdate, so placement and references are ready when the timeline
	/// starts. Every lookup is by exact object name: a missing name makes Find return null and the
	/// calls that follow throw.
	/// </summary>
	private void Awake()
	{
		GameObject.Find("VarHolder").GetComponent<Persistence>().myCamera.SetActive(true);
		
		myCam = GameObject.Find ("Main Camera");
		Fighter = GameObject.Find("fighter");
		Healer = GameObject.Find("Healer");
		Thief = GameObject.Find("Thief");
		Bard = GameObject.Find("Bard");
		
		animH = Healer.GetComponent<Animator>();
	    animF = Fighter.GetComponent<Animator>();
		animT = Thief.GetComponent<Animator>();
	    animB = Bard.GetComponent<Animator>();
		
		// The emoticons are found by name, replacing any references set in the Inspector.
		FighterEmoticon = GameObject.Find ("FighterEmoticon");
		HealerEmoticon = GameObject.Find ("HealerEmoticon");
		ThiefEmoticon = GameObject.Find ("ThiefEmoticon");
		BardEmoticon = GameObject.Find ("BardEmoticon");
		EvadneEmoticon = GameObject.Find("EvadneEmoticon");
		
		// Hands the same emoticon objects to the SceneDirector4Script on this GameObject, so the
		// later scene works on these instances; that component must be present.
		this.gameObject.GetComponent<SceneDirector4Script>().FighterEmoticon = FighterEmoticon;
		this.gameObject.GetComponent<SceneDirector4Script>().HealerEmoticon = HealerEmoticon;
		this.gameObject.GetComponent<SceneDirector4Script>().ThiefEmoticon = ThiefEmoticon;
		this.gameObject.GetComponent<SceneDirector4Script>().BardEmoticon = BardEmoticon;
		this.gameObject.GetComponent<SceneDirector4Script>().EvadneEmoticon = EvadneEmoticon;
		
		RenderersOnOff(Healer, true);
		RenderersOnOff(Fighter, true);
		RenderersOnOff(Thief, true);
		RenderersOnOff(Bard, true);
		
		// All four emoticons start hidden; FixedUpdate shows the three companions' ones after the
		// walk.
		ThiefEmoticon.GetComponent<EmoticonController>().TurnOnOff(false, string.Empty, 1, string.Empty);
		BardEmoticon.GetComponent<EmoticonController>().TurnOnOff(false, string.Empty, 1, string.Empty);
		HealerEmoticon.GetComponent<EmoticonController>().TurnOnOff(false, string.Empty, 1, string.Empty);	
		FighterEmoticon.GetComponent<EmoticonController>().TurnOnOff(false, string.Empty, 1, string.Empty);
		
		// FixedUpdate's later branches tell which character the player is by this object's name.
		Player = GameObject.FindWithTag("Player");
		
		// Both rotation and position come from the marker, and the companions below copy this
		// rotation so the party faces one way.
		Player.transform.rotation = GameObject.Find("MarkerEventPosition2").transform.rotation;
		Player.transform.position = GameObject.Find("MarkerEventPosition2").transform.position;
		
		// Example: a player at (10, 5, 10) gives (14, 5, 8); the ray then starts at (14, 20, 8)
		// and reaches 100 units down, so ground between heights 20 and -80 sets y.
		tempPosition2 = Player.transform.position + 2 * Vector3.back + 4 * Vector3.right;
		
		if (Physics.Raycast (new Vector3(tempPosition2.x, 20, tempPosition2.z), Vector3.down, out terrainHit, 100)) 
		{
        	Debug.Log ("collided with: " + terrainHit.collider.gameObject);
			tempPosition2.y = terrainHit.point.y;
			// This slot goes to the Healer unless the Healer is the player character, in which
			// case the Fighter takes it; the Thief and Bard slots below swap the same way.
			if(Healer.tag != "Player")
			{
				Healer.transform.position = tempPosition2;
				Healer.transform.rotation = Player.transform.rotation;
			}
			else
			{
				Fighter.transform.position = tempPosition2;
				Fighter.transform.rotation = Player.transform.rotation;
			}
		}
		else
			Debug.Log ("hit no collider");
		
		// Second slot, 6 units right of the player, placed by the same downward cast.
		tempPosition3 = Player.transform.position + 6 * Vector3.right;
		
		Physics.Raycast (new Vector3(tempPosition3.x, 20, tempPosition3.z), Vector3.down, out terrainHit, 100);
        Debug.Log ("collided with: " + terrainHit.collider.gameObject);
		tempPosition3.y = terrainHit.point.y;
		if(Thief.tag != "Player")
		{
			Thief.transform.position = tempPosition3;
			Thief.transform.rotation = Player.transform.rotation;
		}
		else
		{
			Fighter.transform.position = tempPosition3;
			Fighter.transform.rotation = Player.transform.rotation;
		}
		
		// Third slot, 4 units right and 2 forward.
		tempPosition4 = Player.transform.position + 2 * Vector3.forward + 4 * Vector3.right;
		
		Physics.Raycast (new Vector3(tempPosition4.x, 20, tempPosition4.z), Vector3.down, out terrainHit, 100);
        Debug.Log ("collided with: " + terrainHit.collider.gameObject);
		tempPosition4.y = terrainHit.point.y;
		if(Bard.tag != "Player")
		{
			Bard.transform.position = tempPosition4;
			Bard.transform.rotation = Player.transform.rotation;
		}
		else
		{
			Fighter.transform.position = tempPosition4;
			Fighter.transform.rotation = Player.transform.rotation;
		}

		// Player-driven movement is switched off for the scene while the follow camera runs.
		Player.GetComponent<BotControlScript>().enabled = false;
		GameObject.Find("Main Camera").GetComponent<ThirdPersonCamera>().enabled = true;
		
		// Cached so OnGUI can turn the sidebar text on.
		mySidebarText = GameObject.Find("SidebarText");
		GameObject.Find("MenuInfo").GetComponent<MenuInfo>().ChangeInfoAvailable(true);
	}
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	/// <summary>
	/// Picks one of four branches by which character is the player: the first checks the tag of the
	/// object named "fighter" on every tick, the rest compare Player.name; if none matches, nothing
	/// happens. Inside FixedUpdate, Time.deltaTime is the fixed timestep, so the timer grows by one
	/// step per physics tick.
	/// </summary>
	void FixedUpdate() 
	{
		if(GameObject.Find("fighter").tag == "Player")
		{
			timePassedSince += Time.deltaTime;
			
			// For the first 2 seconds, and only before any touch, all four animators walk (Fighter
			// at 0.25, the others at 0.3) and the player's Direction is held at 0 so it walks
			// straight.
			if(timePassedSince < 2.0f && !hasTouched1)
			{
				animH.SetFloat("Speed", 0.3f);
			    animT.SetFloat("Speed", 0.3f);
			    animB.SetFloat("Speed", 0.3f);
			 	animF.SetFloat("Speed", 0.25f);
				animF.SetFloat("Direction", 0.0f);
			}
			else if(!startedConversation1 && !finishedConversation1)
			{
				// Runs once, guarded by startedConversation1: stops everyone, shows the three
				// companion emoticons and gives the Fighter back to BotControlScript.
				animH.SetFloat("Speed", 0.0f);
			    animT.SetFloat("Speed", 0.0f);
			    animB.SetFloat("Speed", 0.0f);
			 	animF.SetFloat("Speed", 0.0f);
				ThiefEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);
				BardEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);
				HealerEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);	
				Fighter.GetComponent<BotControlScript>().enabled = true;
				startedConversation1 = true;
			}
			
			// Runs once per scene: freezes the player through KeepStill, shows the ENCOUNTER
			// banner and restarts the timer so the next block counts from the touch. With
			// hasTouched1 set, the walking block is skipped from then on.
			if(artifactTouch1 && !hasTouched1)
			{
				Fighter.GetComponent<KeepStill>().ChangeMotion(true);
				this.gameObject.GetComponent<TextureText>().DrawTexture(1, true, string.Empty, "ENCOUNTER");
				
				timePassedSince = 0;
				hasTouched1 = true;
			}
			
			if(hasTouched1 && !transitionTriggered)
			{
				
				// Example: with a 0.02 s fixed step, the banner stays up for about 150 ticks after
				// the touch before this fires.
				if(timePassedSince > 3)
				{
					this.gameObject.GetComponent<TextureText>().DrawTexture(1, false, string.Empty, "ENCOUNTER");
					transitionTriggered = true;
					
					// Each companion's dialog mark depends on whether its emoticon is still active
					// now: active passes false, inactive passes true. The Healer uses index 4 and
					// the other companions use 3.
					if(ThiefEmoticon.activeSelf)
						Thief.GetComponent<NPCClientSide>().MarkDialogs(3, false);
					else
						Thief.GetComponent<NPCClientSide>().MarkDialogs(3, true);
					
					if(BardEmoticon.activeSelf)
						Bard.GetComponent<NPCClientSide>().MarkDialogs(3, false);
					else
						Bard.GetComponent<NPCClientSide>().MarkDialogs(3, true);	
					
					if(HealerEmoticon.activeSelf)
						Healer.GetComponent<NPCClientSide>().MarkDialogs(4, false);
					else
						Healer.GetComponent<NPCClientSide>().MarkDialogs(4, true);	
					
					// All four emoticons are hidden before OnGUI starts the camera move.
					ThiefEmoticon.GetComponent<EmoticonController>().TurnOnOff(false, string.Empty, 1, string.Empty);
					BardEmoticon.GetComponent<EmoticonController>().TurnOnOff(false, string.Empty, 1, string.Empty);
					HealerEmoticon.GetComponent<EmoticonController>().TurnOnOff(false, string.Empty, 1, string.Empty);	
					FighterEmoticon.GetComponent<EmoticonController>().TurnOnOff(false, string.Empty, 1, string.Empty);
				}
			}
		}
		else if(Player.name == "Healer")
		{
			timePassedSince += Time.deltaTime;
			if(timePassedSince < 2.0f && !hasTouched1)
			{
				animH.SetFloat("Speed", 0.3f);
			    animT.SetFloat("Speed", 0.3f);
			    animB.SetFloat("Speed", 0.3f);
			 	animF.SetFloat("Speed", 0.25f);
				animH.SetFloat("Direction", 0.0f);
			}
			else
			{
				// Unlike the Fighter branch, the speeds are zeroed on every tick after the walk;
				// only the emoticon and control change is guarded.
				animH.SetFloat("Speed", 0.0f);
			    animT.SetFloat("Speed", 0.0f);
			    animB.SetFloat("Speed", 0.0f);
			 	animF.SetFloat("Speed", 0.0f);
				if(!startedConversation1 && !finishedConversation1)
				{
					ThiefEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);
					BardEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);
					FighterEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);	
					Healer.GetComponent<BotControlScript>().enabled = true;
					startedConversation1 = true;
				}
			}
			if(artifactTouch1 && !hasTouched1)
			{
				Healer.GetComponent<KeepStill>().ChangeMotion(true);
				this.gameObject.GetComponent<TextureText>().DrawTexture(1, true, string.Empty, "ENCOUNTER");
				
				timePassedSince = 0;
				hasTouched1 = true;
			}
			
			if(hasTouched1 && !transitionTriggered)
			{
				
				if(timePassedSince > 3)
				{
					this.gameObject.GetComponent<TextureText>().DrawTexture(1, false, string.Empty, "ENCOUNTER");
					transitionTriggered = true;
					
					if(ThiefEmoticon.activeSelf)
						Thief.GetComponent<NPCClientSide>().MarkDialogs(3, false);
					else
						Thief.GetComponent<NPCClientSide>().MarkDialogs(3, true);
					
					if(BardEmoticon.activeSelf)
						Bard.GetComponent<NPCClientSide>().MarkDialogs(3, false);
					else
						Bard.GetComponent<NPCClientSide>().MarkDialogs(3, true);	
					
					// Here the Fighter takes the companion slot that holds index 4.
					if(FighterEmoticon.activeSelf)
						Fighter.GetComponent<NPCClientSide>().MarkDialogs(4, false);
					else
						Fighter.GetComponent<NPCClientSide>().MarkDialogs(4, true);	
					
					ThiefEmoticon.GetComponent<EmoticonController>().TurnOnOff(false, string.Empty, 1, string.Empty);
					BardEmoticon.GetComponent<EmoticonController>().TurnOnOff(false, string.Empty, 1, string.Empty);
					HealerEmoticon.GetComponent<EmoticonController>().TurnOnOff(false, string.Empty, 1, string.Empty);	
					FighterEmoticon.GetComponent<EmoticonController>().TurnOnOff(false, string.Empty, 1, string.Empty);
				}
			}
		}
		else if(Player.name == "Thief")
		{
			// Same sequence with the Thief as player; the Fighter takes the Thief's index-3 mark.
			timePassedSince += Time.deltaTime;
			if(timePassedSince < 2.0f && !hasTouched1)
			{
				animH.SetFloat("Speed", 0.3f);
			    animT.SetFloat("Speed", 0.3f);
			    animB.SetFloat("Speed", 0.3f);
			 	animF.SetFloat("Speed", 0.25f);
				animT.SetFloat("Direction", 0.0f);
			}
			else
			{
				animH.SetFloat("Speed", 0.0f);
			    animT.SetFloat("Speed", 0.0f);
			    animB.SetFloat("Speed", 0.0f);
			 	animF.SetFloat("Speed", 0.0f);
				if(!startedConversation1 && !finishedConversation1)
				{
					HealerEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);
					BardEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);
					FighterEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);	
					Thief.GetComponent<BotControlScript>().enabled = true;
					startedConversation1 = true;
				}
			}
			if(artifactTouch1 && !hasTouched1)
			{
				Thief.GetComponent<KeepStill>().ChangeMotion(true);
				this.gameObject.GetComponent<TextureText>().DrawTexture(1, true, string.Empty, "ENCOUNTER");
				
				timePassedSince = 0;
				hasTouched1 = true;
			}
			
			if(hasTouched1 && !transitionTriggered)
			{
				
				if(timePassedSince > 3)
				{
					this.gameObject.GetComponent<TextureText>().DrawTexture(1, false, string.Empty, "ENCOUNTER");
					transitionTriggered = true;
					
					if(FighterEmoticon.activeSelf)
						Fighter.GetComponent<NPCClientSide>().MarkDialogs(3, false);
					else
						Fighter.GetComponent<NPCClientSide>().MarkDialogs(3, true);
					
					if(BardEmoticon.activeSelf)
						Bard.GetComponent<NPCClientSide>().MarkDialogs(3, false);
					else
						Bard.GetComponent<NPCClientSide>().MarkDialogs(3, true);	
					
					if(HealerEmoticon.activeSelf)
						Healer.GetComponent<NPCClientSide>().MarkDialogs(4, false);
					else
						Healer.GetComponent<NPCClientSide>().MarkDialogs(4, true);	
					
					ThiefEmoticon.GetComponent<EmoticonController>().TurnOnOff(false, string.Empty, 1, string.Empty);
					BardEmoticon.GetComponent<EmoticonController>().TurnOnOff(false, string.Empty, 1, string.Empty);
					HealerEmoticon.GetComponent<EmoticonController>().TurnOnOff(false, string.Empty, 1, string.Empty);	
					FighterEmoticon.GetComponent<EmoticonController>().TurnOnOff(false, string.Empty, 1, string.Empty);
				}
			}
		}				
		else if(Player.name == "Bard")
		{
			// Same sequence with the Bard as player; the Fighter takes the Bard's index-3 mark.
			timePassedSince += Time.deltaTime;
			if(timePassedSince < 2.0f && !hasTouched1)
			{
				animH.SetFloat("Speed", 0.3f);
			    animT.SetFloat("Speed", 0.3f);
			    animB.SetFloat("Speed", 0.3f);
			 	animF.SetFloat("Speed", 0.25f);
				animB.SetFloat("Direction", 0.0f);
			}
			else
			{
				animH.SetFloat("Speed", 0.0f);
			    animT.SetFloat("Speed", 0.0f);
			    animB.SetFloat("Speed", 0.0f);
			 	animF.SetFloat("Speed", 0.0f);
				if(!startedConversation1 && !finishedConversation1)
				{
					ThiefEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);
					HealerEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);
					FighterEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);	
					Bard.GetComponent<BotControlScript>().enabled = true;
					startedConversation1 = true;
				}
				
				
			}
			if(artifactTouch1 && !hasTouched1)
			{
				Bard.GetComponent<KeepStill>().ChangeMotion(true);
				this.gameObject.GetComponent<TextureText>().DrawTexture(1, true, string.Empty, "ENCOUNTER");
				
				timePassedSince = 0;
				hasTouched1 = true;
			}
			
			if(hasTouched1 && !transitionTriggered)
			{
				
				if(timePassedSince > 3)
				{
					this.gameObject.GetComponent<TextureText>().DrawTexture(1, false, string.Empty, "ENCOUNTER");
					transitionTriggered = true;
					
					if(ThiefEmoticon.activeSelf)
						Thief.GetComponent<NPCClientSide>().MarkDialogs(3, false);
					else
						Thief.GetComponent<NPCClientSide>().MarkDialogs(3, true);
					
					if(FighterEmoticon.activeSelf)
						Fighter.GetComponent<NPCClientSide>().MarkDialogs(3, false);
					else
						Fighter.GetComponent<NPCClientSide>().MarkDialogs(3, true);	
					
					if(HealerEmoticon.activeSelf)
						Healer.GetComponent<NPCClientSide>().MarkDialogs(4, false);
					else
						Healer.GetComponent<NPCClientSide>().MarkDialogs(4, true);	
					
					ThiefEmoticon.GetComponent<EmoticonController>().TurnOnOff(false, string.Empty, 1, string.Empty);
					BardEmoticon.GetComponent<EmoticonController>().TurnOnOff(false, string.Empty, 1, string.Empty);
					HealerEmoticon.GetComponent<EmoticonController>().TurnOnOff(false, string.Empty, 1, string.Empty);	
					FighterEmoticon.GetComponent<EmoticonController>().TurnOnOff(false, string.Empty, 1, string.Empty);
				}
			}
		}	
	}
	
	/// <summary>
	/// Called for each GUI event, often several times a frame, so each step is guarded by a flag or
	/// counted only on Repaint.
	/// </summary>
	private void OnGUI()
	{
		if(!transitionTriggered && !drawSidebarText)
		{
			mySidebarText.GetComponent<ChangeText>().ChangeDrawText(true);
			drawSidebarText = true;
		}
		
		if(transitionTriggered && !transitionComplete)
		{
			// Camera and marker are looked up by name on every GUI call during the transition.
			GameObject cam = GameObject.Find("Main Camera");
			GameObject camPos = GameObject.Find("MarkerMemoryPosition1");
			
			if(camOn)
			{
				cam.GetComponent<ThirdPersonCamera>().enabled = false;
				camOn = false;
			}
			
			// cams first moving sequence
			if(notMovingCam && !doneMovingCam)
			{
				// MoveCam clears notMovingCam before its first yield, so this starts a single
				// coroutine; later calls fall through until it sets doneMovingCam.
				StartCoroutine(MoveCam(cam.transform, cam.transform.position,
							camPos.transform.position, cam.transform.rotation, 
							camPos.transform.rotation, 1.0f));
			}
			// now the camera is positioned at camPos
			else if(notMovingCam && doneMovingCam)
			{
				// Adding deltaTime/9 per repaint makes the overlay take about 9 seconds to reach
				// full alpha; at 60 frames per second each step adds about 0.00185, roughly 540
				// frames.
				if(fadeTimer <= 1)
					if(Event.current.type == EventType.Repaint) fadeTimer += Time.deltaTime / 9;	// once a frame: OnGUI runs for each GUI event
				
				// Once fadeTimer passes 1 the alpha is not overwritten, so the current GUI.color
				// is drawn with unchanged.
				tempTextColor = GUI.color;
				if(fadeTimer <= 1)
					tempTextColor.a = fadeTimer;
				
				GUI.color = tempTextColor;
				
				// A fixed 2048 by 1024 rectangle from the top-left corner, not sized to the
				// screen.
				GUI.DrawTexture(new Rect(0, 0, 2048, 1024), noiseBG);
					
				// Runs once, since transitionComplete then closes the outer block: shows the
				// emoticons, the Healer and the memory environment, and hands over to
				// SceneDirector4Script.Init.
				if(fadeTimer >= 1)
				{
					ThiefEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);
					BardEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);
					HealerEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);	
					FighterEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);	
					RenderersOnOff(Healer, true);
					RenderersOnOff(GameObject.Find("MemoryEnvironment"), true);
					this.gameObject.GetComponent<SceneDirector4Script>().Init();
					
					transitionComplete = true;
				}
			}
		}
	} // ONGUI
	
	/// <summary>
	/// Sets enabled on every Renderer on the object and its children; GetComponentsInChildren skips
	/// inactive children by default, so those keep their state.
	/// </summary>
	public void RenderersOnOff(GameObject partyObject, bool turnOn)
	{
		Renderer[] myRends = partyObject.GetComponentsInChildren<Renderer>();
		foreach(Renderer rend in myRends)
		{
			rend.enabled = turnOn;
		}
	}
	
	
	/// <summary>
	/// Only position 1 is recorded and other numbers are ignored. Passing false clears the flag,
	/// but once FixedUpdate has latched hasTouched1 the encounter still proceeds.
	/// </summary>
	public void TouchedArtifact(int posNumber, bool hasTouched = true)
	{
		switch(posNumber)
		{
		case 1:
		{
			artifactTouch1 = hasTouched;
			break;
		}
		default:
			break;
		}
	}

	// camera movement functions
	// MOVES BETWEEN POINT 1 TO 1
	// meant to be done at beginning of starting
	IEnumerator MoveCam(Transform thisTransform, Vector3 startPos, Vector3 endPos,
						Quaternion startRot, Quaternion endRot, float time)
    {
		// Cleared before the first yield, so OnGUI's next call already sees the coroutine running.
		notMovingCam = false;
        float i = 0.0f;
        // A time of 1.0 gives rate 1, so i grows by one frame's deltaTime each frame, about 60
        // frames at 60 fps. Lerp and Slerp clamp i to 1, so an overshoot on the last frame still
        // lands exactly on the end pose.
        float rate = 1.0f/time;
        while (i < 1.0f)
        {
			i += Time.deltaTime * rate;
			thisTransform.position = Vector3.Lerp(startPos, endPos, i);
			thisTransform.rotation = Quaternion.Slerp(startRot, endRot, i);
            // Waits one frame before the next step.
            yield return 0;
        }
		
		// Both flags together switch OnGUI from moving to fading.
		notMovingCam = true;
		doneMovingCam = true;
    }
	
	// MOVES CAM BACK TO ORIGINAL SPOT
	IEnumerator MoveCam2(Transform thisTransform, Vector3 startPos, Vector3 endPos,
						Quaternion startRot, Quaternion endRot, float time, bool moveToOrig = false)
    {
        // Same interpolation as MoveCam but touches no flags, so OnGUI does not track its
        // progress.
        float i = 0.0f;
        float rate = 1.0f/time;
        while (i < 1.0f)
        {
			i += Time.deltaTime * rate;
			thisTransform.position = Vector3.Lerp(startPos, endPos, i);
			thisTransform.rotation = Quaternion.Slerp(startRot, endRot, i);
            yield return 0;
        }
		
		if(moveToOrig)
		{
		}
    }

}
