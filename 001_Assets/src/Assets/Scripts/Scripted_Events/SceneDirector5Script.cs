/*
 * Stages a cutscene for the four party members. Awake reveals them, hides their emoticons and puts
 * the player at a marker. It drops the other three onto the terrain behind the player and turns
 * off the player's movement script. Each FixedUpdate finds which of the four objects is tagged
 * Player. For two seconds it drives walking speeds. After that it stops everyone, then once shows
 * the three other emoticons and re-enables movement on the player's character. OnGUI switches on
 * the sidebar text once, and two coroutines can lerp any transform between two poses.
 */
using UnityEngine;
using System.Collections;

public class SceneDirector5Script : MonoBehaviour {

	private GameObject myCam;
	
	private float speed = 1f;
	
	/// <summary>
	/// Seconds spent in the walk-in phase. It grows only while one of the four party objects
	/// carries the Player tag.
	/// </summary>
	private float timePassedSince = 0;
	private string doneBattling = string.Empty;
	
	// Use this layer mask to restrict mouse clicks
		public LayerMask MouseMask;
		private RaycastHit terrainHit;
	
	// EmoticonManager vars
	private GameObject Healer;
	private GameObject Fighter;
	private GameObject Thief;
	private GameObject Bard;
	private GameObject Player;
	
	public GameObject HealerEmoticon;
	public GameObject FighterEmoticon;
	public GameObject ThiefEmoticon;
	public GameObject BardEmoticon;
	
	public Texture2D emotiQuestion;
	public Texture2D emotiQuestion2;
	
	// Animator vars
	private Animator animH;
	private Animator animF;
	private Animator animT;
	private Animator animB;

	public GameObject Ordinary1;
	public GameObject Ordinary2;
	
	private bool doneOrdinary = false;
	private bool startedOrdinary = false;
	
	// sidebar vars
	public Texture2D sidebarBox;
	public GUIStyle sideTextStyle; 
	private string sidebarText;
	private int sidebarNumLines;
	// GUI
	public GUISkin battleSkin;

	private float fadeTimer = 0;
	private bool levelEnding = false;

	/// <summary>
	/// Gates the one-time step that shows the three emoticons and hands control back. Both flags
	/// must be false for that step to run.
	/// </summary>
	private bool startedConversation1 = false;
	private bool finishedConversation1 = false;

	public Vector3 tempPosition2;
	public Vector3 tempPosition3;
	public Vector3 tempPosition4;

	private bool artifactTouch1 = false;
	private bool artifactTouch2 = false;
	private bool hasTouched1 = false;
	private bool hasTouched2 = false;
	private bool transitionTriggered = false;
	private bool doneMovingCam = false;
	private bool transitionComplete = false;
	public Texture2D overviewBG;
	public Texture2D noiseBG;

	private GameObject mySidebarText;
	/// <summary>
	/// Latches after OnGUI has asked the sidebar to draw, so the request is made only once.
	/// </summary>
	private bool drawSidebarText = false;
	private Color tempTextColor = default(Color);
	private bool camOn = true;
	/// <summary>
	/// Cleared while MoveCam is running and set again when it ends; doneMovingCam stays true
	/// afterwards.
	/// </summary>
	private bool notMovingCam = true;
	
	
	void Awake () {
		// GameObject.Find returns only active objects, so this activation comes before the camera
		// lookups by name.
		GameObject.Find("VarHolder").GetComponent<Persistence>().myCamera.SetActive(true);

		myCam = GameObject.Find("Main Camera");

		Fighter = GameObject.Find("fighter");
		Healer = GameObject.Find("Healer");
		Thief = GameObject.Find("Thief");
		Bard = GameObject.Find("Bard");
		// Find Player
		Player = GameObject.FindWithTag("Player");
		
		animH = Healer.GetComponent<Animator>();
		animF = Fighter.GetComponent<Animator>();
		animT = Thief.GetComponent<Animator>();
		animB = Bard.GetComponent<Animator>();
		
		// These lookups by name replace whatever emoticon objects were assigned in the inspector.
		FighterEmoticon = GameObject.Find("FighterEmoticon");
		HealerEmoticon = GameObject.Find("HealerEmoticon");
		ThiefEmoticon = GameObject.Find("ThiefEmoticon");
		BardEmoticon = GameObject.Find("BardEmoticon");
		
		// reveal party members
		RenderersOnOff(Healer, true);
		RenderersOnOff(Fighter, true);
		RenderersOnOff(Thief, true);
		RenderersOnOff(Bard, true);
		
		// All four emoticons start hidden; FixedUpdate later shows the three belonging to the
		// non-player characters.
		ThiefEmoticon.GetComponent<EmoticonController>().TurnOnOff(false, string.Empty, 1, string.Empty);
		BardEmoticon.GetComponent<EmoticonController>().TurnOnOff(false, string.Empty, 1, string.Empty);
		HealerEmoticon.GetComponent<EmoticonController>().TurnOnOff(false, string.Empty, 1, string.Empty);
		FighterEmoticon.GetComponent<EmoticonController>().TurnOnOff(false, string.Empty, 1, string.Empty);
		
		// reiterate correct placement of player and position party around 'home' gameobject
		Player.transform.rotation = GameObject.Find("MarkerEventPosition4").transform.rotation;
		Player.transform.position = GameObject.Find("MarkerEventPosition4").transform.position;
		
		// Offsets use world axes, not the player's facing. A player at (10,0,10) gives (8,0,6),
		// whose height is then replaced by the ground below.
		tempPosition2 = Player.transform.position + 2 * Vector3.left + 4 * Vector3.back;
		// The ray starts at height 20 and reaches 100 units down, so it finds ground between y=20
		// and y=-80. If the Healer is the player, the Fighter fills the Healer's slot instead.
		if (Physics.Raycast(new Vector3(tempPosition2.x, 20, tempPosition2.z), Vector3.down, out terrainHit, 100)) {
			Debug.Log ("collided with: " + terrainHit.collider.gameObject);
			tempPosition2.y = terrainHit.point.y;
			
			if (Healer.tag != "Player") {
				Healer.transform.position = tempPosition2;
				Healer.transform.rotation = Player.transform.rotation;
			}
			else {
				Fighter.transform.position = tempPosition2;
				Fighter.transform.rotation = Player.transform.rotation;			
			}
		}
		else {
			Debug.Log ("hit no collider");		
		}
		
		// Slot six units behind the player; the Fighter takes it when the Thief is the player.
		tempPosition3 = Player.transform.position + 6 * Vector3.back;
		Physics.Raycast(new Vector3(tempPosition3.x, 20, tempPosition3.z), Vector3.down, out terrainHit, 100);
		Debug.Log ("collided with: " + terrainHit.collider.gameObject);
		tempPosition3.y = terrainHit.point.y;
		
		if (Thief.tag != "Player") {
			Thief.transform.position = tempPosition3;
			Thief.transform.rotation = Player.transform.rotation;
		}
		else {
			Fighter.transform.position = tempPosition3;
			Fighter.transform.rotation = Player.transform.rotation;			
		}
		
		
		// Mirror of the Healer slot on the right-hand side; the Fighter takes it when the Bard is
		// the player.
		tempPosition4 = Player.transform.position + 2 * Vector3.right + 4 * Vector3.back;
		Physics.Raycast(new Vector3(tempPosition4.x, 20, tempPosition4.z), Vector3.down, out terrainHit, 100);
		Debug.Log ("collided with: " + terrainHit.collider.gameObject);
		tempPosition4.y = terrainHit.point.y;
		
		if (Bard.tag != "Player") 
		{
			Bard.transform.position = tempPosition4;
			Bard.transform.rotation = Player.transform.rotation;
		}
		else {
			Fighter.transform.position = tempPosition4;
			Fighter.transform.rotation = Player.transform.rotation;			
		}
		
		// turn off player movement
		Player.GetComponent<BotControlScript>().enabled = false;

		GameObject.Find("Main Camera").GetComponent<ThirdPersonCamera>().enabled = true;

		mySidebarText = GameObject.Find("SidebarText");
			
		GameObject.Find("MenuInfo").GetComponent<MenuInfo>().ChangeInfoAvailable(true);
	}

	void Start()
	{


	}
	
	void FixedUpdate ()
	{
		// The four branches are tested in order fighter, Healer, Thief, Bard, and the first one
		// tagged Player wins. If none is tagged, nothing moves and the timer does not advance.
		if (GameObject.Find("fighter").tag == "Player")
		{
			// Inside FixedUpdate, Time.deltaTime is the fixed step. At the default 0.02 s, the
			// two-second phase lasts about 100 steps.
			timePassedSince += Time.deltaTime;
			
			if (timePassedSince < 2)
			{
				// The three others walk at 0.3 and the Fighter at 0.25. Only the player
				// character's Direction is zeroed, so it walks straight.
				animH.SetFloat("Speed", .3f);
				animT.SetFloat("Speed", .3f);
				animB.SetFloat("Speed", .3f);
				animF.SetFloat("Speed", .25f);			
				animF.SetFloat("Direction", 0);
			}
			else
			{
				// Speeds are zeroed on every step after the two seconds, not just once.
				animH.SetFloat("Speed", 0);
				animT.SetFloat("Speed", 0);
				animB.SetFloat("Speed", 0);
				animF.SetFloat("Speed", 0);			

				// Runs a single time because startedConversation1 is set at the end of the block.
				if (startedConversation1 == false && finishedConversation1 == false)
				{
					ThiefEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);
					BardEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);
					HealerEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);
					
					// Gives control back to the character tagged Player, undoing the disable done
					// in Awake.
					Fighter.GetComponent<BotControlScript>().enabled = true;
					
					
					startedConversation1 = true;
				}
			}
		}
		else if (GameObject.Find("Healer").tag == "Player")
		{
			timePassedSince += Time.deltaTime;
			
			if (timePassedSince < 2)
			{
				animH.SetFloat("Speed", .3f);
				animT.SetFloat("Speed", .3f);
				animB.SetFloat("Speed", .3f);
				animF.SetFloat("Speed", .25f);			
				animH.SetFloat("Direction", 0);
			}
			else
			{
				animH.SetFloat("Speed", 0);
				animT.SetFloat("Speed", 0);
				animB.SetFloat("Speed", 0);
				animF.SetFloat("Speed", 0);			
				
				if (startedConversation1 == false && finishedConversation1 == false)
				{
					ThiefEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);
					BardEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);
					FighterEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);
					
					Healer.GetComponent<BotControlScript>().enabled = true;
					
					startedConversation1 = true;
				}
			}
		}	
		else if (GameObject.Find("Thief").tag == "Player")
		{
			timePassedSince += Time.deltaTime;
			
			if (timePassedSince < 2)
			{
				animH.SetFloat("Speed", .3f);
				animT.SetFloat("Speed", .3f);
				animB.SetFloat("Speed", .3f);
				animF.SetFloat("Speed", .25f);			
				animT.SetFloat("Direction", 0);
			}
			else
			{
				animH.SetFloat("Speed", 0);
				animT.SetFloat("Speed", 0);
				animB.SetFloat("Speed", 0);
				animF.SetFloat("Speed", 0);			
				
				if (startedConversation1 == false && finishedConversation1 == false)
				{
					FighterEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);
					BardEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);
					HealerEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);
					Thief.GetComponent<BotControlScript>().enabled = true;
					
					
					startedConversation1 = true;
				}
			}
		}	
		else if (GameObject.Find("Bard").tag == "Player")
		{
			timePassedSince += Time.deltaTime;
			
			if (timePassedSince < 2)
			{
				animH.SetFloat("Speed", .3f);
				animT.SetFloat("Speed", .3f);
				animB.SetFloat("Speed", .3f);
				animF.SetFloat("Speed", .25f);			
				animB.SetFloat("Direction", 0);
			}
			else
			{
				animH.SetFloat("Speed", 0);
				animT.SetFloat("Speed", 0);
				animB.SetFloat("Speed", 0);
				animF.SetFloat("Speed", 0);			
				
				if (startedConversation1 == false && finishedConversation1 == false)
				{
					ThiefEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);
					FighterEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);
					HealerEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);
					Bard.GetComponent<BotControlScript>().enabled = true;
					
					startedConversation1 = true;
				}
			}
		}	

	}
	
		void OnGUI () 
		{
			// OnGUI can fire several times per frame; the flag keeps ChangeDrawText(true) to one
			// call.
			if (!levelEnding && !drawSidebarText)
			{
				mySidebarText.GetComponent<ChangeText>().ChangeDrawText(true);
				drawSidebarText = true;
			}
		}
	
		/// <summary>
		/// GetComponentsInChildren covers the object itself and its active descendants, so a whole
		/// character model is shown or hidden at once.
		/// </summary>
		public void RenderersOnOff(GameObject partyObject, bool turnOn)
		{
			Renderer[] rendererList = partyObject.GetComponentsInChildren<Renderer>();
			
			foreach (Renderer rendererTemp in rendererList)
				rendererTemp.enabled = turnOn;
		}
		
		IEnumerator MoveCam(Transform thisTransform, Vector3 startPos, Vector3 endPos, Quaternion startRot, Quaternion endRot, float time) {
			notMovingCam = false;
			float i = 0.0f;
			// Progress i rises by deltaTime/time each frame. With time = 2 at 60 fps that is about
			// 0.0083 per frame, roughly 120 frames. A time of 0 gives an infinite rate, so the
			// move finishes on the first frame.
			float rate = 1.0f/time;
			while (i < 1.0f) {
				i += Time.deltaTime * rate;
				// Vector3.Lerp and Quaternion.Slerp clamp t to 0..1, so a last step that
				// overshoots 1 still lands exactly on endPos and endRot.
				thisTransform.position = Vector3.Lerp(startPos, endPos, i);
				thisTransform.rotation = Quaternion.Slerp(startRot, endRot, i);
				// Yielding 0 resumes the loop on the next frame.
				yield return 0;
			}	
			// Both flags change only after the loop ends, so a caller polling doneMovingCam sees
			// it only once the camera has arrived.
			notMovingCam = true;
			doneMovingCam = true;
		}
		
		/// <summary>
		/// Same interpolation as MoveCam, but it touches none of the camera flags.
		/// </summary>
		IEnumerator MoveCam2(Transform thisTransform, Vector3 startPos, Vector3 endPos, Quaternion startRot, Quaternion endRot, float time, bool moveToOrig = false) {
			float i = 0.0f;
			float rate = 1.0f/time;
			while (i < 1.0f) {
				i += Time.deltaTime * rate;
				thisTransform.position = Vector3.Lerp(startPos, endPos, i);
				thisTransform.rotation = Quaternion.Slerp(startRot, endRot, i);
				yield return 0;
			}	
		}

}
