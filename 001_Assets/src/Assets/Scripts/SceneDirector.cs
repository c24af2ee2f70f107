/*
 * Sets up a level scene when it loads: it hides a few scene objects and the three wolves, caches
 * the four party animators, and hides each party member's emoticon. It then reads the chosen class
 * and gender from a persistent "VarHolder" object, or falls back to the fighter if that object is
 * absent. The matching party member is tagged "Player", gets its control and battle components
 * enabled, and gets a new CharacterInfo filled with stats, weapons, spells and items. The other
 * three members get NPCClientSide enabled, saved values are loaded, and the camera is fitted to
 * the chosen class. Most fields are per-scene progress flags, timers and counters, which Awake
 * does not touch apart from the artifact conversation array.
 */
using UnityEngine;

public partial class SceneDirector : MonoBehaviour 
{
	/// <summary>
	/// Starts true, unlike most of the flags below, which start false.
	/// </summary>
	private bool camOn = true;
	private bool camZoomStarted = false;	// the zoom out at the level's end is started once
	public Texture2D overviewBG;
	public Texture2D sidebarBox;
	public GUIStyle sideTextStyle;
	private string sidebarText;
	private int sidebarNumLines;
	private float fadeTimer;
	/// <summary>
	/// Starts true; Awake never changes it.
	/// </summary>
	private bool testingText = true;
	private Color tempTextColor = new Color();
	/// <summary>
	/// Starts as an empty string rather than null, so string operations on it work before any value
	/// is assigned.
	/// </summary>
	private string doneBattling = string.Empty;
	public GUISkin battleSkin;
	/// <summary>
	/// Private speed multiplier with a default of 1; the public animSpeed setting below is a
	/// separate value.
	/// </summary>
	private float speed = 1.0f;
	public float animSpeed = 1.5f;					// a public setting for overall speed of animator
	public float lookSmoother = 3f;					// a smoothing setting for camera motion
	private bool levelEnding = false;
	/// <summary>
	/// Awake uses Healer, Fighter, Thief and Bard and their four emoticon objects with no null
	/// checks, so all eight must be assigned in the Inspector.
	/// </summary>
	public GameObject Healer;
	public GameObject Fighter;
	public GameObject Thief;
	public GameObject Bard;
	public GameObject Evadne;
	public GameObject HealerEmoticon;
	public GameObject FighterEmoticon;
	public GameObject ThiefEmoticon;
	public GameObject BardEmoticon;
	/// <summary>
	/// Two question-mark textures kept as separate Inspector slots; Awake does not read either one.
	/// </summary>
	public Texture2D emotiQuestion;
	public Texture2D emotiQuestion2;
	/// <summary>
	/// Awake passes each wolf to RenderersOnOff with false, so all three must be assigned.
	/// </summary>
	public GameObject Wolf1;
	public GameObject Wolf2;
	public GameObject Wolf3;
	/// <summary>
	/// Starts false; it is not set anywhere in Awake.
	/// </summary>
	private bool doneWolves = false;
	private bool inBattle = false;
	public GameObject Gear;
	public GameObject GlobalAudio;
	private bool isPlayingMystObj = false;		// for checking if music is already playing
	private bool isPlayingBGM = false;			// for checking if music is already playing
	private bool playAfterWolves = false;		// for checking if music is already playing
	/// <summary>
	/// Awake deactivates this sphere. Because GameObject.Find only returns active objects, it must
	/// be reached through this reference rather than by name afterwards.
	/// </summary>
	public GameObject wolflingConverseSphere;
	public GameObject gearSphere;
	public GameObject initConverseSphere;
	/// <summary>
	/// Three separate timers that all start at zero; Awake resets none of them.
	/// </summary>
	private float timePassedSince = 0.0f;
	private float timePassed2 = 0.0f;
	private float timeAfterGear = 0.0f;
	private bool moving = false;
	/// <summary>
	/// Awake fills the Healer, Fighter, Thief and Bard animators; animEvadne is not assigned there.
	/// </summary>
	private Animator animH;							// Reference to the animator component
	private Animator animF;							// Reference to the animator component
	private Animator animT;							// Reference to the animator component
	private Animator animB;							// Reference to the animator component
	private Animator animEvadne;					// Reference to the animator component
	private AnimatorStateInfo currentBaseState;			// a reference to the current state of the animator, used for base layer
	private AnimatorStateInfo layer2CurrentState;		// a reference to the current state of the animator, used for layer 2
	/// <summary>
	/// Animator.StringToHash of the full "Layer.State" path yields the same integer that the
	/// animator reports for that state's full path, so state checks can compare ints instead of
	/// strings. Both hashes are static, so they are computed once and shared by every instance.
	/// </summary>
	static int idleState = Animator.StringToHash("Base Layer.Idle");
	static int locoState = Animator.StringToHash("Base Layer.Locomotion");
	
	private CapsuleCollider col;					// a reference to the capsule collider of the character

	// Start conversation variables
	private bool startedConversation1 = false;
	private bool finishedConversation1 = false;
	private bool alreadyPositioned = false;
	private bool bardStateChanged = false;

	// Move emoticons above heads
	private bool displayedEmoticons = false;
	private bool displayedEmoticon2 = false;
	private bool displayedEmoticon3 = false;
	private bool displayedDelayedEmoticon = false;
	private bool displayedDelayedEmoticon2 = false;
	
	// Location checkers
	private bool crossedPos1 = false;
	private bool crossedPos2 = false;
	private bool artifactTouch1 = false;
	private bool doneCrossing1 = false;
	private bool doneCrossing2 = false;
	private bool hasTouched1 = false;
	private int plusShiny = 0;
	private bool riverTouch = false;
	private bool beyondGear = false;
	private bool behindStart = false;
	
	// Wolfling Conversation variables
	private bool leavesInitialConverse = false;
	private bool leavesWolflingConverse = false;
	private bool leavesWolflingTimerOn = false;
	private float timerLeavesWolfling = 0.0f;
	private bool timerLWHasRun = false;
	private bool beginThief2ndConverse = false;
	
	private bool thief2ndConverse = false;
	private bool healer2ndConverse = false;
	private int extraThiefComment = 0;
	private int extraHealerComment = 0;

	// Artifact Conversation Variables
	private bool pressedSpace = false;
	private bool clickedMouse = false;
	private bool startArrowFlash = false;
	private float artiConvoTimer = 0.0f;
	/// <summary>
	/// Ten slots, one per artifact conversation; the reset loop at the end of Awake is hard-coded
	/// to this same length of 10.
	/// </summary>
	private bool[] artiConvoDone = new bool[10];
	private bool clearedText = false;
	
	// Near Gear Conversation Variables
	private int BHNearGearShow = 0;
	/// <summary>
	/// Starts at 5 rather than 0, while BHNearGearShow starts at 0.
	/// </summary>
	private int whichGearText = 5;
	private float nearGearTimer = 0.0f;
	private bool NGTimerOn = false;
	private bool DoneNGH = false;							// toggle for when Healer has entered gear area					
	private bool DoneNGT = false;							// toggle for when Thief has entered the gear area
	private bool DoneNGB = false;							// toggle for when Bard has entered the gear area

	// Near Gear Conversation
	private bool bardGear = false;
	private bool thiefGear = false;
	private bool fighterGear = false;
	private bool healerGear = false;
	private bool thiefTouchGear = false;
	private bool bardTouchGear = false;
	private bool fighterTouchGear = false;
	private bool healerTouchGear = false;
	private bool cortneStarted = false;

	// Overview Player Reactions
	private int bardReply = 0;
	private int thiefReply = 0;
	private int healerReply = 0;
	private int fighterReply = 0;
	/// <summary>
	/// All four respect flags start true, unlike the reply counters above them, which start at
	/// zero.
	/// </summary>
	private bool fighterRespect = true;
	private bool healerRespect = true;
	private bool thiefRespect = true;
	private bool bardRespect = true;
	private bool thiefBard1 = false;
	private bool thiefBard2 = false;

	// Go with which NPC
	private int healerGo = 0;
	private int thiefGo = 0;

	private bool goOverview = false;
	private bool fighterFought = false;
	private bool healerFought = false;

	// Open side text
	private bool text1Set = false;
	private bool text2Set = false;
	private float sideTextTimer = 0.0f;
	/// <summary>
	/// Default length for the side text timer, paired with sideTextTimer and runSideTextTimer.
	/// </summary>
	private float sideTextTimeLength = 3.0f;
	private bool runSideTextTimer = false;

	// Clown & Character Defintions
	private GameObject tempObject;
	/// <summary>
	/// Public so it can be set in the Inspector, but Awake overwrites it from VarHolder when that
	/// object exists. With no VarHolder, thisGender keeps its Inspector value and thisClass is
	/// forced to "fighter".
	/// </summary>
	public string thisGender;
	public string thisClass;
	private int tempHP;
	private int tempMP;
	private int tempResist;
	/// <summary>
	/// This initial value is replaced in the fighter case. Each case builds new parallel weapon,
	/// damage, range and effect arrays before passing them on.
	/// </summary>
	private string[] myWeapons = {"bare hands", "anchor"};
	/// <summary>
	/// These stay null until a class case in Awake assigns them, so they remain null when thisClass
	/// matches no case.
	/// </summary>
	private int[] myDamage;
	private int[] myRange;
	private string[] myEffect;
	private GameObject mySidebarText;
	private bool drawSidebarText = false;

	// Particles
	public GameObject bardAttackParticles;
	public GameObject fighterAttackParticles;
	public GameObject thiefAttackParticles;
	public GameObject healerAttackParticles;
	public GameObject defaultAttackParticles;
	public GameObject speedParticles;

	public GameObject testData;
	private bool initTestRetrieved = false;
	/// <summary>
	/// Five floats, all zero at construction, paired with the initTestRetrieved flag.
	/// </summary>
	private float[] initTestData = new float[5];

	/// <summary>
	/// Unity calls Awake once, when the script instance loads and before any Start, so the player
	/// tag and components set here are in place before other scripts' Start methods run. The order
	/// is: hide objects, cache animators, read persistence, set up the class, then reset the
	/// per-scene state.
	/// </summary>
	private void  Awake()
	{
		// Each object is found by exact name. GameObject.Find returns null when no active object
		// has that name, and the result is passed straight to RenderersOnOff with false.
		RenderersOnOff(GameObject.Find("MemoryEnvironment"), false);
		RenderersOnOff(GameObject.Find("ordinaryman"), false);
		RenderersOnOff(GameObject.Find("ordinaryman 2"), false);
		
		// GetComponent returns null if an object has no Animator, so each party object needs one
		// for these cached references to be usable.
		animH = Healer.GetComponent<Animator>();
		animF = Fighter.GetComponent<Animator>();
		animT = Thief.GetComponent<Animator>();
		animB = Bard.GetComponent<Animator>();
		// Every emoticon gets the same call with false, empty strings and 1, so all four start in
		// the same state.
		HealerEmoticon.GetComponent<EmoticonController>().TurnOnOff(false, string.Empty, 1, string.Empty);
		FighterEmoticon.GetComponent<EmoticonController>().TurnOnOff(false, string.Empty, 1, string.Empty);
		ThiefEmoticon.GetComponent<EmoticonController>().TurnOnOff(false, string.Empty, 1, string.Empty);
		BardEmoticon.GetComponent<EmoticonController>().TurnOnOff(false, string.Empty, 1, string.Empty);

		// Replaces any Inspector value with the result of a name lookup, so GlobalAudio becomes
		// null when no active object is named "GlobalAudio".
		GlobalAudio = GameObject.Find("GlobalAudio");
		tempObject = GameObject.Find("VarHolder");
		
		if(tempObject != null)
		{
			// Stores this scene object and the main camera in the persistent object before the
			// class is read. The log two lines down reads myCamera.tag, so an active object named
			// "Main Camera" is required on this path.
			tempObject.GetComponent<Persistence>().currentScene = gameObject;
			tempObject.GetComponent<Persistence>().myCamera = GameObject.Find("Main Camera");
			// The class string drives the switch below with an exact, case-sensitive match, so
			// "Fighter" or a null value selects no case. In that event no player is set up, but
			// the steps after the switch still run.
			thisGender = tempObject.GetComponent<Persistence>().myGender;
			thisClass = tempObject.GetComponent<Persistence>().myClass;
			Debug.Log(thisGender + ", " + thisClass);
			Debug.Log("Persistence Camera: " + tempObject.GetComponent<Persistence>().myCamera.tag);
		}
		else
		{
			// The fallback when the scene runs without VarHolder, for example when it is started
			// directly. Only the class is set; thisGender keeps its Inspector value.
			thisClass = "fighter";
			Debug.Log("no VarHolder");
		}
		
		switch(thisClass)
		{
		case "fighter":
			// The four cases have the same shape: tag the chosen member "Player", enable its
			// components, build its CharacterInfo, enable NPCClientSide on the other three, load
			// saves, and set the camera.
			Fighter.tag = "Player";
			Debug.Log("set SceneDirector fighter to: " + Fighter.tag);
			Fighter.GetComponent<CollidePlayer>().enabled = true;
			Fighter.GetComponent<BotControlScript>().enabled = true;
			Fighter.GetComponent<NonUnityControls>().enabled = true;
			Fighter.GetComponent<DrawBattleIcons>().enabled = true;
			Fighter.GetComponent<DrawDialogue>().enabled = true;
			Fighter.GetComponent<SpellList>().enabled = true;
			Fighter.GetComponent<ItemList>().enabled = true;
			Fighter.GetComponent<KeepStill>().enabled = true;							// MUST TURN THIS ON FOR ALL GAMES!!!
			Fighter.GetComponent<BattleClass>().enabled = true;
			
			// A new CharacterInfo replaces any existing one, so every later call in this case
			// fills a fresh record.
			Fighter.GetComponent<CollidePlayer>().playerInfo = new CharacterInfo();
			Fighter.GetComponent<CollidePlayer>().playerInfo.ChangeName("Player");
			Fighter.GetComponent<CollidePlayer>().playerInfo.ChangeTag("Player");
			// Each stat is set twice with the same number, once through its Change method and once
			// through its ChangeNml counterpart. For the fighter that is Strength 75, Discipline
			// 65, Agility 40, Speed 50 and mStamina 40 in both sets.
			Fighter.GetComponent<CollidePlayer>().playerInfo.ChangeStrength(75);
			Fighter.GetComponent<CollidePlayer>().playerInfo.ChangeDiscipline(65);
			Fighter.GetComponent<CollidePlayer>().playerInfo.ChangeAgility(40);
			Fighter.GetComponent<CollidePlayer>().playerInfo.ChangeSpeed(50);
			Fighter.GetComponent<CollidePlayer>().playerInfo.ChangemStamina(40);
			Fighter.GetComponent<CollidePlayer>().playerInfo.ChangeNmlStrength(75);
			Fighter.GetComponent<CollidePlayer>().playerInfo.ChangeNmlDiscipline(65);
			Fighter.GetComponent<CollidePlayer>().playerInfo.ChangeNmlAgility(40);
			Fighter.GetComponent<CollidePlayer>().playerInfo.ChangeNmlSpeed(50);
			Fighter.GetComponent<CollidePlayer>().playerInfo.ChangeNmlMStamina(40);
			// The fighter's current HP is fixed at 100, while the other three classes set current
			// HP to the computed maximum.
			Fighter.GetComponent<CollidePlayer>().playerInfo.ChangeCurrentHP(100);		// don't need to enter this manually, but maybe to reset per game?
			// The maximum HP, MP and Resist values are computed only after every stat setter above
			// has run. Current MP is set to the computed maximum.
			tempHP = Fighter.GetComponent<CollidePlayer>().playerInfo.CalculateMaxHP();
			Fighter.GetComponent<CollidePlayer>().playerInfo.ChangeMaxHP(tempHP);		// don't need to enter this manually, but may want to for game reset
			tempMP = Fighter.GetComponent<CollidePlayer>().playerInfo.CalculateMaxMP();
			Fighter.GetComponent<CollidePlayer>().playerInfo.ChangeCurrentMP(tempMP);	// don't need to enter this manually, but maybe to reset per game?
			Fighter.GetComponent<CollidePlayer>().playerInfo.ChangeMaxMP(tempMP);		// don't need to enter this manually, but may want to for game reset
			tempResist = Fighter.GetComponent<CollidePlayer>().playerInfo.CalculateMaxResist();
			Fighter.GetComponent<CollidePlayer>().playerInfo.ChangeMaxResist(tempResist);
			// Maximum and current move points are both 2, the same value in all four cases.
			Fighter.GetComponent<CollidePlayer>().playerInfo.ChangeMaxMovePoints(2);
			Fighter.GetComponent<CollidePlayer>().playerInfo.ChangeCurrentMovePoints(2);
			// Each class gets its own start point string: B1 for the fighter, F1 for the healer,
			// D1 for the thief and H1 for the bard.
			Fighter.GetComponent<CollidePlayer>().playerInfo.ChangeBattleInitPoint("B1");
			// The four arrays are parallel, so index i describes one weapon across all of them.
			// Their length must equal the count passed to WeaponsArray, which is 2 here.
			myWeapons = new string[] {"bare hands", "anchor"};
			myDamage = new int[] {10, 25};
			myRange = new int[] {1, 2};
			myEffect = new string[] {"none", "none"};
			Fighter.GetComponent<CollidePlayer>().playerInfo.WeaponsArray(2, myWeapons, myDamage, myRange, myEffect);
			// Index 1 picks the second entry of the parallel arrays: "anchor" with damage 25,
			// range 2 and effect "none". The log below reads the name at that same index.
			Fighter.GetComponent<CollidePlayer>().playerInfo.SetEquippedWeapon(1);
			Debug.Log("SceneDirector: You're fighting with your " + Fighter.GetComponent<CollidePlayer>().playerInfo.GetWeaponName(1));
			
			// Spells and items are added as named strings. Each potion is added twice, so the list
			// holds two "Healing Potion" and two "Antidote Potion" entries.
			Fighter.GetComponent<CollidePlayer>().playerInfo.availableSpells.Add("Burden");
			Fighter.GetComponent<CollidePlayer>().playerInfo.availableSpells.Add("Strength");
			Fighter.GetComponent<CollidePlayer>().playerInfo.availableItems.Add("Healing Potion");
			Fighter.GetComponent<CollidePlayer>().playerInfo.availableItems.Add("Healing Potion");
			Fighter.GetComponent<CollidePlayer>().playerInfo.availableItems.Add("Antidote Potion");
			Fighter.GetComponent<CollidePlayer>().playerInfo.availableItems.Add("Antidote Potion");
			
			// NPCClientSide is turned on for the three members that are not the player. The
			// player's own object is not enabled here.
			Healer.GetComponent<NPCClientSide>().enabled = true;
			Thief.GetComponent<NPCClientSide>().enabled = true;
			Bard.GetComponent<NPCClientSide>().enabled = true;
			// Saved values are loaded only inside a matched case, after the player and NPC
			// components are set. If no case matches, this load does not happen.
			gameObject.GetComponent<GetSave>().InitSavedValues();
			
			// This needs an active "Main Camera" with a ThirdPersonCamera component. The string
			// passed matches the class name of the case.
			GameObject.Find("Main Camera").GetComponent<ThirdPersonCamera>().ChangeStandardPos("fighter");
			// BotControlScript was enabled at the top of this case and is turned off here, so it
			// ends disabled when Awake returns. The same pattern repeats in each case.
			Fighter.GetComponent<BotControlScript>().enabled = false;								// for debugging bots correctly
			break;
			
		case "healer":
			Healer.tag = "Player";
			Debug.Log("set Healer to: " + Healer.tag);
			Healer.GetComponent<CollidePlayer>().enabled = true;
			Healer.GetComponent<BotControlScript>().enabled = true;
			Healer.GetComponent<NonUnityControls>().enabled = true;
			Healer.GetComponent<DrawBattleIcons>().enabled = true;
			Healer.GetComponent<DrawDialogue>().enabled = true;
			Healer.GetComponent<SpellList>().enabled = true;
			Healer.GetComponent<ItemList>().enabled = true;
			Healer.GetComponent<KeepStill>().enabled = true;							// MUST TURN THIS ON FOR ALL GAMES!!!
			Healer.GetComponent<BattleClass>().enabled = true;
			
			// The healer's stats are 50, 70, 55, 50 and 70, again written to both the Change and
			// ChangeNml setters.
			Healer.GetComponent<CollidePlayer>().playerInfo = new CharacterInfo();
			Healer.GetComponent<CollidePlayer>().playerInfo.ChangeName("Player");
			Healer.GetComponent<CollidePlayer>().playerInfo.ChangeTag("Player");
			Healer.GetComponent<CollidePlayer>().playerInfo.ChangeStrength(50);
			Healer.GetComponent<CollidePlayer>().playerInfo.ChangeDiscipline(70);
			Healer.GetComponent<CollidePlayer>().playerInfo.ChangeAgility(55);
			Healer.GetComponent<CollidePlayer>().playerInfo.ChangeSpeed(50);
			Healer.GetComponent<CollidePlayer>().playerInfo.ChangemStamina(70);
			Healer.GetComponent<CollidePlayer>().playerInfo.ChangeNmlStrength(50);
			Healer.GetComponent<CollidePlayer>().playerInfo.ChangeNmlDiscipline(70);
			Healer.GetComponent<CollidePlayer>().playerInfo.ChangeNmlAgility(55);
			Healer.GetComponent<CollidePlayer>().playerInfo.ChangeNmlSpeed(50);
			Healer.GetComponent<CollidePlayer>().playerInfo.ChangeNmlMStamina(70);
			tempHP = Healer.GetComponent<CollidePlayer>().playerInfo.CalculateMaxHP();
			// Current HP is set to the computed maximum, unlike the fighter's fixed value of 100.
			Healer.GetComponent<CollidePlayer>().playerInfo.ChangeCurrentHP(tempHP);		// don't need to enter this manually, but maybe to reset per game?
			Healer.GetComponent<CollidePlayer>().playerInfo.ChangeMaxHP(tempHP);			// don't need to enter this manually, but may want to for game reset
			tempMP = Healer.GetComponent<CollidePlayer>().playerInfo.CalculateMaxMP();
			Healer.GetComponent<CollidePlayer>().playerInfo.ChangeCurrentMP(tempMP);		// don't need to enter this manually, but maybe to reset per game?
			Healer.GetComponent<CollidePlayer>().playerInfo.ChangeMaxMP(tempMP);			// don't need to enter this manually, but may want to for game reset
			tempResist = Healer.GetComponent<CollidePlayer>().playerInfo.CalculateMaxResist();
			Healer.GetComponent<CollidePlayer>().playerInfo.ChangeMaxResist(tempResist);
			Healer.GetComponent<CollidePlayer>().playerInfo.ChangeMaxMovePoints(2);
			Healer.GetComponent<CollidePlayer>().playerInfo.ChangeCurrentMovePoints(2);
			// Neither this case nor the fighter case calls ChangeInParty; only the thief and bard
			// cases do.
			Healer.GetComponent<CollidePlayer>().playerInfo.ChangeBattleInitPoint("F1");
			// There is one weapon, so the count is 1 and the only valid equipped index is 0, which
			// is bare hands with damage 10 and range 1.
			myWeapons = new string[] {"bare hands"};
			myDamage = new int[] {10};
			myRange = new int[] {1};
			myEffect = new string[] {"none"};
			Healer.GetComponent<CollidePlayer>().playerInfo.WeaponsArray(1, myWeapons, myDamage, myRange, myEffect);
			Healer.GetComponent<CollidePlayer>().playerInfo.SetEquippedWeapon(0);
			Debug.Log("She's fighting with her " + Healer.GetComponent<CollidePlayer>().playerInfo.GetWeaponName(0));
			
			// The healer is given five spells, more than the fighter or the thief, plus the same
			// four potion entries.
			Healer.GetComponent<CollidePlayer>().playerInfo.availableSpells.Add("Small Heal");
			Healer.GetComponent<CollidePlayer>().playerInfo.availableSpells.Add("Poison");
			Healer.GetComponent<CollidePlayer>().playerInfo.availableSpells.Add("Antidote");
			Healer.GetComponent<CollidePlayer>().playerInfo.availableSpells.Add("Sedate");
			Healer.GetComponent<CollidePlayer>().playerInfo.availableSpells.Add("Resuscitate");
			Healer.GetComponent<CollidePlayer>().playerInfo.availableItems.Add("Healing Potion");
			Healer.GetComponent<CollidePlayer>().playerInfo.availableItems.Add("Healing Potion");
			Healer.GetComponent<CollidePlayer>().playerInfo.availableItems.Add("Antidote Potion");
			Healer.GetComponent<CollidePlayer>().playerInfo.availableItems.Add("Antidote Potion");
			
			Fighter.GetComponent<NPCClientSide>().enabled = true;
			Thief.GetComponent<NPCClientSide>().enabled = true;
			Bard.GetComponent<NPCClientSide>().enabled = true;
			gameObject.GetComponent<GetSave>().InitSavedValues();
			
			// Adjust camera for player character
			GameObject.Find("Main Camera").GetComponent<ThirdPersonCamera>().ChangeStandardPos("healer");
			Healer.GetComponent<BotControlScript>().enabled = false;								// for debugging bots correctly
			break;

		case "thief":
			Thief.tag = "Player";
			Debug.Log("set SceneDirector thief to: " + Thief.tag);
			Thief.GetComponent<CollidePlayer>().enabled = true;
			Thief.GetComponent<BotControlScript>().enabled = true;
			Thief.GetComponent<NonUnityControls>().enabled = true;
			Thief.GetComponent<DrawBattleIcons>().enabled = true;
			Thief.GetComponent<DrawDialogue>().enabled = true;
			Thief.GetComponent<SpellList>().enabled = true;
			Thief.GetComponent<ItemList>().enabled = true;
			Thief.GetComponent<KeepStill>().enabled = true;							// MUST TURN THIS ON FOR ALL GAMES!!!
			Thief.GetComponent<BattleClass>().enabled = true;
			
			// The thief's stats are 50, 60, 70, 60 and 40, so Agility at 70 is the highest.
			Thief.GetComponent<CollidePlayer>().playerInfo = new CharacterInfo();
			Thief.GetComponent<CollidePlayer>().playerInfo.ChangeName("Player");
			Thief.GetComponent<CollidePlayer>().playerInfo.ChangeTag("Player");
			Thief.GetComponent<CollidePlayer>().playerInfo.ChangeStrength(50);
			Thief.GetComponent<CollidePlayer>().playerInfo.ChangeDiscipline(60);
			Thief.GetComponent<CollidePlayer>().playerInfo.ChangeAgility(70);
			Thief.GetComponent<CollidePlayer>().playerInfo.ChangeSpeed(60);
			Thief.GetComponent<CollidePlayer>().playerInfo.ChangemStamina(40);
			Thief.GetComponent<CollidePlayer>().playerInfo.ChangeNmlStrength(50);
			Thief.GetComponent<CollidePlayer>().playerInfo.ChangeNmlDiscipline(60);
			Thief.GetComponent<CollidePlayer>().playerInfo.ChangeNmlAgility(70);
			Thief.GetComponent<CollidePlayer>().playerInfo.ChangeNmlSpeed(60);
			Thief.GetComponent<CollidePlayer>().playerInfo.ChangeNmlMStamina(40);
			tempHP = Thief.GetComponent<CollidePlayer>().playerInfo.CalculateMaxHP();
			Thief.GetComponent<CollidePlayer>().playerInfo.ChangeCurrentHP(tempHP);			// don't need to enter this manually, but maybe to reset per game?
			Thief.GetComponent<CollidePlayer>().playerInfo.ChangeMaxHP(tempHP);				// don't need to enter this manually, but may want to for game reset
			tempMP = Thief.GetComponent<CollidePlayer>().playerInfo.CalculateMaxMP();
			Thief.GetComponent<CollidePlayer>().playerInfo.ChangeCurrentMP(tempMP);			// don't need to enter this manually, but maybe to reset per game?
			Thief.GetComponent<CollidePlayer>().playerInfo.ChangeMaxMP(tempMP);				// don't need to enter this manually, but may want to for game reset
			tempResist = Thief.GetComponent<CollidePlayer>().playerInfo.CalculateMaxResist();
			Thief.GetComponent<CollidePlayer>().playerInfo.ChangeMaxResist(tempResist);
			Thief.GetComponent<CollidePlayer>().playerInfo.ChangeMaxMovePoints(2);
			Thief.GetComponent<CollidePlayer>().playerInfo.ChangeCurrentMovePoints(2);
			Thief.GetComponent<CollidePlayer>().playerInfo.ChangeBattleInitPoint("D1");
			Thief.GetComponent<CollidePlayer>().playerInfo.ChangeInParty(true);				// IMPORTANT LINE, CONTROLS WHO IS AVAILABLE TO TAKE TURNS DURING BATTLE
			// Index 1 becomes "hooks" with damage 20 and range 1, which the equip call and log
			// below select.
			myWeapons = new string[] {"bare hands", "hooks"};
			myDamage = new int[] {10, 20};
			myRange = new int[] {1, 1};
			myEffect = new string[] {"none", "none"};
			Thief.GetComponent<CollidePlayer>().playerInfo.WeaponsArray(2, myWeapons, myDamage, myRange, myEffect);
			Thief.GetComponent<CollidePlayer>().playerInfo.SetEquippedWeapon(1);
			Debug.Log("The Thief is fighting with his " + Thief.GetComponent<CollidePlayer>().playerInfo.GetWeaponName(1));
			
			Thief.GetComponent<CollidePlayer>().playerInfo.availableSpells.Add("Borrow");
			Thief.GetComponent<CollidePlayer>().playerInfo.availableSpells.Add("Speed");
			Thief.GetComponent<CollidePlayer>().playerInfo.availableItems.Add("Healing Potion");
			Thief.GetComponent<CollidePlayer>().playerInfo.availableItems.Add("Healing Potion");
			Thief.GetComponent<CollidePlayer>().playerInfo.availableItems.Add("Antidote Potion");
			Thief.GetComponent<CollidePlayer>().playerInfo.availableItems.Add("Antidote Potion");
			
			// The healer, fighter and bard become NPCs when the thief is the player.
			Healer.GetComponent<NPCClientSide>().enabled = true;
			Fighter.GetComponent<NPCClientSide>().enabled = true;
			Bard.GetComponent<NPCClientSide>().enabled = true;
			gameObject.GetComponent<GetSave>().InitSavedValues();
			
			// Change character camera
			GameObject.Find("Main Camera").GetComponent<ThirdPersonCamera>().ChangeStandardPos("thief");
			Thief.GetComponent<BotControlScript>().enabled = false;								// for debugging bots correctly
			break;
			
		case "bard":
			Bard.tag = "Player";
			Debug.Log("set Bard to: " + Bard.tag);
			Bard.GetComponent<CollidePlayer>().enabled = true;
			Bard.GetComponent<BotControlScript>().enabled = true;
			Bard.GetComponent<NonUnityControls>().enabled = true;
			Bard.GetComponent<DrawBattleIcons>().enabled = true;
			Bard.GetComponent<DrawDialogue>().enabled = true;
			Bard.GetComponent<SpellList>().enabled = true;
			Bard.GetComponent<ItemList>().enabled = true;
			Bard.GetComponent<KeepStill>().enabled = true;							// MUST TURN THIS ON FOR ALL GAMES!!!
			Bard.GetComponent<BattleClass>().enabled = true;
			
			// The bard's stats are 45, 60, 70, 50 and 40 for both sets.
			Bard.GetComponent<CollidePlayer>().playerInfo = new CharacterInfo();
			Bard.GetComponent<CollidePlayer>().playerInfo.ChangeName("Player");
			Bard.GetComponent<CollidePlayer>().playerInfo.ChangeTag("Player");
			Bard.GetComponent<CollidePlayer>().playerInfo.ChangeStrength(45);
			Bard.GetComponent<CollidePlayer>().playerInfo.ChangeDiscipline(60);
			Bard.GetComponent<CollidePlayer>().playerInfo.ChangeAgility(70);
			Bard.GetComponent<CollidePlayer>().playerInfo.ChangeSpeed(50);
			Bard.GetComponent<CollidePlayer>().playerInfo.ChangemStamina(40);
			Bard.GetComponent<CollidePlayer>().playerInfo.ChangeNmlStrength(45);
			Bard.GetComponent<CollidePlayer>().playerInfo.ChangeNmlDiscipline(60);
			Bard.GetComponent<CollidePlayer>().playerInfo.ChangeNmlAgility(70);
			Bard.GetComponent<CollidePlayer>().playerInfo.ChangeNmlSpeed(50);
			Bard.GetComponent<CollidePlayer>().playerInfo.ChangeNmlMStamina(40);
			tempHP = Bard.GetComponent<CollidePlayer>().playerInfo.CalculateMaxHP();
			Bard.GetComponent<CollidePlayer>().playerInfo.ChangeCurrentHP(tempHP);		// don't need to enter this manually, but maybe to reset per game?
			Bard.GetComponent<CollidePlayer>().playerInfo.ChangeMaxHP(tempHP);			// don't need to enter this manually, but may want to for game reset
			tempMP = Bard.GetComponent<CollidePlayer>().playerInfo.CalculateMaxMP();
			Bard.GetComponent<CollidePlayer>().playerInfo.ChangeCurrentMP(tempMP);		// don't need to enter this manually, but maybe to reset per game?
			Bard.GetComponent<CollidePlayer>().playerInfo.ChangeMaxMP(tempMP);			// don't need to enter this manually, but may want to for game reset
			tempResist = Bard.GetComponent<CollidePlayer>().playerInfo.CalculateMaxResist();
			Bard.GetComponent<CollidePlayer>().playerInfo.ChangeMaxResist(tempResist);
			Bard.GetComponent<CollidePlayer>().playerInfo.ChangeMaxMovePoints(2);
			Bard.GetComponent<CollidePlayer>().playerInfo.ChangeCurrentMovePoints(2);
			Bard.GetComponent<CollidePlayer>().playerInfo.ChangeBattleInitPoint("H1");
			// As in the thief case, the bard is marked as in the party.
			Bard.GetComponent<CollidePlayer>().playerInfo.ChangeInParty(true);				// IMPORTANT LINE, CONTROLS WHO IS AVAILABLE TO TAKE TURNS DURING BATTLE
			// Index 1 becomes "hang" with damage 20 and range 1, which the equip call below
			// selects.
			myWeapons = new string[] {"bare hands", "hang"};
			myDamage = new int[] {10, 20};
			myRange = new int[] {1, 1};
			myEffect = new string[] {"none", "none"};
			Bard.GetComponent<CollidePlayer>().playerInfo.WeaponsArray(2, myWeapons, myDamage, myRange, myEffect);
			Bard.GetComponent<CollidePlayer>().playerInfo.SetEquippedWeapon(1);
			Debug.Log("The Bard is fighting with his " + Bard.GetComponent<CollidePlayer>().playerInfo.GetWeaponName(1));
			
			// Spell names are added exactly as these strings are written, and the bard gets four
			// of them.
			Bard.GetComponent<CollidePlayer>().playerInfo.availableSpells.Add("Amplify");
			Bard.GetComponent<CollidePlayer>().playerInfo.availableSpells.Add("Harmony");
			Bard.GetComponent<CollidePlayer>().playerInfo.availableSpells.Add("Cumbustible Tango");
			Bard.GetComponent<CollidePlayer>().playerInfo.availableSpells.Add("Radiant Operata");
			Bard.GetComponent<CollidePlayer>().playerInfo.availableItems.Add("Healing Potion");
			Bard.GetComponent<CollidePlayer>().playerInfo.availableItems.Add("Healing Potion");
			Bard.GetComponent<CollidePlayer>().playerInfo.availableItems.Add("Antidote Potion");
			Bard.GetComponent<CollidePlayer>().playerInfo.availableItems.Add("Antidote Potion");
			
			// The fighter, thief and healer become NPCs when the bard is the player.
			Fighter.GetComponent<NPCClientSide>().enabled = true;
			Thief.GetComponent<NPCClientSide>().enabled = true;
			Healer.GetComponent<NPCClientSide>().enabled = true;
			gameObject.GetComponent<GetSave>().InitSavedValues();
			
			// Adjust camera for player character
			GameObject.Find("Main Camera").GetComponent<ThirdPersonCamera>().ChangeStandardPos("bard");
			Bard.GetComponent<BotControlScript>().enabled = false;								// for debugging bots correctly
			break;
		}
		
		// This runs whatever the class, and even when no case matched, so the wolves always start
		// passed to RenderersOnOff with false.
		RenderersOnOff(Wolf1, false);
		RenderersOnOff(Wolf2, false);
		RenderersOnOff(Wolf3, false);
		
		// The lookup runs by name after the switch. The field is null if no active "SidebarText"
		// object exists.
		mySidebarText = GameObject.Find("SidebarText");

		// The sphere is deactivated after the lookups above, and it stays inactive until something
		// reactivates it through this reference.
		wolflingConverseSphere.SetActive(false);
		
		// set all artifact conversations to false
		for (int i = 0; i < 10; i++)
		{
			// A new bool array already holds false in every slot, so this loop makes the reset
			// explicit. The bound of 10 must match the array's length, or it throws
			// IndexOutOfRangeException.
			artiConvoDone[i] = false;
		}
	}                                   
}
