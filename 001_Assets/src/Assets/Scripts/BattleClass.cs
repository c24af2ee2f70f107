/*
 * Runs a turn-based grid battle for a Unity scene. Start caches the player, cameras and audio
 * object and gives the AI client the player's name. BeginBattle locks the player in place,
 * switches to the battle camera, stops combatants colliding with each other, takes poison damage,
 * and builds a turn order from speed plus a random bonus. That order, held in the parallel arrays
 * keyTurnArray and valueTurnArray, goes to DrawBattleIcons along with a camera coroutine. Once
 * battleInProgress is set, Update turns each movement key press into a one-square move for the
 * combatant at keyTurnArray[myTurn]. Each move is checked against terrain, objects and the battle
 * bounds, and costs one turn point.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using TaiPE_Lib;

public partial class BattleClass : MonoBehaviour 
{
	private GameObject playerChar;
	public LayerMask lyrmsk;
	private GameObject mainCam;
	private GameObject batCamContainer;
	private GameObject battleCam1;
	private GameObject battleCam2;
	private GameObject gridProjector;
	private GameObject spotParty1;
	private GameObject spotEnemy1;
	private GameObject spotMovement;	
	/// <summary>
	/// Enemy objects in battle. BeginBattle dereferences all three slots, so each must hold an
	/// object with NPCClientSide and CapsuleCollider components by the time it loops over them.
	/// </summary>
	GameObject[] allEnemies = new GameObject[3];
	string[] currentEnemyTags = new string[3];
	private GameObject anyEnemy;
	/// <summary>
	/// Centre of the current battle, set from BeginBattle's battlePosition. Update measures how far
	/// a combatant has strayed against this point, and the battle camera is placed relative to it.
	/// </summary>
	private Vector3 originalPosition;
	private Vector3 tempCameraPos;
	private Vector3 tempRotation;
	private Vector3 tempPosition;
	/// <summary>
	/// Shared by every movement raycast in Update. Each key press overwrites it, and terrainHeight
	/// is read from its point right after.
	/// </summary>
	private RaycastHit terrainHit;
	private string currentCombatant;
	/// <summary>
	/// Party objects, read the same way as allEnemies. With three members and three enemies,
	/// BeginBattle counts 1 + 3 + 3 = 7 combatants.
	/// </summary>
	private GameObject[] partyMember = new GameObject[3];
	private string[] currentPartyTags = new string[3];
	private string[] potentialPartyTags = new string[] {"pHealer","pFighter","pThief","pBard"};
	private int potentialNumInParty = 4;
	/// <summary>
	/// Layer filter for the downward terrain raycasts in Update.
	/// </summary>
	public LayerMask MouseMask;
	private string myCurrentTarget = string.Empty;
	private string myPreviousTarget = string.Empty;
	private string cameraMode;
	private bool tinyPlayerAttackOn = false;
	/// <summary>
	/// One grid square in world units. Each move shifts x or z by this much. Against the 5.3 bound
	/// in Update, three squares (4.5) are allowed, but a fourth (6.0) triggers the flee prompt
	/// instead.
	/// </summary>
	private float gridSize = 1.5f;
	private float timer = 0;
	private float tempOneX;
	private float tempOneZ;
	private float tempOtherX;
	private float tempOtherZ;
	private float xDif;
	private float zDif;
	private bool canMove = true;
	private bool canF;
	private bool canB;
	private bool canR;
	private bool canL;
	private bool canDFL;
	private bool canDFR;
	private bool canDBL;
	private bool canDBR;
	/// <summary>
	/// Source of the 0–9 random bonus that BeginBattle adds to each combatant's speed.
	/// </summary>
	System.Random rnd = new System.Random();
	BestFirstSearch bfs = new BestFirstSearch(8, 8);
	public TaiPE_Lib.AIClientInterface battleAICI = new TaiPE_Lib.AIClientInterface();
	private string tagReason = string.Empty;
	private float terrainHeight;
	private bool gridView;
	private bool personalView;
	private int turnMod;
	/// <summary>
	/// Speed scores paired by index with keyTurnArray. After BeginBattle sorts them, both arrays
	/// run from fastest to slowest.
	/// </summary>
	private int[] valueTurnArray;
	private string[] keyTurnArray;
	/// <summary>
	/// Index into keyTurnArray of the combatant whose turn it is. Update and ChangeMovePoints look
	/// that combatant up by tag.
	/// </summary>
	private int myTurn;
	/// <summary>
	/// Turn points left for the current combatant. Movement keys do nothing at zero, and each
	/// successful step takes one.
	/// </summary>
	private int myTurnPoints;
	private int myMaxTurnPoints;
	private bool playerTurn;
	/// <summary>
	/// Set at the end of BeginBattle. Until then keyTurnArray is null, so this flag is what keeps
	/// Update's key handlers from indexing it.
	/// </summary>
	private bool battleInProgress;
	private bool endRound;
	private string currentSpellName = string.Empty;
	private int currentSpellRange;
	private int currentSpellEffectPoints;
	private int currentSpellMPCost;
	private string currentItemName;
	private int currentItemRange;
	private int currentItemEffectPoints;
	private bool[] firstTimeThrough = {true, true, true, true};
	private string battleWith = string.Empty;
	private string myCharType = string.Empty;
	private int damageAmp = 1;
	private Vector3 rayDirection;
	private string playerName;
	private float[] partyDistance = new float[4];
	private int roundH;
	private int roundT;
	private bool moving = false;
	private int numLinesText;
	private List<string> wontFight = new List<string>();
	private List<string> afraidToFight = new List<string>();
	private bool alreadySaid = false;
	private bool alreadySaid2 = false;
	private float plyrDistance;
	private bool fleeable = true;
	private float audioVolume;
	private bool volumeOn;
	public GameObject GlobalAudio;
	/// <summary>
	/// Set the first time BeginBattle starts the looping battle track. While it stays true, a new
	/// battle does not call PlaySounds again.
	/// </summary>
	private bool isPlayingBGM = false;
	private string btlFrom = string.Empty;
	public GameObject bardAttackParticles;
	public GameObject fighterAttackParticles;
	public GameObject thiefAttackParticles;
	public GameObject healerAttackParticles;
	public GameObject defaultAttackParticles;
	public GameObject amplifyParticles;
	public GameObject antidoteParticles;
	public GameObject auraParticles;
	public GameObject borrowParticles;
	public GameObject burdenParticles;
	public GameObject healParticles;
	public GameObject poisonParticles;
	public GameObject radiantParticles;
	public GameObject resuscitateParticles;
	public GameObject sedateParticles;
	public GameObject speedParticles;
	public GameObject strengthParticles;
	public GameObject tangoParticles;
	private static System.Random rndItem = new System.Random();
	/// <summary>
	/// This and each following static table map a lowercase word to the hash code of a Unity color.
	/// Entries with the same color get the same int value. Keys must be unique within one table, or
	/// the dictionary initializer throws, but the same word may appear in different tables.
	/// </summary>
	static Dictionary<string, int> bl = new Dictionary<string, int>(){
	    {"natures eye", Color.white.GetHashCode()},
		{"mutter", Color.white.GetHashCode()},
		{"flameball", new Color32 (255, 40, 0, 255).GetHashCode()},
		{"insult", Color.white.GetHashCode()},
		{"scourge", Color.white.GetHashCode()},
		{"quake", Color.white.GetHashCode()},
		{"refresh", Color.yellow.GetHashCode()},
		{"smile", Color.white.GetHashCode()},
		{"pluck", Color.white.GetHashCode()},
		{"momentum", Color.white.GetHashCode()},
		{"obscure", Color.white.GetHashCode()},
		{"determine", Color.white.GetHashCode()},
		{"tremble", Color.white.GetHashCode()},
		{"equalize", Color.white.GetHashCode()}
	};
	static Dictionary<string, int> bm = new Dictionary<string, int>(){
		{"stand", Color.red.GetHashCode()},
		{"slash", Color.red.GetHashCode()},
		{"crush", Color.red.GetHashCode()},
		{"strike", Color.yellow.GetHashCode()},
		{"jolt", new Color32 (255, 40, 0, 255).GetHashCode()},
		{"burn", Color.white.GetHashCode()},
		{"quicken", Color.white.GetHashCode()},
		{"aggrandize", Color.yellow.GetHashCode()},
		{"lessen", Color.white.GetHashCode()},
		{"revitalize", Color.yellow.GetHashCode()},
		{"sparkle", Color.white.GetHashCode()}
	};
	static Dictionary<string, int> bn = new Dictionary<string, int>(){
		{"pinpoint", Color.white.GetHashCode()},
		{"sonnet", Color.white.GetHashCode()},
		{"jape", Color.white.GetHashCode()},
		{"cutpurse", Color.magenta.GetHashCode()},
		{"polypose", Color.white.GetHashCode()}
	};
	static Dictionary<string, int> bo = new Dictionary<string, int>(){
		{"echo", Color.grey.GetHashCode()},
		{"refrain", Color.grey.GetHashCode()},
		{"chorus", Color.grey.GetHashCode()}
	};
	static Dictionary<string, int> bp = new Dictionary<string, int>(){
		{"pulse", Color.gray.GetHashCode()},
		{"pound", Color.red.GetHashCode()},
		{"pierce", Color.red.GetHashCode()},
		{"forge", Color.yellow.GetHashCode()},
		{"sear", new Color32 (255, 40, 0, 255).GetHashCode()},
		{"fuse", Color.white.GetHashCode()},
		{"expedite", Color.white.GetHashCode()},
		{"vitalize", Color.yellow.GetHashCode()},
		{"weaken", Color.white.GetHashCode()},
		{"renew", Color.yellow.GetHashCode()},
		{"shine", Color.white.GetHashCode()}
	};
	static Dictionary<string, int> bq = new Dictionary<string, int>(){
		{"fieldlens", Color.white.GetHashCode()},
		{"prayer", Color.white.GetHashCode()},
		{"harden", Color.white.GetHashCode()},
		{"snipe", Color.white.GetHashCode()},
		{"pickpocket", Color.magenta.GetHashCode()},
		{"polymorph", Color.white.GetHashCode()}
	};
	static Dictionary<string, int> br = new Dictionary<string, int>(){
		{"acousticon", Color.grey.GetHashCode()},
		{"meditate", Color.grey.GetHashCode()},
		{"levitate", Color.grey.GetHashCode()}
	};
	static Dictionary<string, int> bs = new Dictionary<string, int>(){
		{"poke", Color.grey.GetHashCode()},
		{"mash", Color.red.GetHashCode()},
		{"crack", Color.red.GetHashCode()},
		{"hammer", Color.yellow.GetHashCode()},
		{"ignite", new Color32 (255, 40, 0, 255).GetHashCode()},
		{"cauterize", Color.white.GetHashCode()},
		{"hasten", Color.white.GetHashCode()},
		{"boost", Color.yellow.GetHashCode()},
		{"dampen", Color.white.GetHashCode()},
		{"regenerate", Color.yellow.GetHashCode()},
		{"gleam", Color.white.GetHashCode()}
	};
	static Dictionary<string, int> bt = new Dictionary<string, int>(){
		{"radar", Color.white.GetHashCode()},
		{"ponder", Color.white.GetHashCode()},
		{"figure", Color.white.GetHashCode()},
		{"plunder", Color.magenta.GetHashCode()},
		{"borrow", Color.magenta.GetHashCode()},
		{"change", Color.white.GetHashCode()}
	};
	static Dictionary<string, int> bu = new Dictionary<string, int>(){
		{"heavyphonic", Color.grey.GetHashCode()},
		{"capillary", Color.grey.GetHashCode()},
		{"gravity", Color.grey.GetHashCode()}
	};
	static Dictionary<string, int> bv = new Dictionary<string, int>(){
		{"paw", Color.grey.GetHashCode()},
		{"hack", Color.red.GetHashCode()},
		{"punch", Color.red.GetHashCode()},
		{"smite", Color.yellow.GetHashCode()},
		{"char", new Color32 (255, 40, 0, 255).GetHashCode()},
		{"snuff", Color.white.GetHashCode()},
		{"spring", Color.white.GetHashCode()},
		{"bolster", Color.yellow.GetHashCode()},
		{"impair", Color.white.GetHashCode()},
		{"rally", Color.yellow.GetHashCode()},
		{"twinkle", Color.white.GetHashCode()}
	};
	static Dictionary<string, int> bw = new Dictionary<string, int>(){
		{"warstone", Color.white.GetHashCode()},
		{"clairvoyant", Color.white.GetHashCode()},
		{"antipathy", Color.white.GetHashCode()},
		{"book", Color.red.GetHashCode()},
		{"teargem", Color.magenta.GetHashCode()},
		{"mogify", Color.white.GetHashCode()}
	};
	static Dictionary<string, int> bx = new Dictionary<string, int>(){
		{"strummer", Color.grey.GetHashCode()},
		{"keyboardist", Color.grey.GetHashCode()},
		{"floater", Color.grey.GetHashCode()}
	};
	
	static Dictionary<string, int> bz = new Dictionary<string, int>(){
		{"foil", Color.grey.GetHashCode()}, //Increases defense, short duration
		{"club", Color.red.GetHashCode()},
		{"saw", Color.red.GetHashCode()},
		{"lightning", new Color32 (0, 191, 255, 255).GetHashCode()}, //Electric
		{"flame", new Color32 (255, 40, 0, 255).GetHashCode()}, //Fire
		{"freeze", new Color32(176, 196, 222, 255).GetHashCode()}, //Ice
		{"speed", Color.white.GetHashCode()}, //Temporarily Increases speed
		{"amplify", Color.yellow.GetHashCode()}, //Temporarily increases magic damage done by healer (hurts offensive spells too!!)
		{"supercharge", Color.white.GetHashCode()}, //Temporarily increases magic damage done (PERSONAL: hurts defensive spells too)
		{"slow", Color.white.GetHashCode()}, //Temporarily decreases speed
		{"minify", Color.white.GetHashCode()} //Temporarily decreases magic damage done (PERSONAL: hurts offensive spells too)
	};	
	static Dictionary<string, int> ca = new Dictionary<string, int>(){
		{"glasses", Color.white.GetHashCode()},
		{"magic", Color.white.GetHashCode()},
		{"defensive", Color.white.GetHashCode()},
		{"tailoring", Color.white.GetHashCode()},
		{"larceny", Color.magenta.GetHashCode()}, //THIS MEANS "Points of Larceny", can be combination of pock and slice,
		{"deceive", Color.white.GetHashCode()}
	};
	static Dictionary<string, int> cb = new Dictionary<string, int>(){
		{"high", Color.white.GetHashCode()},
		{"middle", Color.white.GetHashCode()},
		{"low", Color.white.GetHashCode()}
	};
	static Dictionary<string, int> cc = new Dictionary<string, int>(){
		{"pock", Color.magenta.GetHashCode()}, //Steal money from people
		{"tweek", Color.white.GetHashCode()}, //Confuse enemy for short time
		{"antidote", Color.yellow.GetHashCode()}, //Cure poison
		{"poison", Color.red.GetHashCode()}, //Poison enemy
		{"heal", Color.yellow.GetHashCode()}, //Heals special, only if farted upon you
		{"resuscitate", Color.yellow.GetHashCode()}, //Heal player or party member an amount, must be already in battle
		{"aura", Color.white.GetHashCode()}, //Show detailed values left
		{"radiant", Color.white.GetHashCode()}, //Shows all levels, HP, etc., of an enemy party
		{"key", Color.white.GetHashCode()}, //Remove all magic effects
		{"sedate", Color.white.GetHashCode()}, //Put enemy to sleep for a short time
		{"burden", Color.white.GetHashCode()} //Increase # of turns required to attack with all enemies
	};
	static Dictionary<string, int> cd = new Dictionary<string, int>(){
		{"echo", Color.grey.GetHashCode()}, //Increases defense, short duration
		{"bolt", Color.red.GetHashCode()},
		{"blast", Color.red.GetHashCode()},
		{"zap", new Color32 (0, 191, 255, 255).GetHashCode()}, //Electric
		{"heat", new Color32 (255, 40, 0, 255).GetHashCode()}, //Fire
		{"cold", new Color32(176, 196, 222, 255).GetHashCode()}, //Ice
		{"speed", Color.white.GetHashCode()}, //Temporarily Increases speed
		{"strength", Color.yellow.GetHashCode()}, //Temporarily increases damage done (PERSONAL: also increases healing done)
		{"healingingress", Color.yellow.GetHashCode()}, //Temporarily increases healing done
		{"tango", Color.white.GetHashCode()}, //Temporarily creates false infallibility, and increased skills
		{"protection", Color.white.GetHashCode()}, //Highly increases defense, short duration, any attacks still possible, heals amplification
		{"slow", Color.white.GetHashCode()}, //Temporarily decreases speed
		{"weakness", Color.white.GetHashCode()}, //Temporarily decreases damage done (PERSONAL: also decreases healing done)
		{"healingegress", Color.white.GetHashCode()}, //Temporarily decreases healing done
		{"charm", Color.white.GetHashCode()} //Helps with some charm type spells
	};
	static Dictionary<string, int> ce = new Dictionary<string, int>(){
		{"pull", Color.grey.GetHashCode()}, //Increases defense, short duration
		{"smackdown", Color.red.GetHashCode()},
		{"violence", Color.red.GetHashCode()}
	};
	static Dictionary<string, int> cf = new Dictionary<string, int>(){
		{"pain", Color.red.GetHashCode()},
		{"ouch", Color.red.GetHashCode()},
		{"argh", Color.red.GetHashCode()}
	};
	static Dictionary<string, int> cg = new Dictionary<string, int>(){
		{"stun", Color.white.GetHashCode()},
		{"ugly", Color.white.GetHashCode()},
		{"sleep", Color.white.GetHashCode()},
		{"ill", Color.white.GetHashCode()},
		{"burning", Color.white.GetHashCode()},
		{"help", Color.white.GetHashCode()}
	};
	static Dictionary<string, int> ch = new Dictionary<string, int>(){
		{"area ok", Color.grey.GetHashCode()},
		{"area far", Color.grey.GetHashCode()}
	};
	static Dictionary<string, int> ci = new Dictionary<string, int>(){
		{"enemy far", Color.gray.GetHashCode()},
		{"enemy dead", Color.gray.GetHashCode()},
		{"enemy another", Color.gray.GetHashCode()},
		{"enemy wrong", Color.gray.GetHashCode()},
		{"enemy already", Color.gray.GetHashCode()},
		{"enemy immune", Color.white.GetHashCode()},
		{"enemy less", Color.gray.GetHashCode()}
	};
	static Dictionary<string, int> cj = new Dictionary<string, int>(){
		{"party dead", Color.gray.GetHashCode()},
		{"party max hp", Color.gray.GetHashCode()},
		{"party max mp", Color.gray.GetHashCode()},
		{"party not now", Color.white.GetHashCode()},
		{"party wrong", Color.gray.GetHashCode()},
		{"party already", Color.gray.GetHashCode()},
		{"party not farted", Color.gray.GetHashCode()},
		{"party missing", Color.gray.GetHashCode()},
		{"party another", Color.gray.GetHashCode()}
	};
	/// <summary>
	/// Cache lookups must run before any BeginBattle call, since BeginBattle uses playerChar,
	/// mainCam and batCamContainer without looking them up again.
	/// </summary>
	void Start() 
	{	Debug.Log("BattleClass started");
		playerChar = GameObject.FindWithTag("Player");
		mainCam = GameObject.FindWithTag("MainCamera");
		batCamContainer = GameObject.Find("BattleCamContainer");
		battleCam1 = GameObject.Find("BattleCamera1");
		battleCam2 = GameObject.FindWithTag("battleCam2");
		// GameObject.Find and FindWithTag only return active objects. So both battle cameras must
		// be active when the scene loads; they are found first and then switched off here.
		battleCam1.SetActive(false);
		battleCam2.SetActive(false);
		battleAICI.Init();
		// The player's name comes from the CollidePlayer component's info and is passed to the AI
		// client after Init has run.
		playerName = playerChar.GetComponent<CollidePlayer>().playerInfo.GetName();
		Debug.Log("player name: " + playerName);
		battleAICI.SetPlayerName(playerName);
		// Replaces any object assigned to this public field in the inspector with the scene object
		// named GlobalAudio.
		GlobalAudio = GameObject.Find("GlobalAudio");
	}
	void OnApplicationQuit()
	{
		battleAICI.OnApplicationQuit();
	}
	// Update is called once per frame
	void Update () //so far it's only tested for horizontal and vertical movement
	{
		// Each direction handler follows the same steps. It finds the square one gridSize away and
		// casts a ray down from y = 50 over 100 units to read its terrain height. TerrainHeightDif
		// sets the move flag, and AnyObjects gets the flag by ref along with a direction (x, z in
		// −1..1) so it can change it. Then the battle-bound check runs. Only if the flag is still
		// true does the move happen, a point get spent, and TurnChanger run.
		if (Input.GetButtonDown("Forward") && battleInProgress && playerTurn && myTurnPoints > 0) 
		{	Debug.Log(keyTurnArray[myTurn] + " moves forward");
			// Only non-player combatants get a sidebar line from GotSomethingToSay, and only for
			// forward moves.
			if (keyTurnArray[myTurn] != "Player")
			{	playerChar.GetComponent<DrawBattleIcons>().AddSidebarText(GotSomethingToSay(keyTurnArray[myTurn], "moveForward", string.Empty), keyTurnArray[myTurn]);
			}		
			// The combatant's current position is found by its tag each press. This assumes every
			// entry in keyTurnArray is a tag that exactly one active object carries.
			Vector3 testForward = GameObject.FindWithTag(keyTurnArray[myTurn]).transform.position;			
			testForward.z += gridSize; 
			Physics.Raycast(new Vector3(testForward.x, 50.0f, testForward.z), Vector3.down, out terrainHit, 100.0f, MouseMask.value);
			terrainHeight = terrainHit.point.y;
			Debug.Log("height = " + terrainHeight);
			canMove = TerrainHeightDif("zPlus", keyTurnArray[myTurn]); //can't use TerrainHeightDif()==1, becauses that should only tell if there's a too high in terrain
			AnyObjects(keyTurnArray[myTurn], 0, 1, testForward, ref canMove, "Movement");
			// Going past 5.3 units from the battle centre does not move the combatant. It raises
			// the flee option in DrawBattleIcons and blocks the step. Example: with
			// originalPosition.z = 0, a combatant at z = 4.5 tests 6.0 and is stopped.
			if (testForward.z > originalPosition.z + 5.3f) {
				playerChar.GetComponent<DrawBattleIcons>().ChangeFlee(true);
				canMove = false;
			}
			if (canMove == true)
			{	playerChar.GetComponent<DrawBattleIcons>().MovePlayerForward(keyTurnArray[myTurn], gridSize, cameraMode, terrainHeight);
				myTurnPoints--; //this is put in here so that they don't lose turn points if they don't change
				// Writes the reduced count back to the combatant's stored info, so that info
				// matches myTurnPoints.
				ChangeMovePoints(ref myTurnPoints);						
				TurnChanger(myTurn);
			}
			else
			{	Debug.Log("Can't move there!");
			}
		}
		// Same as forward, with z reduced by gridSize. The lower bound is originalPosition.z −
		// 5.3, and no sidebar line is added.
		if (Input.GetButtonDown("Back") && battleInProgress && playerTurn && myTurnPoints > 0) 
		{	Vector3 testBackward = GameObject.FindWithTag(keyTurnArray[myTurn]).transform.position;
			testBackward.z -= gridSize;
			Physics.Raycast(new Vector3(testBackward.x, 50.0f, testBackward.z), Vector3.down, out terrainHit, 100.0f, MouseMask.value);
			terrainHeight = terrainHit.point.y;
			Debug.Log("height = " + terrainHeight);
			canMove = TerrainHeightDif("zMinus", keyTurnArray[myTurn]); //can't use TerrainHeightDif()==1, becauses that should only tell if there's a too high in terrain
			AnyObjects(keyTurnArray[myTurn], 0, -1, testBackward, ref canMove, "Movement");
			if (testBackward.z < originalPosition.z - 5.3f) {
				playerChar.GetComponent<DrawBattleIcons>().ChangeFlee(true);
				canMove = false;
			}
			if (canMove == true)
			{	playerChar.GetComponent<DrawBattleIcons>().MovePlayerBackward(keyTurnArray[myTurn], gridSize, cameraMode, terrainHeight);
				myTurnPoints--; //this is put in here so that they don't lose turn points if they don't change
				ChangeMovePoints(ref myTurnPoints);						
				TurnChanger(myTurn);
			}
			else
			{	Debug.Log("Can't move there!");	
			}
		}
		// Left and right keep their result in a local flag instead of the canMove field, so these
		// two keys leave the field unchanged.
		if (Input.GetButtonDown("Left") && battleInProgress && playerTurn && myTurnPoints > 0) 
		{	Vector3 testLeft = GameObject.FindWithTag(keyTurnArray[myTurn]).transform.position;
			testLeft.x -= gridSize;
			Physics.Raycast(new Vector3(testLeft.x, 50.0f, testLeft.z), Vector3.down, out terrainHit, 100.0f, MouseMask.value);
			terrainHeight = terrainHit.point.y;
			Debug.Log("height = " + terrainHeight);
			bool canMoveLeft = TerrainHeightDif("xMinus", keyTurnArray[myTurn]); //can't use TerrainHeightDif()==1, becauses that should only tell if there's a too high in terrain
			AnyObjects(keyTurnArray[myTurn], -1, 0, testLeft, ref canMoveLeft, "Movement");
			if (testLeft.x < originalPosition.x - 5.3f) {
				playerChar.GetComponent<DrawBattleIcons>().ChangeFlee(true);
				canMoveLeft = false;
			}
			if (canMoveLeft == true)
			{	playerChar.GetComponent<DrawBattleIcons>().MovePlayerLeft(keyTurnArray[myTurn], gridSize, cameraMode, terrainHeight);
				myTurnPoints--; //this is put in here so that they don't lose turn points if they don't change
				ChangeMovePoints( ref myTurnPoints);						
				TurnChanger(myTurn);
			}
			else
			{	Debug.Log("Can't move there!");	
			}
		}
		// Same as left, with x increased by gridSize. The bound is originalPosition.x + 5.3.
		if (Input.GetButtonDown("Right") && battleInProgress && playerTurn && myTurnPoints > 0) 
		{	Vector3 testRight = GameObject.FindWithTag(keyTurnArray[myTurn]).transform.position;
			testRight.x += gridSize;
			Physics.Raycast(new Vector3(testRight.x, 50.0f, testRight.z), Vector3.down, out terrainHit, 100.0f, MouseMask.value);
			terrainHeight = terrainHit.point.y;
			Debug.Log("height = " + terrainHeight);
			bool canMoveRight = TerrainHeightDif("xPlus", keyTurnArray[myTurn]); //can't use TerrainHeightDif()==1, becauses that should only tell if there's a too high in terrain
			AnyObjects(keyTurnArray[myTurn], 1, 0, testRight, ref canMoveRight, "Movement");
			if (testRight.x > originalPosition.x + 5.3f) {
				playerChar.GetComponent<DrawBattleIcons>().ChangeFlee(true);
				canMoveRight = false;
			}
			if (canMoveRight == true)
			{	playerChar.GetComponent<DrawBattleIcons>().MovePlayerRight(keyTurnArray[myTurn], gridSize, cameraMode, terrainHeight);
				myTurnPoints--; //this is put in here so that they don't lose turn points if they don't change
				ChangeMovePoints( ref myTurnPoints);						
				TurnChanger(myTurn);
			}
			else
			{	Debug.Log("Can't move there!");	
			}			
		}		
	}	
	/// <summary>
	/// btlBeginType is passed unchanged to the opening camera coroutine. btlSentFrom is stored in
	/// btlFrom for later use. The order of steps matters: party and enemy arrays are filled before
	/// the collision, poison and turn-order loops read them. battleInProgress is set only after the
	/// turn arrays exist.
	/// </summary>
	public void BeginBattle(string enemyTag, Vector3 battlePosition, string btlBeginType = "", string btlSentFrom = "")
	{	btlFrom = btlSentFrom; //this is for running from battle later
		canMove = true;
		playerChar.GetComponent<Animator>().SetFloat("Speed", 0); //for some reason, the player can get stuck moving left
		((Behaviour) playerChar.GetComponent("BotControlScript")).enabled = false; //The player's client is disabled, and only this BattleClass is active					
		// Freezing position on all axes as well as rotation keeps physics from moving the player
		// during battle. Moves go through DrawBattleIcons instead.
		playerChar.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;						
		playerChar.GetComponent<CollidePlayer>().ChangeInCombat(true);
		playerChar.transform.rotation = Quaternion.Euler(0, 0, 0);
		originalPosition = battlePosition; 
		playerChar.GetComponent<DrawBattleIcons>().SetOrigPlyrPos(originalPosition);
		mainCam.SetActive(false);
		// The camera rig starts 2 units above the battle centre, facing the same way as the
		// player, who was just turned to rotation zero.
		batCamContainer.transform.position = originalPosition + Vector3.up * 2.0f;
		batCamContainer.transform.rotation = playerChar.transform.rotation;
		battleCam1.SetActive(true);
		if (isPlayingBGM == false) {
			GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndBattleBG", true);
			isPlayingBGM = true;
		}
		
		InParty();
		InEnemyGroup(enemyTag);
		
		// Turns off collisions between every pair of combatants. Each party member ignores the
		// player and every other party member. Each enemy ignores the player, each party member
		// and every other enemy. With 3 and 3, the same pairs are set again on later passes of the
		// outer loop, which has no further effect.
		for (int o = 0; o < partyMember.Length; o++){
			partyMember[o].GetComponent<NPCClientSide>().ChangeRenderEmoticon(false);
			Physics.IgnoreCollision(partyMember[o].GetComponent<CapsuleCollider>().collider, playerChar.GetComponent<CapsuleCollider>().collider); //Attempt to prevent battlers from colliding with each other
			for (int t = 0; t < partyMember.Length; t++){
				if (o != t){Physics.IgnoreCollision(partyMember[o].GetComponent<CapsuleCollider>().collider, partyMember[t].GetComponent<CapsuleCollider>().collider);}
			}
			for (int e = 0; e < allEnemies.Length; e++){
				Physics.IgnoreCollision(allEnemies[e].GetComponent<CapsuleCollider>().collider, playerChar.GetComponent<CapsuleCollider>().collider);
				Physics.IgnoreCollision(allEnemies[e].GetComponent<CapsuleCollider>().collider, partyMember[o].GetComponent<CapsuleCollider>().collider);
				for (int q = 0; q < allEnemies.Length; q++){
					if (e != q){Physics.IgnoreCollision(allEnemies[e].GetComponent<CapsuleCollider>().collider, allEnemies[q].GetComponent<CapsuleCollider>().collider);}
				}
			}
		}
		// Poison costs a flat 5 HP once, when the battle begins. For example, 12 HP becomes 7.
		// Nothing here keeps the result from going below zero.
		bool isPoisoned = playerChar.GetComponent<CollidePlayer>().playerInfo.GetCurrentPoisonEffect();
		if (isPoisoned == true) {
			int curHP = playerChar.GetComponent<CollidePlayer>().playerInfo.GetCurrentHP();
			curHP = curHP - 5;
			playerChar.GetComponent<CollidePlayer>().playerInfo.ChangeCurrentHP(curHP);
		}
		for (int n = 0; n < currentPartyTags.Length; n++){
			isPoisoned = partyMember[n].GetComponent<NPCClientSide>().charInfo.GetCurrentPoisonEffect();
			if (isPoisoned == true) {
				int curHP = partyMember[n].GetComponent<NPCClientSide>().charInfo.GetCurrentHP();
				curHP = curHP - 5;
				partyMember[n].GetComponent<NPCClientSide>().charInfo.ChangeCurrentHP(curHP);
			}
			// Each NPC's previous attack is cleared so nothing from an earlier battle carries into
			// this one. The player's previous attack is not reset here.
			partyMember[n].GetComponent<NPCClientSide>().charInfo.ChangePreviousAttack(string.Empty);
		}
		for (int m = 0; m < currentEnemyTags.Length; m++){
			isPoisoned = allEnemies[m].GetComponent<NPCClientSide>().charInfo.GetCurrentPoisonEffect();
			if (isPoisoned == true) {
				int curHP = allEnemies[m].GetComponent<NPCClientSide>().charInfo.GetCurrentHP();
				curHP = curHP - 5;
				allEnemies[m].GetComponent<NPCClientSide>().charInfo.ChangeCurrentHP(curHP);
			}
			allEnemies[m].GetComponent<NPCClientSide>().charInfo.ChangePreviousAttack(string.Empty);
		}
		
		// The player, plus every party and enemy slot. With three of each that is 7, and it sets
		// the size of both turn arrays.
		int totlNumCombat = 1 + currentPartyTags.Length + currentEnemyTags.Length; //number of battlers
		valueTurnArray = new int[totlNumCombat];
		keyTurnArray = new string[totlNumCombat];
		Debug.Log("total number of combatants: " + totlNumCombat);
		
		// Index 0 is the player, 1..3 the party, and the rest the enemies. Each score is speed
		// plus a random 0–9.
		valueTurnArray[0] = playerChar.GetComponent<CollidePlayer>().playerInfo.GetSpeed();
		turnMod = rnd.Next(0,10); //add some randomness
		valueTurnArray[0] += turnMod; //add some randomness
		keyTurnArray[0] = playerChar.tag;
		int z = 1;
		for (int a = 0; a < currentPartyTags.Length; a++){
			valueTurnArray[z] = partyMember[a].GetComponent<NPCClientSide>().charInfo.GetSpeed();
			turnMod = rnd.Next(0,10); //add some randomness
			valueTurnArray[z] += turnMod; //add some randomness
			keyTurnArray[z] = partyMember[a].tag;
			z++;
		}
		for (int b = 0; b < currentEnemyTags.Length; b++){
			valueTurnArray[z] = allEnemies[b].GetComponent<NPCClientSide>().charInfo.GetSpeed();
			turnMod = rnd.Next(0,10); //add some randomness
			valueTurnArray[z] += turnMod; //add some randomness
			keyTurnArray[z] = allEnemies[b].tag;
			z++;
		}
		// Array.Sort orders valueTurnArray ascending and moves keyTurnArray entries to match.
		// Reversing both then gives a descending order with pairs kept together. Example: values
		// [13, 8, 15] with keys [Player, pFighter, eX] sort to [8, 13, 15]/[pFighter, Player, eX],
		// then become [15, 13, 8]/[eX, Player, pFighter]. Ties have no guaranteed order.
		Array.Sort(valueTurnArray, keyTurnArray); //put lowest first
		Array.Reverse(keyTurnArray); //Now highest is first
		Array.Reverse(valueTurnArray);
		for (int d = 0; d < keyTurnArray.Length; d++) {
			Debug.Log("key" + d + ": " + keyTurnArray[d] + ", value" + d + ": " + valueTurnArray[d]);
		}
		// Turn icons start at index 0, the fastest combatant.
		playerChar.GetComponent<DrawBattleIcons>().SetBattleIcons(ref valueTurnArray, ref keyTurnArray, 0);
		playerChar.GetComponent<DrawBattleIcons>().DrawBattle(true, playerChar.tag, currentPartyTags, currentEnemyTags);
		battleInProgress = true;
		// A first combatant whose tag starts with "e" is treated as an enemy. The rig then moves
		// to 4 units up and 7.5 units (five squares) back on z from the centre, over 2 seconds.
		// The look direction is (0, −4, 7.5) normalised, about (0, −0.47, 0.88): forward and down
		// toward the centre.
		if (keyTurnArray[0].Substring(0,1) == "e") {
			StartCoroutine(PauseForOrigAni2(1, batCamContainer.transform, batCamContainer.transform.position, 
				originalPosition + 4*Vector3.up - new Vector3(0,0,(gridSize*5)), batCamContainer.transform.rotation, 
				Quaternion.LookRotation((originalPosition - (originalPosition + 4*Vector3.up - new Vector3(0,0,(gridSize*5)))).normalized), 2.0f, btlBeginType));
		}
		else {
			// Otherwise the rig goes above the first combatant (its x, its y + 4) at the same z,
			// 7.5 behind the centre. It uses the same look direction, over 1 second.
			StartCoroutine(PauseForOrigAni2(1, batCamContainer.transform, batCamContainer.transform.position, 
				new Vector3(GameObject.FindWithTag(keyTurnArray[0]).transform.position.x, GameObject.FindWithTag(keyTurnArray[0]).transform.position.y + 4*Vector3.up.y, originalPosition.z - 5*gridSize), 
				batCamContainer.transform.rotation, Quaternion.LookRotation((originalPosition - (originalPosition + 4*Vector3.up - new Vector3(0,0,(gridSize*5)))).normalized), 1.0f, btlBeginType));
		}
		
		// These help lines are added to the sidebar every time a battle begins, ending with a
		// blank spacer line.
		playerChar.GetComponent<DrawBattleIcons>().AddSidebarText("[Use movement keys to move, and menu to attack, cast spells, etc.]", "default");
		playerChar.GetComponent<DrawBattleIcons>().AddSidebarText("[Icons in lower right indicate turn order, current turn, and turn points remaining.]", "default");
		playerChar.GetComponent<DrawBattleIcons>().AddSidebarText("[When asked to click on a target, click on the target's square, not the target itself.]", "default");
		playerChar.GetComponent<DrawBattleIcons>().AddSidebarText(" ", "default");
		return;
	}
	/// <summary>
	/// The parameter has the same name as the field and hides it. Callers pass the field by ref,
	/// and the value is only read. The current combatant is found by tag, and its stored move
	/// points are updated.
	/// </summary>
	void ChangeMovePoints(ref int myTurnPoints)
	{	GameObject curChar = GameObject.FindWithTag(keyTurnArray[myTurn]);
		// The "Player" tag holds its data on CollidePlayer. Every other combatant is expected to
		// carry NPCClientSide.
		if (keyTurnArray[myTurn] == "Player") {
			curChar.GetComponent<CollidePlayer>().playerInfo.ChangeCurrentMovePoints(myTurnPoints);
		}
		else {
			curChar.GetComponent<NPCClientSide>().charInfo.ChangeCurrentMovePoints(myTurnPoints);
		}
		return;
	}
}
