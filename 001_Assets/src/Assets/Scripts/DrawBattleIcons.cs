/*
 * Draws the turn-based battle HUD with Unity's immediate-mode GUI and keeps an 8×8 grid of
 * spotlight clones in step with where each combatant stands. DrawBattle places the player, party
 * and enemies on cells from their two-character start codes, lights the occupied squares and
 * registers them as obstacles on the Player object's BattleClass; the Move* and MoveAI* methods
 * then shift one combatant a cell and update the light, the stored grid index and the obstacle
 * mark together. OnGUI reads flags set through the public setters, draws the action buttons, turn
 * order, sidebar and portraits, and turns a click on the mouse-lit square into a target tag handed
 * to BattleClass. The grid index fields and the hovered-square state (litByMouse with wasLit,
 * wasLitBy and wasFilteredBy) are shared by the lighting, movement and click code. Start must run
 * before DrawBattle, since it creates the spot clones that DrawBattle positions.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Unity calls Start once and OnGUI for every GUI event (layout, repaint, input), so OnGUI code can
/// run several times per frame; the public methods only set state that the next OnGUI pass reads.
/// </summary>
public class DrawBattleIcons : MonoBehaviour {
	/// <summary>
	/// Only the width and height constants feed the button rectangles built in Start and
	/// ResetDrawBattleIcons; CAST SPELL and END TURN share the 190-pixel width.
	/// </summary>
	const int button1Height = 40;
	const int button1Width = 140;
	const int button1HOffset = 170;
	const int button1WOffset = 380;
	const int button2Height = 40;
	const int button2Width = 85;
	const int button2HOffset = 120;
	const int button2WOffset = 380;
	const int button3Height = 40;
	const int button3Width = 190;
	const int button3HOffset = 70;
	const int button3WOffset = 380;
	const int button4Height = 40;
	const int button4Width = 190;
	const int button4HOffset = 70;
	const int button4WOffset = 380;
	GameObject battleContainer;
	GameObject player1,enemy1;
	GameObject gridProjector;
	GameObject spotParty1, spotEnemy1;
	GameObject spotMovement;
	/// <summary>
	/// Parallel arrays: index i of partyMember, spotParty, currentPartyGridx and currentPartyGridz
	/// all describe the same party member. DrawBattle resizes them to the number of party tags, so
	/// the initial length of 4 is only a default.
	/// </summary>
	GameObject[] spotParty = new GameObject[4];
	GameObject[] partyMember = new GameObject[4];
	int[] currentPartyGridx = new int[4];
	int[] currentPartyGridz = new int[4];
	/// <summary>
	/// Enemy counterparts of the party arrays, kept in the same index order as the enemy tags
	/// passed to DrawBattle.
	/// </summary>
	GameObject[] spotEnemy = new GameObject[4];
	GameObject[] enemyMember = new GameObject[4];
	int[] currentEnemyGridx = new int[4];
	int[] currentEnemyGridz = new int[4];
	int numInParty;
	RaycastHit terrainHit;
	bool btlStartAmbush = false;
	bool inWorldIconsOn = true;
	bool battleOn = false;
	bool bndYFigured = false;
	bool iconOn = true;
	bool closeIn = false;
	bool farAway = false;
	bool drawButton = true;
	float boxHeight = 200;
	float boxWidth = 1024;
	bool hoveringRange = false;
	bool displayingMovement = false;
	bool attackClicked = false;
	bool attackFailed = false;
	bool attackSucceeds = false;
	bool fleeing = false;
	float timerAttackBox = 0;
	float timerSpellBox = 0;
	float timerItemBox = 0;
	bool spellClicked = false;
	bool showSpellInfoClick = false;
	bool spellFailed = false;
	bool spellSucceeds = false;
	bool MPFailed = false;
	bool spellWithRange = false;
	bool itemClicked = false;
	bool showItemInfoClick = false;
	bool itemFailed = false;
	bool itemSucceeds = false;
	bool itemWithRange = false;
	float gridSize = 1.5f;
	/// <summary>
	/// xPoint and zPoint translate the letter and digit of a start code into a column and row
	/// index; the float tables give each index's offset from originalPosition. Cells are gridSize
	/// (1.5) apart and centred on the origin: index 0 is -3.5 × 1.5 = -5.25 and index 7 is +5.25,
	/// so the board spans -6 to +6 on each axis.
	/// </summary>
	string[] xPoint = new string [8] {"A", "B", "C", "D", "E", "F", "G", "H"};
	float[] xPointFloat = new float [8] {-5.25f, -3.75f, -2.25f, -0.75f, 0.75f, 2.25f, 3.75f, 5.25f};
	string[] zPoint = new string [8] {"1", "2", "3", "4", "5", "6", "7", "8"};
	float[] zPointFloat = new float [8] {-5.25f, -3.75f, -2.25f, -0.75f, 0.75f, 2.25f, 3.75f, 5.25f};
	GameObject[,] refSpots = new GameObject[8,8];
	Vector3 originalPosition;
	Vector3 tempCameraPos;
	Vector3 tempRotation;
	Vector3 tempPosition,tempPosition2;
	/// <summary>
	/// Eight turn-order slots, one per combatant, laid out in a row inside the turn-order GUI
	/// group.
	/// </summary>
	Rect[] rectIcon = new Rect[8];
	Rect[] rectButtons = new Rect[4];
	string[] keyCombatantIcons = new string[4];
	Texture2D[] valueCombatantIcons = new Texture2D[4];
	int currentPlayerGridx,currentPlayerGridz;
	/// <summary>
	/// Combatant tags in turn order, copied from SetBattleIcons. A tag whose first character is "e"
	/// marks an enemy turn, which hides the player's action buttons in OnGUI.
	/// </summary>
	string[] tempKeyTurnArray = new string[4];
	Texture2D[] combatantIcons = new Texture2D[4];
	/// <summary>
	/// Index into tempKeyTurnArray and rectIcon for the combatant whose turn it is.
	/// </summary>
	int myTurn;
	string turnRemain = string.Empty;
	/// <summary>
	/// Floating-text state for DrawIcons: tinyAttackText switches it on, tinyDamage is the signed
	/// HP change and tinyPosHP says whether an HP change should be shown rather than a status word.
	/// </summary>
	bool tinyAttackText = false;
	int tinyDamage = 0;
	bool tinyPosHP = false;
	bool tinyAttackPlayerText = false;
	int tinyPlayerDamage = 0;
	public Texture2D playerIcon;
	public Texture2D enemyIcon;
	public Texture2D gridIcon;
	public Texture2D personalIcon;
	public Texture2D whiteFill;
	public Texture2D turnArrow;
	public Texture2D myLightCookie;
	public Texture2D myOrigCookie;
	public Texture2D poisonIcon;
	public Texture2D sidebarBox;
	public Texture2D whiteNinety;
	public Texture2D white;
	public Texture2D battleBoxBottom;
	public Texture2D battleBoxBottom2;
	public Texture2D battleBoxBottom4;
	public Texture2D battleBoxBottom5;
	public Texture2D battleBoxBottom6;
	string sidebarText;
	string sidebarTextH;
	int sidebarNumLines = 0;
	int sidebarNumLinesH = 0;
	bool drawPoisonIcon;
	float iconSize;
	
	Vector3 offset = new Vector3(0.0f, 0.75f, 0.0f);
	
	float previousYSize;
	float xAdjust;
	/// <summary>
	/// Scratch fields: BeenDamagedTag picks which combatant gets the floating text and BeenDoneToMe
	/// is the word shown, or "Hover" for a plain stats popup.
	/// </summary>
	string BeenDamagedTag;
	string BeenDoneToMe;
	/// <summary>
	/// Filled by GetCharInfo and overwritten on each call, so every read must follow the
	/// GetCharInfo call for the character it describes.
	/// </summary>
	string myName;
	int myHP,myMaxHP,myMP,myMaxMP;
	bool myPoison;
	Transform target;
	Vector3 tempPixelPosition;
	/// <summary>
	/// One spotlight clone per board cell, indexed [x column, z row]. Whether a clone is active and
	/// what colour and cookie it carries show the square's state: blue for party or movement, red
	/// for enemies or attack range, green for spells, white for the mouse.
	/// </summary>
	GameObject[,] newSpot = new GameObject[8,8];
	GameObject theLight;
	/// <summary>
	/// Snapshot of which spots were active, written by ActivatingAllLights(false) and replayed by
	/// ActivatingAllLights(true).
	/// </summary>
	bool[,] lightActive = new bool [8,8];
	Vector3 center;
	Vector3 centerPlus;
	Vector3 currentCenter;
	float heightFromCenter;
	/// <summary>
	/// Column (x) and row (in y) of the square under the mouse; x of -1 means no square is hovered,
	/// which no grid index can match in the click code.
	/// </summary>
	Vector2 litByMouse = new Vector2(-1,-1);
	Transform currentCam;
	Camera cam;
	Bounds bounds, currentBounds;
	
	public GUIStyle tinyTextStyle;
	public GUIStyle whiteBGStyle;
	public GUIStyle whiteTextStyle;
	public GUIStyle NoBFTextStyle;
	public GUIStyle sideTextStyle;
	public GUIStyle returnBtnStyle;
	public GUIStyle demoTextStyle;
	public GUIStyle boxStyle;
	public GUISkin battleSkin;
	
	Color tempbgcolor;
	
	public int hSliderValue = 0;
	public int hSliderValue1 = 0;
	public int hSliderValue2 = 0;
	public int hSliderValue3 = 0;
	public int hSliderValue4 = 0;
	public int hSliderValueTemp = 0;
	public int hSliderValue1Temp = 0;
	public int hSliderValue2Temp = 0;
	public int hSliderValue3Temp = 0;
	public int hSliderValue4Temp = 0;
	
	/// <summary>
	/// Saved look of the hovered square before it turned white: exiting requests a restore, wasLit
	/// is 1 if the spot was on and -1 if it was off, and wasLitBy/wasFilteredBy hold the colour and
	/// cookie to put back.
	/// </summary>
	bool exiting = false;
	Color wasLitBy;
	int wasLit = -1;
	Texture wasFilteredBy;
	
	public LayerMask MouseMask;
	
	public Texture2D iconFighter;
	public Texture2D iconHealer;
	public Texture2D iconThief;
	public Texture2D iconBard;
	public GameObject GlobalAudio;
	
	Vector3 npcPosition;
	public Texture2D maxHealthBar;
	public Texture2D curHealthBar;
	bool isDrawingEffects = false;
	
	// Use this for initialization
	void Start () {
		// Needs a "battleCamContainer" object with a child named BattleCamera1 and objects tagged
		// "battleGrid", "battleSpotParty" and "battleSpotEnemy"; FindWithTag returns null when no
		// object carries the tag, and the member accesses that follow would then throw.
		battleContainer = GameObject.FindWithTag("battleCamContainer");
		currentCam = battleContainer.transform.Find("BattleCamera1");
		cam = (currentCam.GetComponent("Camera")) as Camera;
		gridProjector = GameObject.FindWithTag("battleGrid");
		spotParty1 = GameObject.FindWithTag("battleSpotParty");
		spotEnemy1 = GameObject.FindWithTag("battleSpotEnemy");
		GlobalAudio = GameObject.Find("GlobalAudio");
		// Builds the 64 grid spots by cloning the party spot template; each clone starts green and
		// hidden until DrawBattle positions and lights it.
		for (int j=0;j<8;j++) {
			for (int k=0;k<8;k++) {
				newSpot[j,k] = Instantiate(spotParty1, spotParty1.transform.position, spotParty1.transform.rotation) as GameObject;
				newSpot[j,k].light.color = Color.green;
				newSpot[j,k].SetActive(false);
			}
		}
		// The projector and both templates are hidden until a battle starts; ResetDrawBattleIcons
		// clones the same template again later, so it must not be destroyed.
		gridProjector.SetActive(false);
		spotParty1.SetActive(false);
		spotEnemy1.SetActive(false);
		//Generate a light for spot
		theLight = new GameObject("The Light");
		theLight.AddComponent<Light>();
		Color lightColor = new Color32(0,4,254,255);
		theLight.light.color = lightColor;
		theLight.transform.position = spotParty1.transform.position;
		
		// Slots step 60 pixels to the right from x = 60, all 50×50 at y = 200 inside the
		// turn-order group.
		rectIcon[0] = new Rect(60,200,50,50);
		rectIcon[1] = new Rect(120,200,50,50);
		rectIcon[2] = new Rect(180,200,50,50);
		rectIcon[3] = new Rect(240,200,50,50);
		rectIcon[4] = new Rect(300,200,50,50);
		rectIcon[5] = new Rect(360,200,50,50);
		rectIcon[6] = new Rect(420,200,50,50);
		rectIcon[7] = new Rect(480,200,50,50);
		
		Debug.Log("screen width is " + Screen.width +"; screen height is " + Screen.height);
		
		// Wider screens spread the buttons further apart: ITEM starts at 220 instead of 180, CAST
		// SPELL at 400 instead of 305, END TURN at 680 instead of 535.
		if (Screen.width > 1500) {
			rectButtons[0] = new Rect(0,200,button1Width,button1Height);
			rectButtons[1] = new Rect(220,200,button2Width,button2Height);
			rectButtons[2] = new Rect(400,200,button3Width,button3Height);
			rectButtons[3] = new Rect(680,200,button4Width,button4Height);
		}
		else {
			rectButtons[0] = new Rect(0,200,button1Width,button1Height);
			rectButtons[1] = new Rect(180,200,button2Width,button2Height);
			rectButtons[2] = new Rect(305,200,button3Width,button3Height);
			rectButtons[3] = new Rect(535,200,button4Width,button4Height);
		}
		
		player1 = GameObject.FindWithTag("Player");
	
		hSliderValue1 = 10;
		hSliderValue2 = 10;
		hSliderValue3 = 10;
		hSliderValue4 = 10;
		
		hSliderValue1Temp = 10;
		hSliderValue2Temp = 10;
		hSliderValue3Temp = 10;
		hSliderValue4Temp = 10;
		
		
	}
	
	// Update is called once per frame
	void Update () {
	}
	void  OnGUI() {
		GUI.skin = battleSkin;
		
		// Nothing is drawn until DrawBattle(true) sets battleOn.
		if (battleOn) {
			// Restores the square left by the mouse only if exiting was raised since the last
			// pass; the call clears exiting either way.
			ResetLights("MouseLit");
		    //Then, let's see which icon to use for each combatant
			if (inWorldIconsOn) {
				// Every combatant gets a head icon or floating text each GUI event; DrawIcons
				// returns at once when iconOn is false.
				DrawIcons(ref player1, ref player1.GetComponent<CollidePlayer>().myIcon, 0);
				for (int i=0;i<partyMember.Length;i++) {
					DrawIcons(ref partyMember[i],ref partyMember[i].GetComponent<NPCClientSide>().myIcon, 0);
				}
				for (int j=0;j<enemyMember.Length;j++) {
					DrawIcons(ref enemyMember[j],ref enemyMember[j].GetComponent<NPCClientSide>().myIcon, 0);
				}
			}

			// The action panel exists only in the far camera view and not when closeIn is set.
			// LightMousedSquare runs first so that litByMouse holds the current square before any
			// click below is resolved.
			if (farAway && !closeIn) {
				LightMousedSquare();
				if (tempKeyTurnArray[myTurn].Substring(0,1)!="e") {
						// Rectangles inside a group are relative to its corner, and
						// Event.current.mousePosition is group-relative too, so rectButtons can be
						// tested against the mouse directly. With the group at y = Screen.height -
						// 280 and buttons at y = 200, the buttons sit 80 pixels above the bottom
						// edge.
						GUI.BeginGroup(new Rect(100,Screen.height-280,1200,280));
					
					// DrawIcons leaves the background alpha at 0, so it is set back to 1 here or
					// the buttons would be drawn without a background.
					tempbgcolor = GUI.backgroundColor;
					tempbgcolor.a = 1;
					GUI.backgroundColor = tempbgcolor;
					if (GUI.Button (rectButtons[0] ,"ATTACK")) {
						attackClicked = true;
						attackFailed = false;
						attackSucceeds = false;
						Debug.Log("attackFailed: "+attackFailed+" timerAttack: "+timerAttackBox);
					}
					if (GUI.Button (rectButtons[1] ,"ITEM")) {
						itemClicked = true;
					}
					if (GUI.Button (rectButtons[2] ,"CAST SPELL")) {
						spellClicked = true;
					}
					if (GUI.Button (rectButtons[3] ,"END TURN")) {
						player1.GetComponent<BattleClass>().EndTurn();
						Debug.Log("End Turn");
					}
					
					// Hovering ATTACK asks BattleClass to show weapon range and sets
					// hoveringRange, which stops the movement range being redrawn further down;
					// displayingMovement is cleared so movement shows again once the mouse leaves.
					if (rectButtons[0].Contains(Event.current.mousePosition)) {
						player1.GetComponent<BattleClass>().AttackHover(tempKeyTurnArray[myTurn]);
						hoveringRange = true;
						displayingMovement = false;
						timerAttackBox = 0;
						// Every tooltip is placed from the button's centre. ATTACK at
						// (0,200,140,40) has its centre at (70,220), so the box lands at x = 70 -
						// 75 = -5, y = 220 - 20 - 150 = 50 and the label at (0,70).
						GUI.DrawTexture(new Rect(rectButtons[0].center.x-75,rectButtons[0].center.y-(rectButtons[0].height*0.5f)-150,256,128),battleBoxBottom);
						GUI.Label(new Rect(rectButtons[0].center.x-70,rectButtons[0].center.y-(rectButtons[0].height*0.5f)-130,140,90),"Click to attack;\nweapon range\nshown on grid");
					}
					else {
						hoveringRange = false;
						if (Event.current.type == EventType.Repaint) timerAttackBox += Time.deltaTime;	// once a frame: OnGUI runs for each GUI event
					}
					
					// Hovering ITEM cancels a pending attack and pushes timerAttackBox past 5 so
					// that any attack message disappears at once.
					if (rectButtons[1].Contains(Event.current.mousePosition) && !itemClicked) {
						GUI.DrawTexture(new Rect(rectButtons[1].center.x-75,rectButtons[1].center.y-(rectButtons[1].height*0.5f)-150,256,128),battleBoxBottom);
						GUI.Label(new Rect(rectButtons[1].center.x-70,rectButtons[1].center.y-(rectButtons[1].height*0.5f)-130,140,90),"Click for list\nof items");
						timerItemBox = 0;
						attackClicked = false;
						timerAttackBox = 5.1f;
					}
					else {
						if (Event.current.type == EventType.Repaint) timerItemBox += Time.deltaTime;
					}
					
					// Hovering CAST SPELL cancels a pending attack the same way and clears an old
					// spell failure.
					if (rectButtons[2].Contains(Event.current.mousePosition) && !spellClicked) {
						GUI.DrawTexture(new Rect(rectButtons[2].center.x-75,rectButtons[2].center.y-(rectButtons[2].height*0.5f)-150,256,128),battleBoxBottom);
						GUI.Label(new Rect(rectButtons[2].center.x-70,rectButtons[2].center.y-(rectButtons[2].height*0.5f)-130,140,90),"Click for list\nof spells");
						attackClicked = false;
						timerAttackBox = 5.1f;
						timerSpellBox = 0;
						spellFailed = false;
					}
					else {
						if (Event.current.type == EventType.Repaint) timerSpellBox += Time.deltaTime;
					}
					
					// Attack messages stay up only while timerAttackBox is under 5 seconds; the
					// timer runs only on repaint passes while the mouse is off ATTACK.
					if (attackClicked && timerAttackBox < 5) {
						GUI.DrawTexture(new Rect(rectButtons[0].center.x - 75,rectButtons[0].center.y-(rectButtons[0].height*0.5f)-150,256,128),battleBoxBottom);
						GUI.Label(new Rect(rectButtons[0].center.x - 70,rectButtons[0].center.y-(rectButtons[0].height*0.5f)-130,140,90),"Click on enemy\nyou wish\n to attack");
					}
					// Once the 5 seconds pass, the failure flag is dropped, so a later timer reset
					// cannot bring the old message back.
					if (attackFailed && timerAttackBox < 5) {
						GUI.DrawTexture(new Rect(rectButtons[0].center.x - 75,rectButtons[0].center.y-(rectButtons[0].height*0.5f)-150,256,128),battleBoxBottom);
						GUI.Label(new Rect(rectButtons[0].center.x - 70,rectButtons[0].center.y-(rectButtons[0].height*0.5f)-130,140,90),"Can't attack that!\nTry again.");
					}
					else if (attackFailed) {
						attackFailed = false;
					}
				
					// The success box has no timer; attackSucceeds stays set until ATTACK is
					// clicked again or ResetDrawBattleIcons runs.
					if (attackSucceeds) {
						GUI.DrawTexture(new Rect(rectButtons[0].center.x - 75,rectButtons[0].center.y-(rectButtons[0].height*0.5f)-150,256,128),battleBoxBottom);
						GUI.Label(new Rect(rectButtons[0].center.x - 70,rectButtons[0].center.y-(rectButtons[0].height*0.5f)-130,140,90),"Success!");
					}
				
					// GetMouseButtonDown stays true for the whole frame while OnGUI may run
					// several times; clearing attackClicked in both branches makes the click
					// resolve only once.
					if (Input.GetMouseButtonDown (0)  && attackClicked) {
						Debug.Log ("Lit: "+litByMouse.x+", "+litByMouse.y);
						//return GameObject named whatever, based on vector
						string hitTag = string.Empty;
						if (currentPlayerGridx == (int)litByMouse.x && currentPlayerGridz == (int)litByMouse.y ) {
							hitTag = "Player";
						}
						for (int i=0;i<partyMember.Length;i++) {
							if (currentPartyGridx[i] == (int)litByMouse.x && currentPartyGridz[i] == (int)litByMouse.y ) {
								hitTag = partyMember[i].tag;
							}
						}
						for (int j=0;j<enemyMember.Length;j++) {
							if (currentEnemyGridx[j] == (int)litByMouse.x && currentEnemyGridz[j] == (int)litByMouse.y ) {
								hitTag = enemyMember[j].tag;
								Debug.Log("hitTag is "+hitTag);
							}
						}
						if (hitTag != string.Empty) {
							// Any occupied square, party members included, is passed on as a
							// target; only an empty square fails here.
							player1.GetComponent<BattleClass>().Attack(tempKeyTurnArray[myTurn], hitTag);
							attackClicked = false;
						}
						else {
							Debug.Log("Can't attack there (DBI section)!");
							ChangeAttackStatus("AttackFailed");
							attackClicked = false;
						}
					}
					// Target prompt for a chosen spell, switched on through ShowSpellInfoClick.
					if (showSpellInfoClick) {
						GUI.DrawTexture(new Rect(rectButtons[2].center.x-75,rectButtons[2].center.y-(rectButtons[2].height*0.5f)-150,256,128),battleBoxBottom);
						GUI.Label(new Rect(rectButtons[2].center.x-70,rectButtons[2].center.y-(rectButtons[2].height*0.5f)-130,140,90),"Click on target\nof your spell");
					}
					// A spell failure also clears spellWithRange, so the movement range can be
					// shown again further down.
					if (spellFailed && timerSpellBox < 5) {
						GUI.DrawTexture(new Rect(rectButtons[2].center.x-75,rectButtons[2].center.y-(rectButtons[2].height*0.5f)-150,256,128),battleBoxBottom);
						GUI.Label(new Rect(rectButtons[2].center.x-70,rectButtons[2].center.y-(rectButtons[2].height*0.5f)-130,140,90),"Can't use spell there!\nTry again.");
						spellWithRange = false;
					}
					else if (spellFailed) {
						spellFailed = false;
					}
					if (MPFailed && timerSpellBox < 5) {
						GUI.DrawTexture(new Rect(rectButtons[2].center.x - 75,rectButtons[2].center.y-(rectButtons[2].height*0.5f)-150,256,128),battleBoxBottom);
						GUI.Label(new Rect(rectButtons[2].center.x - 70,rectButtons[2].center.y-(rectButtons[2].height*0.5f)-130,140,90),"Not enough MP!");
						spellWithRange = false;
					}
					else if(MPFailed) {
						MPFailed = false;
					}
		
					if (spellSucceeds) {
						GUI.DrawTexture(new Rect(rectButtons[2].center.x - 75,rectButtons[2].center.y-(rectButtons[2].height*0.5f)-150,256,128),battleBoxBottom);
						GUI.Label(new Rect(rectButtons[2].center.x - 70,rectButtons[2].center.y-(rectButtons[2].height*0.5f)-130,140,90),"Success!");
						spellWithRange = false;
					}
					// Same square-to-tag lookup as for attacks, resolving the spell's target once
					// per click.
					if (Input.GetMouseButtonDown (0) && showSpellInfoClick) {
						Debug.Log ("Lit: "+litByMouse.x+", "+litByMouse.y);
						//return GameObject named whatever, based on vector
						string hitTag = string.Empty;
						if (currentPlayerGridx == (int)litByMouse.x && currentPlayerGridz == (int)litByMouse.y ) {
							hitTag = "Player";
						}
						for (int i=0;i<partyMember.Length;i++) {
							if (currentPartyGridx[i] == (int)litByMouse.x && currentPartyGridz[i] == (int)litByMouse.y ) {
								hitTag = partyMember[i].tag;
							}
						}
						for (int j=0;j<enemyMember.Length;j++) {
							if (currentEnemyGridx[j] == (int)litByMouse.x && currentEnemyGridz[j] == (int)litByMouse.y ) {
								hitTag = enemyMember[j].tag;
							}
						}
						if (hitTag != string.Empty) {
							player1.GetComponent<BattleClass>().CastSpell(tempKeyTurnArray[myTurn], hitTag, false);
							showSpellInfoClick = false;
						}
						else {
							Debug.Log ("Can't cast there!");
							ChangeSpellStatus("SpellFailed");
							showSpellInfoClick = false;
						}
					}
				
					// Item target prompt, switched on through ShowItemInfoClick.
					if (showItemInfoClick) {
						GUI.DrawTexture(new Rect(rectButtons[1].center.x-75,rectButtons[1].center.y-(rectButtons[1].height*0.5f)-150,256,128),battleBoxBottom);
						GUI.Label(new Rect(rectButtons[1].center.x-70,rectButtons[1].center.y-(rectButtons[1].height*0.5f)-130,140,90),"Click on target\nof your item");
					}
					if (itemFailed && timerItemBox < 5 && !rectButtons[1].Contains(Event.current.mousePosition)) {
						//Has nothing to do with an item button, but button clicking can cause bad IsPointerOverUI results
						GUI.DrawTexture(new Rect(rectButtons[1].center.x - 75,rectButtons[1].center.y-(rectButtons[1].height*0.5f)-150,256,128) ,battleBoxBottom);
						GUI.Label(new Rect(rectButtons[1].center.x - 70,rectButtons[1].center.y-(rectButtons[1].height*0.5f)-130,140,90),"Can't use item there!\nTry again.");
						itemWithRange = false;
					}
					else if (itemFailed) {
						itemFailed = false;
					}
		
					if (itemSucceeds) {
						GUI.DrawTexture(new Rect(rectButtons[1].center.x - 75,rectButtons[1].center.y-(rectButtons[1].height*0.5f)-150,256,128),battleBoxBottom);
						GUI.Label(new Rect(rectButtons[1].center.x - 70,rectButtons[1].center.y-(rectButtons[1].height*0.5f)-130,140,90),"Success!");
						itemWithRange = false;
					}
				
					// Same square-to-tag lookup for items; the party loop also logs each member's
					// cell and tag.
					if (Input.GetMouseButtonDown (0) && showItemInfoClick) {
						Debug.Log("Lit by click input for item: "+litByMouse.x+", "+litByMouse.y);
						//return GameObject named whatever, based on vector
						string hitTag = string.Empty;
						if (currentPlayerGridx == (int)litByMouse.x && currentPlayerGridz == (int)litByMouse.y ) {
							hitTag = "Player";
						}
						for (int i=0;i<partyMember.Length;i++) {
							Debug.Log ("checking "+currentPartyGridx[i]+", "+currentPartyGridz[i]);
							Debug.Log ("tag should be "+partyMember[i].tag);
							if (currentPartyGridx[i] == (int)litByMouse.x && currentPartyGridz[i] == (int)litByMouse.y ) {
								hitTag = partyMember[i].tag;
								Debug.Log ("Party member: "+hitTag);
							}
						}
						for (int j=0;j<enemyMember.Length;j++) {
							if (currentEnemyGridx[j] == (int)litByMouse.x && currentEnemyGridz[j] == (int)litByMouse.y ) {
								hitTag = enemyMember[j].tag;
							}
						}
						if (hitTag != string.Empty) {
							player1.GetComponent<BattleClass>().UseItem(tempKeyTurnArray[myTurn], hitTag, false);
							showItemInfoClick = false;
						}
						else {
							Debug.Log("Can't use that there!");
							ChangeItemStatus("ItemFailed");
							showItemInfoClick = false;
						}
					}
					// The spell and item lists below are drawn in their own groups, outside the
					// button group.
					GUI.EndGroup();
				
					// The group is raised 25 pixels per spell plus 40 for the footer: with 3
					// spells numInList becomes 75 and the group starts at Screen.height - 395 and
					// is 395 tall, so the list grows upward from the button row.
					if (spellClicked) 
					{
						int numInList = 1;
						// On an NPC's turn the spells come from that NPC's charInfo; on the
						// player's turn from CollidePlayer.playerInfo.
						GameObject currentCharInfo = GameObject.FindWithTag(tempKeyTurnArray[myTurn]);
						if (tempKeyTurnArray[myTurn]=="Player") {
							numInList = currentCharInfo.GetComponent<CollidePlayer>().playerInfo.availableSpells.Count;
						}
						else {
							numInList = currentCharInfo.GetComponent<NPCClientSide>().charInfo.availableSpells.Count;
						}
					
						int boxHeight1 = numInList;	
						numInList *= 25;
						GUI.BeginGroup(new Rect(100,Screen.height-280-numInList-40,1200,280+numInList+40));
						// Lists of 4, 5 or 6 spells get a taller 256×256 background; any other
						// count gets the 128-tall one.
						if (boxHeight1 == 4) {
							GUI.DrawTexture(new Rect(rectButtons[2].center.x-110,rectButtons[2].center.y-(rectButtons[2].height*0.5f)-60,256,256),battleBoxBottom4);
						}
						else if (boxHeight1 == 5) {
							GUI.DrawTexture(new Rect(rectButtons[2].center.x-110,rectButtons[2].center.y-(rectButtons[2].height*0.5f)-60,256,256),battleBoxBottom5);
						}
						else if (boxHeight1 == 6) {
							GUI.DrawTexture(new Rect(rectButtons[2].center.x-110,rectButtons[2].center.y-(rectButtons[2].height*0.5f)-60,256,256),battleBoxBottom6);
						}
						else {
							GUI.DrawTexture(new Rect(rectButtons[2].center.x-110,rectButtons[2].center.y-(rectButtons[2].height*0.5f)-60,256,128),battleBoxBottom2);
						}
						
						int increm = 0;
						if (tempKeyTurnArray[myTurn]=="Player") {
							foreach (string currentSpellName in currentCharInfo.GetComponent<CollidePlayer>().playerInfo.availableSpells) {
								int[] spellInfo = new int[3];
								// Index 2 of the array returned by GetSpellInfo is printed in
								// parentheses after each spell name.
								spellInfo = gameObject.GetComponent<SpellList>().GetSpellInfo(currentSpellName);
								string spellMP = spellInfo[2].ToString();
							
								// Rows are 25 pixels apart, starting 40 pixels above the top of
								// the CAST SPELL button; picking one hands the spell to
								// BattleClass.ShowSpellInfo and closes the list.
								if (GUI.Button (new Rect(rectButtons[2].center.x-95 ,rectButtons[2].center.y-(rectButtons[2].height*0.5f)-40+( increm*25) ,190,20) ,"<b>"+currentSpellName+" ("+spellMP+")</b>",NoBFTextStyle)) {
									player1.GetComponent<BattleClass>().ShowSpellInfo(tempKeyTurnArray[myTurn], currentSpellName);
									spellClicked = false;
								}
								increm += 1;
							}
						}
						else {
							foreach (string currentSpellName in currentCharInfo.GetComponent<NPCClientSide>().charInfo.availableSpells) {
								int[] spellInfo = new int[3];
								spellInfo = gameObject.GetComponent<SpellList>().GetSpellInfo(currentSpellName);
								string spellMP = spellInfo[2].ToString();
							
								if (GUI.Button (new Rect(rectButtons[2].center.x-95 ,rectButtons[2].center.y-(rectButtons[2].height*0.5f)-40+( increm*25) ,190,20) ,"<b>"+currentSpellName+" ("+ spellMP + ")</b>",NoBFTextStyle)) {
									player1.GetComponent<BattleClass>().ShowSpellInfo(tempKeyTurnArray[myTurn], currentSpellName);
									spellClicked = false;
								}
								increm += 1;
							}
						}
						GUI.Label(new Rect(rectButtons[2].center.x-60 ,rectButtons[2].center.y-(rectButtons[2].height*0.5f)-40+( increm*25) ,120,40),"(click outside box\nto cast nothing)",NoBFTextStyle);
						// The list closes as soon as the pointer leaves a 200-wide rectangle
						// covering the rows and footer, which is how the player casts nothing.
						if (!new Rect(rectButtons[2].center.x-100,rectButtons[2].center.y-(rectButtons[2].height*0.5f)-40,200,numInList +40+40+40).Contains(Event.current.mousePosition)) {
							spellClicked = false;
						}
						GUI.EndGroup();
					}
				
					// Items are always read from player1's inventory, whoever's turn it is, while
					// ShowItemInfo receives the current turn's tag.
					if (itemClicked) 
					{
						int numInList = 0;
						
						//create list of unique items
						IEnumerable<IGrouping<string,string>> grouped = player1.GetComponent<CollidePlayer>().playerInfo.availableItems.GroupBy(s => s);
						foreach (IGrouping<string,string> itemGroup in grouped)
							numInList++;
						numInList *= 25;
						GUI.BeginGroup(new Rect(100,Screen.height-280-numInList-40,1200,280+numInList+40));
						GUI.DrawTexture(new Rect(rectButtons[1].center.x-110,rectButtons[1].center.y-(rectButtons[1].height*0.5f)-60,256,128),battleBoxBottom2);

						int increm = 0;
						foreach (IGrouping<string,string> itemGroup in grouped)
						{
							if (GUI.Button (new Rect(rectButtons[1].center.x-70,rectButtons[1].center.y-(rectButtons[1].height*0.5f)-40+ increm*25 ,140,20) ,"<b>"+itemGroup.Key+" ("+itemGroup.Count()+")</b>",NoBFTextStyle)) {
								player1.GetComponent<BattleClass>().ShowItemInfo(tempKeyTurnArray[myTurn], itemGroup.Key);
								itemClicked = false;
							}
							increm += 1;
						}
						GUI.Label(new Rect(rectButtons[1].center.x-60 ,rectButtons[1].center.y-(rectButtons[1].height*0.5f)-40+( increm*25) ,120,40),"(leave box to\nuse nothing)",NoBFTextStyle);
						// As with spells, moving the pointer out of the list's rectangle closes it
						// without using anything.
						if (!new Rect(rectButtons[1].center.x-70,rectButtons[1].center.y-(rectButtons[1].height*0.5f)-40,140,numInList+40+40+40).Contains(Event.current.mousePosition)) {
							itemClicked = false;
						}
						GUI.EndGroup();
					}
				
					// The movement range is requested only when no attack, spell or item range is
					// showing and it is not already displayed; setting displayingMovement stops
					// ShowMovementRange from being called on every GUI event.
					if(!hoveringRange && !displayingMovement && !attackClicked && !spellWithRange && !itemWithRange)
					{
						player1.GetComponent<BattleClass>().ShowMovementRange();
						displayingMovement = true;
					}
				}
				
				//Turn Order (characters' icons)
				GUI.BeginGroup (new Rect(Screen.width-540, Screen.height-300, 530, 275));
				tempbgcolor = GUI.backgroundColor;
				tempbgcolor.a = 0;
				GUI.backgroundColor = tempbgcolor;
				Color tempTextColor = GUI.contentColor;
		
				// Icon tint follows HP: with max 30, HP 7 to 10 is yellow (≤ 30/3 and > 30/5), 1
				// to 6 is red, 0 or less is black, and anything above 10 is white.
				for (int i=0;i<tempKeyTurnArray.Length;i++) {
					GetCharInfo(tempKeyTurnArray[i]);
					if (myHP <= myMaxHP / 3f && myHP > myMaxHP / 5f) {
						GUI.contentColor = Color.yellow;
					}
					else if (myHP <= myMaxHP / 5f  && myHP > 0) {
						GUI.contentColor = Color.red;
					}
					else if (myHP <= 0) {
						GUI.contentColor = Color.black;
					}
					else {
						GUI.contentColor = Color.white;
					}
		
					GUI.Box(rectIcon[i],combatantIcons[i]);
				}
				GUI.contentColor = tempTextColor;
				// The arrow sits above the current slot and the remaining turn points below it:
				// slot 0 has its centre at (85,225), so the arrow is drawn at x 71, y 173.
				GUI.Box(new Rect(rectIcon[myTurn].center.x-14,rectIcon[myTurn].center.y-(rectIcon[myTurn].height*0.5f)-27,28,17) ,turnArrow);
				GUI.Label (new Rect(rectIcon[myTurn].center.x-14, rectIcon[myTurn].center.y+(rectIcon[myTurn].height*0.5f)+5, 28, 20), turnRemain, whiteTextStyle);
			
				tempbgcolor = GUI.backgroundColor;
				tempbgcolor.a = 1;
				GUI.backgroundColor = tempbgcolor;
			
				// Hovering a slot opens a name/HP/status popup and asks DrawIcons for "Hover"
				// floating text over that combatant.
				bool gotMoused = false;
				for (int i=0;i<tempKeyTurnArray.Length;i++) {
					if (rectIcon[i].Contains(Event.current.mousePosition)) {
						Debug.Log("tempKeyTurnArray: "+tempKeyTurnArray[i]);
							GetCharInfo(tempKeyTurnArray[i]);
						GUI.Box(new Rect(rectIcon[i].center.x-2.5f,rectIcon[i].center.y-(rectIcon[i].height*0.5f)-40,5,30) ,string.Empty);
						GUI.Box(new Rect(rectIcon[i].center.x-60,rectIcon[i].center.y-(rectIcon[i].height*0.5f)-110,120,70) ,string.Empty);
						
						GUI.Label(new Rect(rectIcon[i].center.x-60 ,rectIcon[i].center.y-(rectIcon[i].height*0.5f)-110,120,50),myName+"\n",NoBFTextStyle);
						GUI.Label(new Rect(rectIcon[i].center.x-60 ,rectIcon[i].center.y-(rectIcon[i].height*0.5f)-85,120,20),myHP+"/"+myMaxHP);
						if (myPoison) {
							GUI.contentColor = Color.green;
							GUI.Label(new Rect(rectIcon[i].center.x-60 ,rectIcon[i].center.y-(rectIcon[i].height*0.5f)-68,120,30),poisonIcon);
							GUI.contentColor = tempTextColor;
						}
						else {
							GUI.Label(new Rect(rectIcon[i].center.x-60 ,rectIcon[i].center.y-(rectIcon[i].height*0.5f)-64,120,20),"(no effects)");
						}
						if (!isDrawingEffects) {	// a damage or heal text showing keeps its place
							StartTinyAttack(0, tempKeyTurnArray[i], "Hover");
						}
						gotMoused = true;
					}
				}
			
				// With no slot hovered on a non-enemy turn, the hover text is cleared (unless a
				// damage or heal effect is showing) and the current combatant's HP/MP box is shown
				// by default.
				if (!gotMoused && tempKeyTurnArray[myTurn].Substring(0,1)!="e") {
					if (!isDrawingEffects) {
						StopTinyAttack();
					}
					GetCharInfo(tempKeyTurnArray[myTurn]);
					int defaultI = myTurn;
					GUI.Box(new Rect(rectIcon[defaultI].center.x-2.5f,rectIcon[defaultI].center.y-(rectIcon[defaultI].height*0.5f)-40,5,25) ,string.Empty);
					GUI.DrawTexture(new Rect(rectIcon[defaultI].center.x-60,rectIcon[defaultI].center.y-(rectIcon[defaultI].height*0.5f)-130,206,90) ,battleBoxBottom);
					GUI.Label(new Rect(rectIcon[defaultI].center.x-60 ,rectIcon[defaultI].center.y-(rectIcon[defaultI].height*0.5f)-130,120,50),myName+"\n",NoBFTextStyle);
					GUI.Label(new Rect(rectIcon[defaultI].center.x-60 ,rectIcon[defaultI].center.y-(rectIcon[defaultI].height*0.5f)-105,120,20),"HP: "+myHP+"/"+myMaxHP);
					GUI.Label(new Rect(rectIcon[defaultI].center.x-60 ,rectIcon[defaultI].center.y-(rectIcon[defaultI].height*0.5f)-85,120,20),"MP: "+myMP+"/"+myMaxMP);
					if (myPoison) {
						GUI.contentColor = Color.green;
						GUI.Label(new Rect(rectIcon[defaultI].center.x-60 ,rectIcon[defaultI].center.y-(rectIcon[defaultI].height*0.5f)-68,120,30),poisonIcon);
						GUI.contentColor = tempTextColor;
					}
					else {
						GUI.Label(new Rect(rectIcon[defaultI].center.x-60 ,rectIcon[defaultI].center.y-(rectIcon[defaultI].height*0.5f)-64,120,20),"(no effects)");
					}
				}
				GUI.EndGroup();
				

					// The flee dialog depends on CheckFleeable from this object's BattleClass;
					// either refusal button closes it by clearing fleeing.
					if (fleeing) {
						if (gameObject.GetComponent<BattleClass>().CheckFleeable()) {
							GUI.BeginGroup(new Rect(Screen.width/2-300,Screen.height/2-100,600,100),whiteBGStyle);
								GUI.Box(new Rect(200,0,200,50),"Do you wish to flee?");
								if (GUI.Button (new Rect(45,42,250,40) ,"Yes, run away!")) {
									Debug.Log ("You flee!");
								}
								if (GUI.Button (new Rect(320,42,250,40) ,"No, stay, fight!")) {
									fleeing = false;
								}
							GUI.EndGroup ();
						}
						else {
							GUI.BeginGroup(new Rect(Screen.width/2-300,Screen.height/2-100,600,100),whiteBGStyle);
								GUI.Box(new Rect(200,0,200,50),"Not allowed to flee!");
								if (GUI.Button (new Rect(217,42,250,45) ,"Stay, fight!")) {
									fleeing = false;
								}
							GUI.EndGroup ();
						}
					}
			}
			else {
				// Outside the far view only the turn order and its hover popups are drawn, with no
				// action panel, default box or hover floating text.
				GUI.BeginGroup (new Rect(Screen.width-540, Screen.height-300, 530, 275));
				tempbgcolor = GUI.backgroundColor;
				tempbgcolor.a = 0;
				GUI.backgroundColor = tempbgcolor;
				Color tempTextColor = GUI.contentColor;
		
				for (int i=0;i<tempKeyTurnArray.Length;i++) {
					GetCharInfo(tempKeyTurnArray[i]);
					if (myHP <= myMaxHP / 3f && myHP > myMaxHP / 5f) {
						GUI.contentColor = Color.yellow;
					}
					else if (myHP <= myMaxHP / 5f  && myHP > 0) {
						GUI.contentColor = Color.red;
					}
					else if (myHP <= 0) {
						GUI.contentColor = Color.black;
					}
					else {
						GUI.contentColor = Color.white;
					}
		
					GUI.Box(rectIcon[i],combatantIcons[i]);
				}
				GUI.contentColor = tempTextColor;
				GUI.Box(new Rect(rectIcon[myTurn].center.x-14,rectIcon[myTurn].center.y-(rectIcon[myTurn].height*0.5f)-27,28,17) ,turnArrow);
				GUI.Label (new Rect(rectIcon[myTurn].center.x-14, rectIcon[myTurn].center.y+(rectIcon[myTurn].height*0.5f)+5, 28, 20), turnRemain, whiteTextStyle);
			
				tempbgcolor = GUI.backgroundColor;
				tempbgcolor.a = 1;
				GUI.backgroundColor = tempbgcolor;
			
				for (int i=0;i<tempKeyTurnArray.Length;i++) {
					if (rectIcon[i].Contains(Event.current.mousePosition)) {
							GetCharInfo(tempKeyTurnArray[i]);
						GUI.Box(new Rect(rectIcon[i].center.x-2.5f,rectIcon[i].center.y-(rectIcon[i].height*0.5f)-40,5,30) ,string.Empty);
						GUI.Box(new Rect(rectIcon[i].center.x-60,rectIcon[i].center.y-(rectIcon[i].height*0.5f)-110,120,70) ,string.Empty);
						
						GUI.Label(new Rect(rectIcon[i].center.x-60 ,rectIcon[i].center.y-(rectIcon[i].height*0.5f)-110,120,50),myName+"\n",NoBFTextStyle);
						GUI.Label(new Rect(rectIcon[i].center.x-60 ,rectIcon[i].center.y-(rectIcon[i].height*0.5f)-85,120,20),myHP+"/"+myMaxHP);
						if (myPoison) {
							GUI.contentColor = Color.green;
							GUI.Label(new Rect(rectIcon[i].center.x-60 ,rectIcon[i].center.y-(rectIcon[i].height*0.5f)-68,120,30),poisonIcon);
							GUI.contentColor = tempTextColor;
						}
						else {
							GUI.Label(new Rect(rectIcon[i].center.x-60 ,rectIcon[i].center.y-(rectIcon[i].height*0.5f)-64,120,20),"(no effects)");
						}
					}
				}
				GUI.EndGroup();
			}

//SIDEBAR
			GUI.BeginGroup(new Rect(Screen.width-410,40,400,410));
			GUI.DrawTexture(new Rect(0,0,400,220),sidebarBox);
			GUI.Label(new Rect(10,10,380,25),"What They're Saying ...");
			GUI.Label(new Rect(10,30,380,180),sidebarText,sideTextStyle);
			GUI.EndGroup ();
			
			
	//MAIN PORTRAITS
			GUI.BeginGroup(new Rect(10,20,400,100));
			// The portrait is picked by the current combatant's object name, and a whiteNinety
			// strip highlights that character's row among the four status rows drawn below, which
			// sit at y 9, 29, 49 and 69.
			if (tempKeyTurnArray[myTurn].Substring(0,1)!="e") {
				string currentNameChar = GameObject.FindWithTag(tempKeyTurnArray[myTurn]).name;
				switch(currentNameChar) {
				// The Player row is always at y 9 and the other three follow in the order fighter,
				// Healer, Thief, Bard, skipping whichever is the player. If Bard is the player the
				// rows are Player, fighter, Healer, Thief, so the Thief case highlights y 69.
				case "fighter":
				GUI.DrawTexture(new Rect(0,0,128,128),iconFighter);
					if (tempKeyTurnArray[myTurn] == "Player") {
						GUI.DrawTexture(new Rect(75,9,245,20),whiteNinety);
					}
					else {
						GUI.DrawTexture(new Rect(75,29,245,20),whiteNinety);
					}
					break;
				case "Healer":
					GUI.DrawTexture(new Rect(0,0,128,128),iconHealer);
					if (tempKeyTurnArray[myTurn] == "Player") {
						GUI.DrawTexture(new Rect(75,9,245,20),whiteNinety);
					}
					else if (GameObject.Find("fighter").tag == "Player") {
						GUI.DrawTexture(new Rect(75,29,245,20),whiteNinety);
					}
					else {
						GUI.DrawTexture(new Rect(75,49,245,20),whiteNinety);
					}
					break;
				case "Thief":
					GUI.DrawTexture(new Rect(0,0,128,128),iconThief);
					if (tempKeyTurnArray[myTurn] == "Player") {
						GUI.DrawTexture(new Rect(75,9,245,20),whiteNinety);
					}
					else if (GameObject.Find("Bard").tag == "Player") {
						GUI.DrawTexture(new Rect(75,69,245,20),whiteNinety);
					}
					else {
						GUI.DrawTexture(new Rect(75,49,245,20),whiteNinety);
					}
					break;
				case "Bard":
					GUI.DrawTexture(new Rect(0,0,128,128),iconBard);
					if (tempKeyTurnArray[myTurn] == "Player") {
						GUI.DrawTexture(new Rect(75,9,245,20),whiteNinety);
					}
					else {
						GUI.DrawTexture(new Rect(75,69,245,20),whiteNinety);
					}
					break;
				}
			}
			// Each GetCharInfo call overwrites the shared name, HP and MP fields, so every row's
			// call comes right before its label.
			GetCharInfo("Player");
				GUI.Label(new Rect(75,9,245,20),"Player \tHP "+myHP+"/"+myMaxHP+"  MP "+myMP+"/"+myMaxMP,demoTextStyle);
			// The row choices mirror the highlight logic above: row 29 is pHealer only when
			// fighter is the player, row 49 is pHealer when Bard or Thief is the player, and row
			// 69 is pThief only when Bard is the player.
			if (GameObject.Find("fighter").tag != "Player") {
				GetCharInfo("pFighter");
			}
			else {
				GetCharInfo("pHealer");
			}
			GUI.Label(new Rect(75,29,245,20),myName+" \tHP "+myHP+"/"+myMaxHP+"  MP "+myMP+"/"+myMaxMP,demoTextStyle);
			if (GameObject.Find("Bard").tag == "Player" || GameObject.Find("Thief").tag == "Player") {
				GetCharInfo("pHealer");
			}
			else {
				GetCharInfo("pThief");
			}
			GUI.Label(new Rect(75,49,245,20),myName+"  \tHP "+myHP+"/"+myMaxHP+"  MP "+myMP+"/"+myMaxMP,demoTextStyle);
			if (GameObject.Find("Bard").tag == "Player") {
				GetCharInfo("pThief");
			}
			else {
				GetCharInfo("pBard");
			}
			GUI.Label(new Rect(75,69,245,20),myName+"   \tHP "+myHP+"/"+myMaxHP+"  MP "+myMP+"/"+myMaxMP,demoTextStyle);
			GUI.EndGroup ();

			
		}

		
	}
	/// <summary>
	/// "Player" is read through CollidePlayer.playerInfo and every other tag through
	/// NPCClientSide.charInfo; each call replaces all six shared fields.
	/// </summary>
	void GetCharInfo(string myTag) {
		GameObject charObj = GameObject.FindWithTag(myTag);
		if (myTag == "Player") {
			myName = charObj.GetComponent<CollidePlayer>().playerInfo.GetName();
			myHP = charObj.GetComponent<CollidePlayer>().playerInfo.GetCurrentHP();
			myMaxHP = charObj.GetComponent<CollidePlayer>().playerInfo.GetMaxHP();
			myMP = charObj.GetComponent<CollidePlayer>().playerInfo.GetCurrentMP();
			myMaxMP = charObj.GetComponent<CollidePlayer>().playerInfo.GetMaxMP();
			myPoison = charObj.GetComponent<CollidePlayer>().playerInfo.GetCurrentPoisonEffect();
		}
		else {
			myName = charObj.GetComponent<NPCClientSide>().charInfo.GetName();
			myHP = charObj.GetComponent<NPCClientSide>().charInfo.GetCurrentHP();
			myMaxHP = charObj.GetComponent<NPCClientSide>().charInfo.GetMaxHP();
			myMP = charObj.GetComponent<NPCClientSide>().charInfo.GetCurrentMP();
			myMaxMP = charObj.GetComponent<NPCClientSide>().charInfo.GetMaxMP();
			myPoison = charObj.GetComponent<NPCClientSide>().charInfo.GetCurrentPoisonEffect();
		}
	}
	
	/// <summary>
	/// Sets up or tears down the battle board. originalPosition (from SetOrigPlyrPos) must already
	/// hold the board centre, and every tag must match an object in the scene.
	/// </summary>
	public void DrawBattle (bool battleYes, string playerTag, string[] partyTags, string[] enemyTags) {
		if (battleYes) {
			player1 = GameObject.FindWithTag(playerTag);
			//calculate new array size for party members and set it
			System.Array.Resize<GameObject>(ref partyMember,partyTags.Length);
			System.Array.Resize<GameObject>(ref spotParty,partyTags.Length);
			System.Array.Resize<int>(ref currentPartyGridx,partyTags.Length);
			System.Array.Resize<int>(ref currentPartyGridz,partyTags.Length);
			for (int i=0;i<partyTags.Length;i++) {
				partyMember[i] = GameObject.FindWithTag(partyTags[i]);
			}
			//calculate new array size for enemies and set it
			System.Array.Resize<GameObject>(ref enemyMember,enemyTags.Length);
			System.Array.Resize<GameObject>(ref spotEnemy,enemyTags.Length);
			System.Array.Resize<int>(ref currentEnemyGridx,enemyTags.Length);
			System.Array.Resize<int>(ref currentEnemyGridz,enemyTags.Length);
			for (int j=0;j<enemyTags.Length;j++) {
				enemyMember[j] = GameObject.FindWithTag(enemyTags[j]);
			}
			// The grid projector hovers 5 units above the board centre.
			gridProjector.SetActive(true);
			gridProjector.transform.position = new Vector3(originalPosition.x,originalPosition.y+5,originalPosition.z);
			// Each spot is dropped onto the terrain by a ray cast straight down from y = 50 for
			// 100 units against MouseMask, then lifted 4.5 units above the hit point to shine down
			// on its cell.
			for (int i=0;i<8;i++) {
				for (int j=0;j<8;j++) {
					Vector3 xyPosa = originalPosition;
					xyPosa.x += xPointFloat[i];
					xyPosa.z += zPointFloat[j];
					Physics.Raycast(new Vector3(xyPosa.x, 50.0f, xyPosa.z), Vector3.down, out terrainHit, 100.0f,MouseMask);
					xyPosa.y = terrainHit.point.y + 4.5f;
					newSpot[i,j].transform.position = xyPosa;
				}
			}
			// Static obstacles are registered before any combatant, so terrain blockers and
			// occupied cells share the same obstacle marks on BattleClass.
			FindObstaclesInGrid();
			tempPosition = originalPosition;
			// A start code is a column letter then a row digit: "C5" gives column index 2 (x
			// offset -2.25) and row index 4 (z offset +0.75). A character not found in the table
			// adds no offset and leaves the index at its earlier value.
			string myStartPoint = player1.GetComponent<CollidePlayer>().playerInfo.GetBattleInitPoint();
			string xValue = myStartPoint.Substring(0,1);
			string zValue = myStartPoint.Substring(1,1);
			int startx = 0,startz = 0;
			for (int i=0;i<xPoint.Length;i++) {
				if (xPoint[i]==xValue) {
					tempPosition.x += xPointFloat[i];
					startx = i;
					break;
				}
			}
			for (int j=0;j<zPoint.Length;j++) {
				if (zPoint[j]==zValue) {
					tempPosition.z += zPointFloat[j];
					startz = j;
					break;
				}
			}
			Physics.Raycast(new Vector3(tempPosition.x, 50.0f, tempPosition.z), Vector3.down, out terrainHit, 100.0f,MouseMask);
			// Combatants stand on the terrain hit point itself, without the spots' 4.5-unit lift.
			tempPosition.y = terrainHit.point.y;
			player1.transform.position = tempPosition;
			currentPlayerGridx = startx;
			currentPlayerGridz = startz;
			// The occupied cell is marked as an obstacle, lit blue and switched on.
			GameObject.FindWithTag("Player").GetComponent<BattleClass>().TurnOnObstacle(currentPlayerGridx,currentPlayerGridz);
			newSpot[startx,startz].light.color = new Color32(0,4,254,255);
			newSpot[startx,startz].SetActive(true);
		
			for (int i=0;i<partyMember.Length;i++) {
				tempPosition = originalPosition;
				Debug.Log ("temp y: "+tempPosition.y);
				myStartPoint = partyMember[i].GetComponent<NPCClientSide>().charInfo.GetBattleInitPoint();
				xValue = myStartPoint.Substring(0,1);
				zValue = myStartPoint.Substring(1,1);
				for (int j=0;j<xPoint.Length;j++) {
					if (xPoint[j]==xValue) {
						tempPosition.x += xPointFloat[j];
						startx = j;
						break;
					}
				}
				for (int k=0;k<zPoint.Length;k++) {
					if (zPoint[k]==zValue) {
						tempPosition.z += zPointFloat[k];
						startz = k;
						break;
					}
				}
				Physics.Raycast(new Vector3(tempPosition.x, 50.0f, tempPosition.z), Vector3.down, out terrainHit, 100.0f,MouseMask);
				tempPosition.y = terrainHit.point.y;
				partyMember[i].transform.position = tempPosition;
				// Party members are turned to zero yaw and pitch, keeping only their roll.
				tempRotation = partyMember[i].transform.rotation.eulerAngles;
				tempRotation.y = 0;
				tempRotation.x = 0;
				partyMember[i].transform.rotation = Quaternion.Euler(tempRotation);
				currentPartyGridx[i] = startx;
				currentPartyGridz[i] = startz;
				
				GameObject.FindWithTag("Player").GetComponent<BattleClass>().TurnOnObstacle(currentPartyGridx[i],currentPartyGridz[i]);
				newSpot[startx,startz].light.color = new Color32(0,4,254,255);
				newSpot[startx,startz].SetActive(true);
			}
			for (int i=0;i<enemyMember.Length;i++) {
				tempPosition = originalPosition;
				myStartPoint = enemyMember[i].GetComponent<NPCClientSide>().charInfo.GetBattleInitPoint();
				xValue = myStartPoint.Substring(0,1);
				zValue = myStartPoint.Substring(1,1);
				for (int j=0;j<xPoint.Length;j++) {
					if (xPoint[j]==xValue) {
						tempPosition.x += xPointFloat[j];
						startx = j;
						break;
					}
				}
				for (int k=0;k<zPoint.Length;k++) {
					if (zPoint[k]==zValue) {
						tempPosition.z += zPointFloat[k];
						startz = k;
						break;
					}
				}
				Physics.Raycast(new Vector3(tempPosition.x, 50.0f, tempPosition.z), Vector3.down, out terrainHit, 100.0f,MouseMask);
				tempPosition.y = terrainHit.point.y;
				enemyMember[i].transform.position = tempPosition;
				tempRotation = enemyMember[i].transform.rotation.eulerAngles;
				// Enemies are turned to yaw 180, facing the party across the board, and their
				// cells are lit red.
				tempRotation.y = 180;
				enemyMember[i].transform.rotation = Quaternion.Euler(tempRotation);
				currentEnemyGridx[i] = startx;
				currentEnemyGridz[i] = startz;
				
				GameObject.FindWithTag("Player").GetComponent<BattleClass>().TurnOnObstacle(currentEnemyGridx[i],currentEnemyGridz[i]);
				newSpot[startx,startz].light.color = new Color32(255,0,0,255);
				newSpot[startx,startz].SetActive(true);
			}
		}
		else {
			// Ending the battle hides all 64 spots, the projector and the templates; grid indices
			// and party/enemy arrays keep their values until the next DrawBattle.
			for (int i=0;i<8;i++) {
				for (int j=0;j<8;j++) {
					newSpot[i,j].SetActive(false);
				}
			}
			gridProjector.SetActive(false);
			spotParty1.SetActive(false);
			spotEnemy1.SetActive(false);
		}
		// battleOn is switched last so OnGUI never draws a board that is only half set up.
		battleOn = battleYes;
	}
	public void CloseIn (bool drawClose ) {
		closeIn = drawClose;
	}
	public void DrawIcon (bool drawIcon ) {
		iconOn = drawIcon;
	}
	public void FarAway (bool drawFar ) {
		farAway = drawFar;
	}
	public void DrawButton (bool drawBut ) {
		drawButton = drawBut;
	}
	
	/// <summary>
	/// Every move follows the same order: hide the old spot, clear its obstacle, move the object
	/// one cell, update the stored index, light the new spot and mark it as an obstacle. Forward is
	/// +z. The gridSize parameter hides the field of the same name.
	/// </summary>
	public void MovePlayerForward(string myTag, float gridSize, string cameraMode, float terrainHeight) {
		GameObject myGameObject = GameObject.FindWithTag(myTag);
		// The player's height comes from the terrainHeight argument, while party members get
		// theirs from a fresh downward ray.
		if (myTag == "Player") {
			newSpot[currentPlayerGridx,currentPlayerGridz].SetActive(false);
			GameObject.FindWithTag("Player").GetComponent<BattleClass>().TurnOffObstacle(currentPlayerGridx,currentPlayerGridz);
			tempPosition2 = player1.transform.position;
			tempPosition2.z += gridSize;
			tempPosition2.y = terrainHeight;
			player1.transform.position = tempPosition2;
			currentPlayerGridz += 1;
			newSpot[currentPlayerGridx,currentPlayerGridz].light.color = new Color32(0,4,254,255);
			newSpot[currentPlayerGridx,currentPlayerGridz].SetActive(true);
			GameObject.FindWithTag("Player").GetComponent<BattleClass>().TurnOnObstacle(currentPlayerGridx,currentPlayerGridz);
		}
		else {
			int tempGridX = 0;
			int tempGridZ = 0;
			int partyN = 0;
			// The last party member with a matching tag wins; if none matches, cell (0,0) and
			// index 0 are used.
			for (int k=0;k<currentPartyGridx.Length;k++) {
				if (partyMember[k].tag==myTag) {
					tempGridX = currentPartyGridx[k];
					tempGridZ = currentPartyGridz[k];
					partyN = k;
				}
			}
			newSpot[tempGridX,tempGridZ].SetActive(false);
			GameObject.FindWithTag("Player").GetComponent<BattleClass>().TurnOffObstacle(tempGridX,tempGridZ);
			tempPosition2 = myGameObject.transform.position;
			tempPosition2.z += gridSize;
			Physics.Raycast(new Vector3(tempPosition2.x, 50.0f, tempPosition2.z), Vector3.down, out terrainHit, 100.0f,MouseMask);
			tempPosition2.y = terrainHit.point.y;
			myGameObject.transform.position = tempPosition2;
			tempGridZ += 1;
			currentPartyGridz[partyN] += 1;
			newSpot[tempGridX,tempGridZ].light.color = new Color32(0,4,254,255);
			newSpot[tempGridX,tempGridZ].SetActive(true);
			GameObject.FindWithTag("Player").GetComponent<BattleClass>().TurnOnObstacle(tempGridX,tempGridZ);
		}
	}
	
	/// <summary>
	/// Mirror of MovePlayerForward along -z, with the same order of light and obstacle updates.
	/// </summary>
	public void MovePlayerBackward(string myTag, float gridSize, string cameraMode, float terrainHeight) {
		GameObject myGameObject = GameObject.FindWithTag(myTag);
		if (myTag == "Player") {
			newSpot[currentPlayerGridx,currentPlayerGridz].SetActive(false);
			GameObject.FindWithTag("Player").GetComponent<BattleClass>().TurnOffObstacle(currentPlayerGridx,currentPlayerGridz);
			tempPosition2 = player1.transform.position;
			tempPosition2.z -= gridSize;
			tempPosition2.y = terrainHeight;
			player1.transform.position = tempPosition2;
			currentPlayerGridz -= 1;
			newSpot[currentPlayerGridx,currentPlayerGridz].light.color = new Color32(0,4,254,255);
			newSpot[currentPlayerGridx,currentPlayerGridz].SetActive(true);
			GameObject.FindWithTag("Player").GetComponent<BattleClass>().TurnOnObstacle(currentPlayerGridx,currentPlayerGridz);
		}
		else {
			int tempGridX = 0;
			int tempGridZ = 0;
			int partyN = 0;
			for (int k=0;k<currentPartyGridx.Length;k++) {
				if (partyMember[k].tag==myTag) {
					tempGridX = currentPartyGridx[k];
					tempGridZ = currentPartyGridz[k];
					partyN = k;
				}
			}
			newSpot[tempGridX,tempGridZ].SetActive(false);
			GameObject.FindWithTag("Player").GetComponent<BattleClass>().TurnOffObstacle(tempGridX,tempGridZ);
			tempPosition2 = myGameObject.transform.position;
			tempPosition2.z -= gridSize;
			Physics.Raycast(new Vector3(tempPosition2.x, 50.0f, tempPosition2.z), Vector3.down, out terrainHit, 100.0f,MouseMask);
			tempPosition2.y = terrainHit.point.y;
			myGameObject.transform.position = tempPosition2;
			tempGridZ -= 1;
			currentPartyGridz[partyN] -= 1;
			newSpot[tempGridX,tempGridZ].light.color = new Color32(0,4,254,255);
			newSpot[tempGridX,tempGridZ].SetActive(true);
			GameObject.FindWithTag("Player").GetComponent<BattleClass>().TurnOnObstacle(tempGridX,tempGridZ);
		}
	}
	/// <summary>
	/// Moves one cell toward -x; in "personal" camera mode the camera container slides by the same
	/// amount and turns back toward the board centre.
	/// </summary>
	public void MovePlayerLeft(string myTag, float gridSize, string cameraMode, float terrainHeight) {
		GameObject myGameObject = GameObject.FindWithTag(myTag);
		if (myTag == "Player") {
			newSpot[currentPlayerGridx,currentPlayerGridz].SetActive(false);
			GameObject.FindWithTag("Player").GetComponent<BattleClass>().TurnOffObstacle(currentPlayerGridx,currentPlayerGridz);
			tempPosition2 = player1.transform.position;
			tempPosition2.x -= gridSize;
			tempPosition2.y = terrainHeight;
			player1.transform.position = tempPosition2;
			currentPlayerGridx -= 1;
			newSpot[currentPlayerGridx,currentPlayerGridz].light.color = new Color32(0,4,254,255);
			newSpot[currentPlayerGridx,currentPlayerGridz].SetActive(true);
			GameObject.FindWithTag("Player").GetComponent<BattleClass>().TurnOnObstacle(currentPlayerGridx,currentPlayerGridz);
		}
		else {
			int tempGridX = 0;
			int tempGridZ = 0;
			int partyN = 0;
			for (int k=0;k<currentPartyGridx.Length;k++) {
				if (partyMember[k].tag==myTag) {
					tempGridX = currentPartyGridx[k];
					tempGridZ = currentPartyGridz[k];
					partyN = k;
				}
			}
			newSpot[tempGridX,tempGridZ].SetActive(false);
			GameObject.FindWithTag("Player").GetComponent<BattleClass>().TurnOffObstacle(tempGridX,tempGridZ);
			tempPosition2 = myGameObject.transform.position;
			tempPosition2.x -= gridSize;
			Physics.Raycast(new Vector3(tempPosition2.x, 50.0f, tempPosition2.z), Vector3.down, out terrainHit, 100.0f,MouseMask);
			tempPosition2.y = terrainHit.point.y;
			myGameObject.transform.position = tempPosition2;
			tempGridX -= 1;
			currentPartyGridx[partyN] -= 1;
			newSpot[tempGridX,tempGridZ].light.color = new Color32(0,4,254,255);
			newSpot[tempGridX,tempGridZ].SetActive(true);
			GameObject.FindWithTag("Player").GetComponent<BattleClass>().TurnOnObstacle(tempGridX,tempGridZ);
		}
		if (cameraMode == "personal") {
			tempCameraPos = battleContainer.transform.position;
			tempCameraPos.x -= gridSize;
			battleContainer.transform.position = tempCameraPos;
			battleContainer.transform.LookAt(originalPosition);
		}
	}
	/// <summary>
	/// Moves one cell toward +x, with the same "personal" camera follow as MovePlayerLeft.
	/// </summary>
	public void MovePlayerRight(string myTag, float gridSize, string cameraMode, float terrainHeight) {
		GameObject myGameObject = GameObject.FindWithTag(myTag);
		if (myTag == "Player") {
			newSpot[currentPlayerGridx,currentPlayerGridz].SetActive(false);
			GameObject.FindWithTag("Player").GetComponent<BattleClass>().TurnOffObstacle(currentPlayerGridx,currentPlayerGridz);
			tempPosition2 = player1.transform.position;
			tempPosition2.x += gridSize;
			tempPosition2.y = terrainHeight;
			player1.transform.position = tempPosition2;
			currentPlayerGridx += 1;
			newSpot[currentPlayerGridx,currentPlayerGridz].light.color = new Color32(0,4,254,255);
			newSpot[currentPlayerGridx,currentPlayerGridz].SetActive(true);
			GameObject.FindWithTag("Player").GetComponent<BattleClass>().TurnOnObstacle(currentPlayerGridx,currentPlayerGridz);
		}
		else {
			int tempGridX = 0;
			int tempGridZ = 0;
			int partyN = 0;
			for (int k=0;k<currentPartyGridx.Length;k++) {
				if (partyMember[k].tag==myTag) {
					tempGridX = currentPartyGridx[k];
					tempGridZ = currentPartyGridz[k];
					partyN = k;
				}
			}
			newSpot[tempGridX,tempGridZ].SetActive(false);
			GameObject.FindWithTag("Player").GetComponent<BattleClass>().TurnOffObstacle(tempGridX,tempGridZ);
			tempPosition2 = myGameObject.transform.position;
			tempPosition2.x += gridSize;
			Physics.Raycast(new Vector3(tempPosition2.x, 50.0f, tempPosition2.z), Vector3.down, out terrainHit, 100.0f,MouseMask);
			tempPosition2.y = terrainHit.point.y;
			myGameObject.transform.position = tempPosition2;
			tempGridX += 1;
			currentPartyGridx[partyN] += 1;
			newSpot[tempGridX,tempGridZ].light.color = new Color32(0,4,254,255);
			newSpot[tempGridX,tempGridZ].SetActive(true);
			GameObject.FindWithTag("Player").GetComponent<BattleClass>().TurnOnObstacle(tempGridX,tempGridZ);
		}
		if (cameraMode == "personal") {
			tempCameraPos = battleContainer.transform.position;
			tempCameraPos.x += gridSize;
			battleContainer.transform.position = tempCameraPos;
			battleContainer.transform.LookAt(originalPosition);
		}
	}
	
	/// <summary>
	/// Board centre used by every grid-to-world conversion; it must be set before DrawBattle,
	/// LightMousedSquare or myGamePosition rely on it.
	/// </summary>
	public void SetOrigPlyrPos (Vector3 origPos) {
		originalPosition = origPos;
	}
	
	/// <summary>
	/// Copies the turn order and fetches each combatant's icon, choosing CollidePlayer for "Player"
	/// and NPCClientSide for everyone else. The arrays are resized to the turn count, while only 8
	/// slot rectangles exist for drawing them.
	/// </summary>
	public void SetBattleIcons (ref int[] valueTurnArray, ref string[] keyTurnArray, int whoseTurn) {
		System.Array.Resize<Texture2D> (ref combatantIcons, keyTurnArray.Length);
		System.Array.Resize<string> (ref tempKeyTurnArray, keyTurnArray.Length);
		for (int i=0; i < keyTurnArray.Length; i++) {
			if (keyTurnArray[i]=="Player") {
				combatantIcons[i] = GameObject.FindWithTag(keyTurnArray[i]).GetComponent<CollidePlayer>().myIcon;
			}
			else {
				combatantIcons[i] = GameObject.FindWithTag(keyTurnArray[i]).GetComponent<NPCClientSide>().myIcon;
			}
			tempKeyTurnArray[i] = keyTurnArray[i];
		}
		myTurn = whoseTurn;
	}
	
	public void SetTurnArrow (int whoseTurn) {
		myTurn = whoseTurn;
	}
	
	/// <summary>
	/// Enemy moves use the same order of steps as party moves but light the new cell red. Their
	/// directions are the opposite of the player methods: "backward" here is +z, "forward" is -z,
	/// "right" is -x and "left" is +x.
	/// </summary>
	public void MoveAIBackward(string AITag, float gridSize) {
		
		GameObject currentE = GameObject.FindWithTag(AITag);
		
		int tempGridX = 0;
		int tempGridZ = 0;
		int partyN = 0;
		// The last enemy with a matching tag is used; with no match, cell (0,0) and index 0 are
		// updated.
		for (int k=0;k<currentEnemyGridx.Length;k++) {
			if (enemyMember[k].tag==AITag) {
				tempGridX = currentEnemyGridx[k];
				tempGridZ = currentEnemyGridz[k];
				partyN = k;
			}
		}
		
		newSpot[tempGridX,tempGridZ].SetActive(false);
		GameObject.FindWithTag("Player").GetComponent<BattleClass>().TurnOffObstacle(tempGridX,tempGridZ);
		tempPosition2 = currentE.transform.position;
		tempPosition2.z += gridSize;
		Physics.Raycast(new Vector3(tempPosition2.x, 50.0f, tempPosition2.z), Vector3.down, out terrainHit, 100.0f,MouseMask);
		tempPosition2.y = terrainHit.point.y;
		currentE.transform.position = tempPosition2;
		tempGridZ += 1;
		currentEnemyGridz[partyN] += 1;
		newSpot[tempGridX,tempGridZ].light.color = new Color32(255,0,0,255);
		newSpot[tempGridX,tempGridZ].SetActive(true);
		GameObject.FindWithTag("Player").GetComponent<BattleClass>().TurnOnObstacle(tempGridX,tempGridZ);
		Debug.Log("E obstacle at: "+tempGridX+", "+tempGridZ);
		
		
	}
	public void MoveAIForward(string AITag, float gridSize) {
		
		GameObject currentE = GameObject.FindWithTag(AITag);
		
		int tempGridX = 0;
		int tempGridZ = 0;
		int partyN = 0;
		for (int k=0;k<currentEnemyGridx.Length;k++) {
			if (enemyMember[k].tag==AITag) {
				tempGridX = currentEnemyGridx[k];
				tempGridZ = currentEnemyGridz[k];
				partyN = k;
			}
		}
		
		newSpot[tempGridX,tempGridZ].SetActive(false);
		GameObject.FindWithTag("Player").GetComponent<BattleClass>().TurnOffObstacle(tempGridX,tempGridZ);
		tempPosition2 = currentE.transform.position;
		tempPosition2.z -= gridSize;
		Physics.Raycast(new Vector3(tempPosition2.x, 50.0f, tempPosition2.z), Vector3.down, out terrainHit, 100.0f,MouseMask);
		tempPosition2.y = terrainHit.point.y;
		currentE.transform.position = tempPosition2;
		tempGridZ -= 1;
		currentEnemyGridz[partyN] -= 1;
		newSpot[tempGridX,tempGridZ].light.color = new Color32(255,0,0,255);
		newSpot[tempGridX,tempGridZ].SetActive(true);
		GameObject.FindWithTag("Player").GetComponent<BattleClass>().TurnOnObstacle(tempGridX,tempGridZ);
		Debug.Log("E obstacle at: "+tempGridX+", "+tempGridZ);
	}
	public void MoveAIRight(string AITag, float gridSize) {
		
		GameObject currentE = GameObject.FindWithTag(AITag);
		
		int tempGridX = 0;
		int tempGridZ = 0;
		int partyN = 0;
		for (int k=0;k<currentEnemyGridx.Length;k++) {
			if (enemyMember[k].tag==AITag) {
				tempGridX = currentEnemyGridx[k];
				tempGridZ = currentEnemyGridz[k];
				partyN = k;
			}
		}
		
		newSpot[tempGridX,tempGridZ].SetActive(false);
		GameObject.FindWithTag("Player").GetComponent<BattleClass>().TurnOffObstacle(tempGridX,tempGridZ);
		tempPosition2 = currentE.transform.position;
		tempPosition2.x -= gridSize;
		Physics.Raycast(new Vector3(tempPosition2.x, 50.0f, tempPosition2.z), Vector3.down, out terrainHit, 100.0f,MouseMask);
		tempPosition2.y = terrainHit.point.y;
		currentE.transform.position = tempPosition2;
		tempGridX -= 1;
		currentEnemyGridx[partyN] -= 1;
		newSpot[tempGridX,tempGridZ].light.color = new Color32(255,0,0,255);
		newSpot[tempGridX,tempGridZ].SetActive(true);
		GameObject.FindWithTag("Player").GetComponent<BattleClass>().TurnOnObstacle(tempGridX,tempGridZ);
		Debug.Log("E obstacle at: "+tempGridX+", "+tempGridZ);
	}
	public void MoveAILeft(string AITag, float gridSize) {
		
		GameObject currentE = GameObject.FindWithTag(AITag);
		
		int tempGridX = 0;
		int tempGridZ = 0;
		int partyN = 0;
		for (int k=0;k<currentEnemyGridx.Length;k++) {
			if (enemyMember[k].tag==AITag) {
				tempGridX = currentEnemyGridx[k];
				tempGridZ = currentEnemyGridz[k];
				partyN = k;
			}
		}
		
		newSpot[tempGridX,tempGridZ].SetActive(false);
		GameObject.FindWithTag("Player").GetComponent<BattleClass>().TurnOffObstacle(tempGridX,tempGridZ);
		tempPosition2 = currentE.transform.position;
		tempPosition2.x += gridSize;
		Physics.Raycast(new Vector3(tempPosition2.x, 50.0f, tempPosition2.z), Vector3.down, out terrainHit, 100.0f,MouseMask);
		tempPosition2.y = terrainHit.point.y;
		currentE.transform.position = tempPosition2;
		tempGridX += 1;
		currentEnemyGridx[partyN] += 1;
		newSpot[tempGridX,tempGridZ].light.color = new Color32(255,0,0,255);
		newSpot[tempGridX,tempGridZ].SetActive(true);
		GameObject.FindWithTag("Player").GetComponent<BattleClass>().TurnOnObstacle(tempGridX,tempGridZ);
		Debug.Log("E obstacle at: "+tempGridX+", "+tempGridZ);
	}
	
	/// <summary>
	/// Starts floating text over the combatant tagged attackedTag; isHP true shows a signed HP
	/// change and health bar, otherwise the word in beenDone is shown.
	/// </summary>
	public void StartTinyAttack (int damageAmount, string attackedTag, string beenDone, bool isHP = false ) {
		Debug.Log ("damage amount 2333: "+damageAmount);
		tinyDamage = damageAmount;
		BeenDamagedTag = attackedTag;
		BeenDoneToMe = beenDone;
		tinyAttackText = true;
		tinyPosHP = isHP;
		//Hover doesn't count as an effect draw
		if (beenDone != "Hover" ){
			isDrawingEffects = true;
		}
	}
	/// <summary>
	/// Clears both the floating text and the effect lock, so hover text may take over again.
	/// </summary>
	public void StopTinyAttack () {
		tinyAttackText = false;
		isDrawingEffects = false;
	}
	public void StartTinyPlayerAttack (int damageAmount ) {
		tinyPlayerDamage = damageAmount;
		tinyAttackPlayerText = true;
	}
	public void StopTinyPlayerAttack () {
		tinyAttackPlayerText = false;
	}
	
	/// <summary>
	/// Lights one square relative to the player or a party member. The direction string names the
	/// offsets, e.g. "zPlus2xMinus1" lights x - 1, z + 2. Any name outside the listed cases leaves
	/// the board unchanged, and the target must stay inside 0 to 7 on both axes.
	/// </summary>
	public void ShowLightOnSquare (string myTag, string lightColor, string lightDirection) {
		
		//colors: move - blue (0,4,254) ; spell - green (0,255,0) ; attack - red (255,0,0) ; item - blue (0,0,255)
		Color32 changingColor = new Color32();
		float changingIntensity = 1;
		Texture2D newTexture = myOrigCookie;
		// Each range type gets its own colour and the range cookie; an unknown lightColor gives a
		// zeroed colour with the original cookie.
		switch (lightColor) {
		case "Movement":
			changingColor = new Color32(0,4,254,255);
			changingIntensity = 0.2f;
			newTexture = myLightCookie;
			break;
		case "AttackRange":
			changingColor = new Color32(255,0,0,255);
			changingIntensity = 0.2f;
			newTexture = myLightCookie;
			break;
		case "SpellRange":
			changingColor = new Color32(0,255,0,255);
			changingIntensity = 0.2f;
			newTexture = myLightCookie;
			break;
		case "ItemRange":
			changingColor = new Color32(0,0,255,255);
			changingIntensity = 0.2f;
			newTexture = myLightCookie;
			break;
		}
		int tempGridX = 0;
		int tempGridZ = 0;
		// Only the player and party members are looked up; any other tag falls back to cell (0,0).
		if (myTag == "Player") {
			tempGridX = currentPlayerGridx;
			tempGridZ = currentPlayerGridz;
		}
		for (int k=0;k<currentPartyGridx.Length;k++) {
			if (partyMember[k].tag==myTag) {
				tempGridX = currentPartyGridx[k];
				tempGridZ = currentPartyGridz[k];
			}
		}
		
		switch (lightDirection) {
		case "zPlus":
				newSpot[tempGridX,tempGridZ + 1].light.color = changingColor;
				newSpot[tempGridX,tempGridZ + 1].light.cookie = newTexture;
				newSpot[tempGridX,tempGridZ + 1].SetActive(true);
				// ChangeSetLightInfo runs after the square changes, so if the mouse is already on
				// it, leaving restores the range colour rather than the square's earlier look.
				ChangeSetLightInfo (tempGridX , tempGridZ + 1 , lightColor );
			break;
		case "zMinus":
				newSpot[tempGridX,tempGridZ - 1].light.color = changingColor;
				newSpot[tempGridX,tempGridZ - 1].light.cookie = newTexture;
				newSpot[tempGridX,tempGridZ - 1].SetActive(true);
				ChangeSetLightInfo (tempGridX , tempGridZ - 1 , lightColor );
			break;
		case "xPlus":
				newSpot[tempGridX + 1,tempGridZ].light.color = changingColor;
				newSpot[tempGridX + 1,tempGridZ].light.cookie = newTexture;
				newSpot[tempGridX + 1,tempGridZ].SetActive(true);
				ChangeSetLightInfo (tempGridX + 1 , tempGridZ , lightColor );
			break;
		case "xMinus":
				newSpot[tempGridX - 1,tempGridZ].light.color = changingColor;
				newSpot[tempGridX - 1,tempGridZ].light.cookie = newTexture;
				newSpot[tempGridX - 1,tempGridZ].SetActive(true);
				ChangeSetLightInfo (tempGridX - 1 , tempGridZ , lightColor );
			break;
		case "zPlusPlus":
				newSpot[tempGridX,tempGridZ + 2].light.color = changingColor;
				newSpot[tempGridX,tempGridZ + 2].light.cookie = newTexture;
				newSpot[tempGridX,tempGridZ + 2].SetActive(true);
				ChangeSetLightInfo (tempGridX , tempGridZ + 2 , lightColor );
			break;
		case "zMinusMinus":
				newSpot[tempGridX,tempGridZ - 2].light.color = changingColor;
				newSpot[tempGridX,tempGridZ - 2].light.cookie = newTexture;
				newSpot[tempGridX,tempGridZ - 2].SetActive(true);
				ChangeSetLightInfo (tempGridX , tempGridZ - 2 , lightColor );
			break;
		case "xPlusPlus":
				newSpot[tempGridX + 2,tempGridZ].light.color = changingColor;
				newSpot[tempGridX + 2,tempGridZ].light.cookie = newTexture;
				newSpot[tempGridX + 2,tempGridZ].SetActive(true);
				ChangeSetLightInfo (tempGridX + 2 , tempGridZ , lightColor );
			break;
		case "xMinusMinus":
				newSpot[tempGridX - 2,tempGridZ].light.color = changingColor;
				newSpot[tempGridX - 2,tempGridZ].light.cookie = newTexture;
				newSpot[tempGridX - 2,tempGridZ].SetActive(true);
				ChangeSetLightInfo (tempGridX - 2 , tempGridZ , lightColor );
			break;
		case "zPlusxPlus":
				newSpot[tempGridX + 1 ,tempGridZ + 1].light.color = changingColor;
				newSpot[tempGridX + 1 ,tempGridZ + 1].light.cookie = newTexture;
				newSpot[tempGridX + 1 ,tempGridZ + 1].SetActive(true);
				ChangeSetLightInfo (tempGridX + 1, tempGridZ + 1 , lightColor );
			break;
		case "zMinusxMinus":
				newSpot[tempGridX - 1, tempGridZ - 1].light.color = changingColor;
				newSpot[tempGridX - 1,tempGridZ - 1].light.cookie = newTexture;
				newSpot[tempGridX - 1, tempGridZ - 1].SetActive(true);
				ChangeSetLightInfo (tempGridX - 1 , tempGridZ - 1 , lightColor );
			break;
		case "zPlusxMinus": //-,+
				newSpot[tempGridX - 1,tempGridZ + 1].light.color = changingColor;
				newSpot[tempGridX - 1,tempGridZ + 1].light.cookie = newTexture;
				newSpot[tempGridX - 1,tempGridZ + 1].SetActive(true);
				ChangeSetLightInfo (tempGridX - 1 , tempGridZ + 1, lightColor );
			break;
		case "zMinusxPlus":
				newSpot[tempGridX + 1 ,tempGridZ - 1].light.color = changingColor;
				newSpot[tempGridX + 1 ,tempGridZ - 1].light.cookie = newTexture;
				newSpot[tempGridX + 1 ,tempGridZ - 1].SetActive(true);
				ChangeSetLightInfo (tempGridX + 1 , tempGridZ - 1 , lightColor );
			break;
		case "zPlusxPlus2":
				newSpot[tempGridX + 2 ,tempGridZ + 2].light.color = changingColor;
				newSpot[tempGridX + 2 ,tempGridZ + 2].light.cookie = newTexture;
				newSpot[tempGridX + 2 ,tempGridZ + 2].SetActive(true);
				ChangeSetLightInfo (tempGridX + 2 , tempGridZ + 2 , lightColor );
			break;
		case "zMinusxMinus2":
				newSpot[tempGridX - 2, tempGridZ - 2].light.color = changingColor;
				newSpot[tempGridX - 2 ,tempGridZ - 2].light.cookie = newTexture;
				newSpot[tempGridX - 2, tempGridZ - 2].SetActive(true);
				ChangeSetLightInfo (tempGridX - 2 , tempGridZ - 2 , lightColor );
			break;
		case "zPlusxMinus2":
				newSpot[tempGridX - 2,tempGridZ + 2].light.color = changingColor;
				newSpot[tempGridX - 2,tempGridZ + 2].light.cookie = newTexture;
				newSpot[tempGridX - 2,tempGridZ + 2].SetActive(true);
				ChangeSetLightInfo (tempGridX - 2 , tempGridZ + 2 , lightColor );
			break;
		case "zMinusxPlus2":
				newSpot[tempGridX + 2 ,tempGridZ - 2].light.color = changingColor;
				newSpot[tempGridX + 2 ,tempGridZ - 2].light.cookie = newTexture;
				newSpot[tempGridX + 2 ,tempGridZ - 2].SetActive(true);
				ChangeSetLightInfo (tempGridX + 2 , tempGridZ - 2 , lightColor );
			break;
		case "zPlus2xPlus1":
				newSpot[tempGridX + 1 ,tempGridZ + 2].light.color = changingColor;
				newSpot[tempGridX + 1 ,tempGridZ + 2].light.cookie = newTexture;
				newSpot[tempGridX + 1 ,tempGridZ + 2].SetActive(true);
				ChangeSetLightInfo (tempGridX + 1 , tempGridZ + 2 , lightColor );
			break;
		case "zMinus2xMinus1":
				newSpot[tempGridX - 1 ,tempGridZ - 2].light.color = changingColor;
				newSpot[tempGridX - 1 ,tempGridZ - 2].light.cookie = newTexture;
				newSpot[tempGridX - 1 ,tempGridZ - 2].SetActive(true);
				ChangeSetLightInfo (tempGridX - 1 , tempGridZ - 2 , lightColor );
			break;
		case "zPlus2xMinus1":
				newSpot[tempGridX - 1 ,tempGridZ + 2].light.color = changingColor;
				newSpot[tempGridX - 1 ,tempGridZ + 2].light.cookie = newTexture;
				newSpot[tempGridX - 1 ,tempGridZ + 2].SetActive(true);
				ChangeSetLightInfo (tempGridX - 1 , tempGridZ + 2 , lightColor );
			break;
		case "zMinus2xPlus1":
				newSpot[tempGridX + 1 ,tempGridZ - 2].light.color = changingColor;
				newSpot[tempGridX + 1 ,tempGridZ - 2].light.cookie = newTexture;
				newSpot[tempGridX + 1 ,tempGridZ - 2].SetActive(true);
				ChangeSetLightInfo (tempGridX + 1 , tempGridZ - 2 , lightColor );
			break;
		case "zPlus1xPlus2":
				newSpot[tempGridX + 2 ,tempGridZ + 1].light.color = changingColor;
				newSpot[tempGridX + 2 ,tempGridZ + 1].light.cookie = newTexture;
				newSpot[tempGridX + 2 ,tempGridZ + 1].SetActive(true);
				ChangeSetLightInfo (tempGridX + 2 , tempGridZ + 1 , lightColor );
			break;
		case "zMinus1xMinus2":
				newSpot[tempGridX - 2 ,tempGridZ - 1].light.color = changingColor;
				newSpot[tempGridX - 2 ,tempGridZ - 1].light.cookie = newTexture;
				newSpot[tempGridX - 2 ,tempGridZ - 1].SetActive(true);
				ChangeSetLightInfo (tempGridX - 2 , tempGridZ - 1 , lightColor );
			break;
		case "zPlus1xMinus2":
				newSpot[tempGridX - 2 ,tempGridZ + 1].light.color = changingColor;
				newSpot[tempGridX - 2 ,tempGridZ + 1].light.cookie = newTexture;
				newSpot[tempGridX - 2 ,tempGridZ + 1].SetActive(true);
				ChangeSetLightInfo (tempGridX - 2 , tempGridZ + 1 , lightColor );
			break;
		case "zMinus1xPlus2":
				newSpot[tempGridX + 2 ,tempGridZ - 1].light.color = changingColor;
				newSpot[tempGridX + 2 ,tempGridZ - 1].light.cookie = newTexture;
				newSpot[tempGridX + 2 ,tempGridZ - 1].SetActive(true);
				ChangeSetLightInfo (tempGridX + 2 , tempGridZ - 1 , lightColor );
			break;
		}
	
	}
	
	/// <summary>
	/// Same as ShowLightOnSquare, but the offset is given as numbers instead of a name, which
	/// allows reaches beyond two cells; x + xDir and z + zDir must stay inside 0 to 7.
	/// </summary>
	public void ShowLightOnSquare3Plus (string myTag, string lightColor, int zDir, int xDir) {
		
		//colors: move - blue (0,4,254) ; spell - green (0,255,0) ; attack - red (255,0,0) ; item - blue (0,0,255)
		Debug.Log ("z"+zDir+"; x"+xDir);
		
		Color32 changingColor = new Color32();
		float changingIntensity = 1;
		Texture2D newTexture = myOrigCookie;
		switch (lightColor) {
		case "Movement":
			changingColor = new Color32(0,4,254,255);
			changingIntensity = 0.2f;
			newTexture = myLightCookie;
			break;
		case "AttackRange":
			changingColor = new Color32(255,0,0,255);
			changingIntensity = 0.2f;
			newTexture = myLightCookie;
			break;
		case "SpellRange":
			changingColor = new Color32(0,255,0,255);
			changingIntensity = 0.2f;
			newTexture = myLightCookie;
			break;
		case "ItemRange":
			changingColor = new Color32(0,0,255,255);
			changingIntensity = 0.2f;
			newTexture = myLightCookie;
			break;
		}
		int tempGridX = 0;
		int tempGridZ = 0;
		if (myTag == "Player") {
			tempGridX = currentPlayerGridx;
			tempGridZ = currentPlayerGridz;
		}
		for (int k=0;k<currentPartyGridx.Length;k++) {
			if (partyMember[k].tag==myTag) {
				tempGridX = currentPartyGridx[k];
				tempGridZ = currentPartyGridz[k];
			}
		}
		
		Debug.Log("new z"+tempGridZ+"; x"+tempGridX);
			newSpot[tempGridX + xDir,tempGridZ + zDir].light.color = changingColor;
			newSpot[tempGridX + xDir,tempGridZ + zDir].light.cookie = newTexture;
			newSpot[tempGridX + xDir,tempGridZ + zDir].SetActive(true);
			ChangeSetLightInfo (tempGridX + xDir, tempGridZ + zDir , lightColor );
		
	}
	
	/// <summary>
	/// "all" rebuilds the board from occupancy alone; "MouseLit" only puts back the square the
	/// mouse just left. Any other value does nothing.
	/// </summary>
	public void ResetLights(string whichLights) {
		if (whichLights == "all") {
			for (int i=0;i<8;i++) {
				for (int j=0;j<8;j++) {
					// The player's cell is recoloured blue but its active state is left as it was.
					// Every other cell is switched off first and then switched back on below if a
					// party member or enemy stands on it.
					if (i==currentPlayerGridx && j==currentPlayerGridz ) {
						newSpot[i,j].light.color = new Color32(0,4,254,255);
						newSpot[i,j].light.cookie = myOrigCookie;
						// When the hovered square is rewritten, its saved restore state is updated
						// too, so moving the mouse away afterwards does not bring back a range
						// colour that has already been cleared.
						if (litByMouse.x == i && litByMouse.y == j) {
							wasFilteredBy = myOrigCookie;
							wasLitBy = new Color32(0,4,254,255);
							wasLit = 1;
						}
					}
					else {
						newSpot[i,j].light.cookie = myOrigCookie;
						newSpot[i,j].SetActive(false);
						if (litByMouse.x == i && litByMouse.y == j) {
							wasFilteredBy = myOrigCookie;
							wasLitBy = Color.clear;
							wasLit = -1;
						}
					}
					for (int k=0;k<currentPartyGridx.Length;k++) {
						if (i==currentPartyGridx[k] && j==currentPartyGridz[k] ) {
							newSpot[i,j].light.color = new Color32(0,4,254,255);
							newSpot[i,j].SetActive (true);
							if (litByMouse.x == i && litByMouse.y == j) {
								wasFilteredBy = myOrigCookie;
								wasLitBy = new Color32(0,4,254,255);
								wasLit = 1;
							}
						}
					}
					for (int k=0;k<currentEnemyGridx.Length;k++) {
						if (i==currentEnemyGridx[k] && j==currentEnemyGridz[k] ) {
							newSpot[i,j].light.color = new Color32(255,0,0,255);
							newSpot[i,j].SetActive (true);
							if (litByMouse.x == i && litByMouse.y == j) {
								wasFilteredBy = myOrigCookie;
								wasLitBy = new Color32(255,0,0,255);
								wasLit = 1;
							}
						}
					}
				}
			}
		}
		else if (whichLights == "MouseLit"){
			// Runs only when a square is hovered and a restore was requested: a square that was
			// off is hidden again, one that was on gets its saved colour and cookie back.
			if (litByMouse.x != -1) {
				if (exiting) {
					if (wasLit == -1) {
						newSpot[(int)litByMouse.x,(int)litByMouse.y].SetActive (false);
					}
					else if (wasLit == 1) {
						newSpot[(int)litByMouse.x,(int)litByMouse.y].light.color = wasLitBy;
						newSpot[(int)litByMouse.x,(int)litByMouse.y].light.cookie = wasFilteredBy;
					}
					exiting = false;
				}
			}
			exiting = false;
		}
	}
	
	/// <summary>
	/// A failure restarts the 5-second message timer; success sets a flag that OnGUI shows without
	/// a time limit.
	/// </summary>
	public void ChangeAttackStatus (string attackStatus) {
		if (attackStatus == "AttackFailed") {
			attackFailed = true;
			timerAttackBox = 0;
		}
		else if (attackStatus == "AttackSucceeds") {
			attackSucceeds = true;
		}
	}
	
	public void ChangeFlee (bool myFlight) {
		fleeing = myFlight;
	}
	
	public void ChangeTurnRemain (int turnPtsLeft) {
		turnRemain = turnPtsLeft.ToString();
	}
	
	/// <summary>
	/// Also restarts the spell message timer, so a failure that follows is shown for a full 5
	/// seconds.
	/// </summary>
	public void ShowSpellInfoClick (bool showInfo ) {
		showSpellInfoClick = showInfo;
		timerSpellBox = 0;
	}
	
	public void ShowItemInfoClick (bool showInfo ) {
		showItemInfoClick = showInfo;
		timerItemBox = 0;
	}
	
	/// <summary>
	/// "SpellFailed" and "MPFailed" each restart the 5-second window for their message; any other
	/// string is ignored.
	/// </summary>
	public void ChangeSpellStatus (string spellStatus) {
		if (spellStatus == "SpellFailed") {
			spellFailed = true;
			timerSpellBox = 0;
		}
		else if (spellStatus == "SpellSucceeds") {
			spellSucceeds = true;
		}
		else if (spellStatus == "MPFailed") {
			MPFailed = true;
			timerSpellBox = 0;
		}
	}
	
	public void ChangeItemStatus (string itemStatus) {
		if (itemStatus == "ItemFailed") {
			itemFailed = true;
			timerItemBox = 0;
		}
		else if (itemStatus == "ItemSucceeds") {
			itemSucceeds = true;
		}
	}
	
	public void ChangeSpellWithRange (bool withRange) {
		spellWithRange = withRange;
	}
	
	public void ChangeItemWithRange (bool withRange) {
		itemWithRange = withRange;
	}
	
	public void ChangeDisplayingMovement (bool dispMove) {
		displayingMovement = dispMove;
	}
	
	/// <summary>
	/// Returns the column of a player, party member or enemy, or -1 when the tag is not found under
	/// the given objectType.
	/// </summary>
	public int GetGridX (string whoseTag, string objectType) {
		int gridX = -1;
		if (whoseTag == "Player") {
			gridX = currentPlayerGridx;
		}
		else 	if (objectType == "Party") {
			for (int k=0;k<partyMember.Length;k++) {
				if (partyMember[k].tag==whoseTag) {
					gridX = currentPartyGridx[k];
				}
			}
		}
		else { 
			if (objectType == "Enemy") {
				for (int k=0;k<enemyMember.Length;k++) {
					if (enemyMember[k].tag==whoseTag) {
						gridX = currentEnemyGridx[k];
					}
				}
			}
		}
		return gridX;
	}
	
	public int GetGridZ (string whoseTag, string objectType) {
		int gridZ = -1;
		if (whoseTag == "Player") {
			gridZ = currentPlayerGridz;
		}
		else 	if (objectType == "Party") {
			for (int k=0;k<partyMember.Length;k++) {
				if (partyMember[k].tag==whoseTag) {
					gridZ = currentPartyGridz[k];
				}
			}
		}
		else { 
			if (objectType == "Enemy") {
				for (int k=0;k<enemyMember.Length;k++) {
					if (enemyMember[k].tag==whoseTag) {
						gridZ = currentEnemyGridz[k];
					}
				}
			}
		}
		return gridZ;
	}
	
	/// <summary>
	/// Converts a combatant's grid cell to world x and z: on a board centred at the world origin,
	/// cell (2,4) gives (-2.25, 0.75). The tag must be found, since an index of -1 cannot be used
	/// in the offset tables.
	/// </summary>
	public Vector2 myGamePosition (string myTag, string myObjType ) {
		int myGridX, myGridZ;
		myGridX = GetGridX(myTag,myObjType);
		myGridZ = GetGridZ(myTag,myObjType);
		float gamePositionX = originalPosition.x + xPointFloat[myGridX];
		float gamePositionZ = originalPosition.z + zPointFloat[myGridZ];
		Debug.Log ("myGamePosition: "+new Vector2(gamePositionX, gamePositionZ));
		return new Vector2(gamePositionX, gamePositionZ);
	}
	
	public void LightMousedSquare() {
		
		// The board's outer edges lie half a cell beyond the outer centres: with the origin at 0
		// they are ±(5.25 + 0.75) = ±6.
		float borderCheckMaxX = originalPosition.x + xPointFloat[7] + 0.5f*gridSize;
		float borderCheckMinX = originalPosition.x + xPointFloat[0] - 0.5f*gridSize;
		float borderCheckMaxZ = originalPosition.z + zPointFloat[7] + 0.5f*gridSize;
		float borderCheckMinZ = originalPosition.z + zPointFloat[0] - 0.5f*gridSize;
		Ray mouseRay = currentCam.camera.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		// Only hits on the object named "Land" count; a miss, or a hit on anything else, leaves
		// the hovered square as it is.
		if (Physics.Raycast(mouseRay, out hit, 500,MouseMask)) {
			if (hit.collider.gameObject.name == "Land") {
				if (hit.point.x > borderCheckMinX) {
					if (hit.point.x < borderCheckMaxX) {
						if (hit.point.z > borderCheckMinZ) {
							if (hit.point.z < borderCheckMaxZ) {
								// The half of the board on each axis is picked by comparing the
								// hit with the centre, so LightIteration tests only 4×4 cells. A
								// hit exactly on a centre line matches no half and changes
								// nothing.
								if (hit.point.x > originalPosition.x) {
									if (hit.point.z > originalPosition.z) {
										LightIteration(4,8,4,8, hit.point.x, hit.point.z);
									}
								}
								if (hit.point.x < originalPosition.x) {
									if (hit.point.z > originalPosition.z) {
										LightIteration(0,4,4,8, hit.point.x, hit.point.z);
									}
								}
								if (hit.point.x > originalPosition.x) {
									if (hit.point.z < originalPosition.z) {
										LightIteration(4,8,0,4, hit.point.x, hit.point.z);
									}
								}
								if (hit.point.x < originalPosition.x) {
									if (hit.point.z < originalPosition.z) {
										LightIteration(0,4,0,4, hit.point.x, hit.point.z);
									}
								}
							}
							else {
								// Leaving the board through any edge restores the last hovered
								// square and sets litByMouse.x to -1, so the next click finds no
								// target.
								exiting = true;
								ResetLights("MouseLit");
								litByMouse.x = -1; //reset!
							}
						}
						else {
							exiting = true;
							ResetLights("MouseLit");
							litByMouse.x = -1; //reset!
						}
					}
					else {
						exiting = true;
						ResetLights("MouseLit");
						litByMouse.x = -1; //reset!
					}
				}
				else {
					exiting = true;
					ResetLights("MouseLit");
					litByMouse.x = -1; //reset!
				}
			}
		}
		else {
		//Not necessary because you can always click outside the area
		}
	}
	
	/// <summary>
	/// Finds the cell whose centre ±0.75 strictly contains the hit. On a board centred at the
	/// origin, a hit at x 1.0, z -2.0 falls in column 4 (0 to 1.5) and row 2 (-3 to -1.5), so
	/// square (4,2) turns white. A point exactly on a cell border matches no cell.
	/// </summary>
	public void LightIteration (int xMinCheck, int xMaxCheck, int zMinCheck, int zMaxCheck, float mHitX, float mHitZ) {
		Vector2 tempToll = new Vector2 (-1,-1);
		for (int i=xMinCheck;i<xMaxCheck; i++) {
			if (originalPosition.x + xPointFloat[i] - 0.5*gridSize < mHitX && originalPosition.x + xPointFloat[i] + 0.5*gridSize > mHitX) {
				for (int j=zMinCheck;j<zMaxCheck;j++) {
					if (originalPosition.z + zPointFloat[j] - 0.5*gridSize < mHitZ && originalPosition.z + zPointFloat[j] + 0.5*gridSize > mHitZ) {
						// Only a change of square triggers work: the old square is restored first,
						// then the new one's look is saved before it is overwritten, so the
						// restore always has the right state.
						if ((int)litByMouse.x != i || (int)litByMouse.y != j) { //new square encounter
							exiting = true;
							ResetLights("MouseLit");
							if (newSpot[i,j].activeSelf) {
								wasLit = 1;
								wasLitBy = newSpot[i,j].light.color;
								wasFilteredBy = newSpot[i,j].light.cookie;
							}
							else {
								wasLit = -1;
							}
							
							// The hover colour is white at alpha 220, and the spot is switched on
							// even if the square was dark.
							newSpot[i,j].light.color = new Color32(255,255,255,220);
							newSpot[i,j].SetActive(true);
							litByMouse.x = i;
							litByMouse.y = j;
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Probes each cell centre at ground height with a sphere of radius 0.675 (gridSize × 0.45,
	/// just under half a cell), and marks the cell as an obstacle if it touches a collider named
	/// "Cube", "tree" or "Pyramid002"; other names, "Land" included, are ignored.
	/// </summary>
	public void FindObstaclesInGrid () {
		Debug.Log ("finding obstacles!");
		for (int i=0;i<8;i++) {
			for (int j=0;j<8;j++) {
				Vector3 xyPosa = originalPosition;
				xyPosa.x += xPointFloat[i];
				xyPosa.z += zPointFloat[j];
				Physics.Raycast(new Vector3(xyPosa.x, 50.0f, xyPosa.z), Vector3.down, out terrainHit, 100.0f,MouseMask);
				xyPosa.y = terrainHit.point.y;
				Collider[] myCols = Physics.OverlapSphere (xyPosa, gridSize*0.45f);
				if (myCols.Length > 0) {
					for (int k=0;k<myCols.Length;k++) {
						if (myCols[k].gameObject.name != "Land") {
							switch (myCols[k].gameObject.name) {
							case "Cube":
								GameObject.FindWithTag("Player").GetComponent<BattleClass>().TurnOnObstacle(i,j);
								Debug.Log ("cube set at "+i+", "+j);
								break;
							case "tree":
								GameObject.FindWithTag("Player").GetComponent<BattleClass>().TurnOnObstacle(i,j);
								Debug.Log ("tree set at "+i+", "+j);
								break;
							case "Pyramid002":
								GameObject.FindWithTag("Player").GetComponent<BattleClass>().TurnOnObstacle(i,j);
								Debug.Log ("tree (p) set at "+i+", "+j);
								break;
							}
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Appends one line to the sidebar, coloured and voiced by speaker tag. Text over 60 characters
	/// counts as two lines; once the count reaches 10 the sidebar is cleared before appending. At 9
	/// lines, a 70-character entry brings the count to 11, and the next call clears the sidebar and
	/// restarts at 1.
	/// </summary>
	public void AddSidebarText (string textToAdd, string whoseTag) {
		if (sidebarNumLines >=10) {
			gameObject.GetComponent<DrawBattleIcons>().ClearSidebarText(string.Empty);
		}
		int howMany = 1;
		// Empty text appends nothing but still reports the current line count to BattleClass.
		if (textToAdd != string.Empty) {
			if (textToAdd.Length > 60) {
				howMany = 2;
			}
			
			switch (whoseTag) {
				case "ePlainMan2":
					sidebarText += "<color=teal>\n"+textToAdd+"</color>";
					sidebarNumLines += howMany;
					break;
				case "pFighter":
					sidebarText += "<color=lime>\n"+textToAdd+"</color>";
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxF",true);
					sidebarNumLines += howMany;
					break;
				case "pHealer":
					sidebarText += "<color=orange>\n"+textToAdd+"</color>";
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxH",true);
					sidebarNumLines += howMany;
					break;
				case "pThief":
					sidebarText += "<color=silver>\n"+textToAdd+"</color>";
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxT",true);
					sidebarNumLines += howMany;
					break;
				case "pBard":
					sidebarText += "<color=aqua>\n"+textToAdd+"</color>";
					GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndSideBoxB",true);
					sidebarNumLines += howMany;
					break;
				default:
					sidebarText += "\n"+textToAdd;
					
					sidebarNumLines += howMany;
					break;
			}
		}
		gameObject.GetComponent<BattleClass>().ChangeNumLinesText(sidebarNumLines);
		Debug.Log("sidebarNumLines: "+sidebarNumLines);
	}
	
	/// <summary>
	/// The "ePlainMan2" tag clears only sidebarTextH; any other value clears the main sidebar and
	/// resets its line count.
	/// </summary>
	public void ClearSidebarText (string whoseTag) {
		if (whoseTag == "ePlainMan2") {
			sidebarTextH = string.Empty;
		}
		else {
			sidebarText = string.Empty;
			sidebarNumLines = 0;
		}
	}
	
	/// <summary>
	/// Called after a square has been lit for a range: if that square is the one under the mouse,
	/// its saved restore state becomes the range colour and cookie, so leaving it keeps the range
	/// visible. Movement copies the spot's current colour, while the other types store their fixed
	/// colours.
	/// </summary>
	public void ChangeSetLightInfo(int myGridX, int myGridZ, string myLightColor) {
		if (myGridX == (int)litByMouse.x && myGridZ == (int)litByMouse.y && myLightColor=="Movement") {
			Debug.Log("setting ChangeSetLightInfo to blue");
			wasLitBy = newSpot[myGridX,myGridZ].light.color;
			wasFilteredBy = newSpot[myGridX,myGridZ].light.cookie;
			wasLit = 1;
		}
		else if (myGridX == (int)litByMouse.x && myGridZ == (int)litByMouse.y && myLightColor=="SpellRange") {
			Debug.Log("setting ChangeSetLightInfo to green");
			wasLitBy = new Color32(0,255,0,255);
			wasFilteredBy = newSpot[myGridX,myGridZ].light.cookie;
			wasLit = 1;
		}
		
		else if (myGridX == (int)litByMouse.x && myGridZ == (int)litByMouse.y && myLightColor=="ItemRange") {
			Debug.Log("setting ChangeSetLightInfo to item");
			wasLitBy = new Color32(0,0,255,255);
			wasFilteredBy = newSpot[myGridX,myGridZ].light.cookie;
			wasLit = 1;
		}
		else if (myGridX == (int)litByMouse.x && myGridZ == (int)litByMouse.y && myLightColor=="AttackRange") {
			Debug.Log("setting ChangeSetLightInfo to attack");
			wasLitBy = new Color32(255,0,0,255);
			wasFilteredBy = newSpot[myGridX,myGridZ].light.cookie;
			wasLit = 1;
		}
	}
	
	public void TurnOnOffInWorldIcons (bool isIconOn) {
		inWorldIconsOn = isIconOn;
	}
	
	/// <summary>
	/// Shows or hides every renderer under the object; this GetComponentsInChildren overload skips
	/// components on inactive children.
	/// </summary>
	public void RenderersOnOff (GameObject partyObject, bool turnOn)
	{
		Renderer[] playerRenderers	= partyObject.GetComponentsInChildren<Renderer> ();
		foreach (Renderer item in playerRenderers)
		{
			item.enabled = turnOn;
		}
	}
	
	/// <summary>
	/// Returns the component to its start-of-battle state: flags, timers and layouts are reset, and
	/// the 64 spots and the extra light are destroyed and recreated. Destroy takes effect at the
	/// end of the frame, while the new clones exist at once. Grid indices and combatant arrays are
	/// left for the next DrawBattle to overwrite.
	/// </summary>
	public void ResetDrawBattleIcons () {
		btlStartAmbush = false;
		inWorldIconsOn = true;
		battleOn = false;
		bndYFigured = false;
		iconOn = true;
		closeIn = false;
		farAway = false;
		drawButton = true;
		hoveringRange = false;
		displayingMovement = false;
		attackClicked = false;
		attackFailed = false;
		attackSucceeds = false;
		fleeing = false;
		timerAttackBox = 0;
		timerSpellBox = 0;
		timerItemBox = 0;
		spellClicked = false;
		showSpellInfoClick = false;
		spellFailed = false;
		spellSucceeds = false;
		MPFailed = false;
		spellWithRange = false;
		itemClicked = false;
		showItemInfoClick = false;
		itemFailed = false;
		itemSucceeds = false;
		itemWithRange = false;
		tinyAttackText = false;
		tinyDamage = 0;
		tinyAttackPlayerText = false;
		tinyPlayerDamage = 0;
		boxHeight = 200;
		boxWidth = 1024;
		rectIcon = new Rect[8];
		rectButtons = new Rect[4];
		keyCombatantIcons = new string[4];
		valueCombatantIcons = new Texture2D[4];
		tempKeyTurnArray = new string[4];
		combatantIcons = new Texture2D[4];
		sidebarNumLines = 0;
		sidebarNumLinesH = 0;
		drawPoisonIcon = false;
		turnRemain = string.Empty;
		offset = new Vector3(0.0f, 0.75f, 0.0f);
		litByMouse = new Vector2(-1,-1);
		exiting = false;
		wasLit = -1;
		for (int j=0;j<8;j++) {
			for (int k=0;k<8;k++) {
				Destroy(newSpot[j,k]);
				newSpot[j,k] = Instantiate(spotParty1, spotParty1.transform.position, spotParty1.transform.rotation) as GameObject;
				newSpot[j,k].light.color = Color.green;
				newSpot[j,k].SetActive(false);
			}
		}
		gridProjector.SetActive(false);
		spotParty1.SetActive(false);
		spotEnemy1.SetActive(false);
		//Generate a light for spot
		Destroy(theLight);
		theLight = new GameObject("The Light");
		theLight.AddComponent<Light>();
		Color lightColor = new Color32(0,4,254,255);
		theLight.light.color = lightColor;
		theLight.transform.position = spotParty1.transform.position;
		
		rectIcon[0] = new Rect(60,200,50,50);
		rectIcon[1] = new Rect(120,200,50,50);
		rectIcon[2] = new Rect(180,200,50,50);
		rectIcon[3] = new Rect(240,200,50,50);
		rectIcon[4] = new Rect(300,200,50,50);
		rectIcon[5] = new Rect(360,200,50,50);
		rectIcon[6] = new Rect(420,200,50,50);
		rectIcon[7] = new Rect(480,200,50,50);
		
		Debug.Log("screen width is " + Screen.width);
		
		if (Screen.width > 1500) {
			rectButtons[0] = new Rect(0,200,button1Width,button1Height);
			rectButtons[1] = new Rect(220,200,button2Width,button2Height);
			rectButtons[2] = new Rect(400,200,button3Width,button3Height);
			rectButtons[3] = new Rect(680,200,button4Width,button4Height);
		}
		else {
			rectButtons[0] = new Rect(0,200,button1Width,button1Height);
			rectButtons[1] = new Rect(180,200,button2Width,button2Height);
			rectButtons[2] = new Rect(305,200,button3Width,button3Height);
			rectButtons[3] = new Rect(535,200,button4Width,button4Height);
		}
		
		player1 = GameObject.FindWithTag("Player");
	
		hSliderValue1 = 10;
		hSliderValue2 = 10;
		hSliderValue3 = 10;
		hSliderValue4 = 10;
		
		hSliderValue1Temp = 10;
		hSliderValue2Temp = 10;
		hSliderValue3Temp = 10;
		hSliderValue4Temp = 10;
		
		sidebarText = string.Empty;
		sidebarTextH = string.Empty;
		Debug.Log("ResetDrawBattleIcons has run!");
	}
	
	/// <summary>
	/// Calls must alternate: false records which spots were on and hides them, true turns back on
	/// only the recorded ones. A second false before a true finds every spot already off and
	/// records all as off.
	/// </summary>
	public void ActivatingAllLights (bool turnOn) {
		for (int i=0;i<8;i++) {
			for (int j=0;j<8;j++) {
				if (turnOn) {
					if (lightActive[i,j]) {
						newSpot[i,j].SetActive(true);
					}
				}
				else if (newSpot[i,j].activeSelf) {
					lightActive[i,j] = true;
					newSpot[i,j].SetActive(false);
				}
				else {
					lightActive[i,j] = false;
				}
			}
		}
	}
	
	/// <summary>
	/// Draws either floating text or a 50×50 icon just above a combatant's head. The head point is
	/// the capsule height times the y scale plus 0.3 above the feet; WorldToScreenPoint measures y
	/// upward while GUI measures it downward, so y is flipped.
	/// </summary>
	void DrawIcons(ref GameObject combatant, ref Texture2D comIcon, float charAdjustment) {
		if (!iconOn) {
			return;
		}		
		//Combatant = current char, tinyAttackText = is there text (quick boolean), tinyDamage = how much damage
		//BeenDamagedTag = tag of hurt/healed char, BeenDoneToMe = what was done (healed, hurt, etc.), tinyPosHP true = hp change
		if (tinyAttackText && combatant.tag==BeenDamagedTag) {
			float yHeights = combatant.GetComponent<CapsuleCollider>().height;
			npcPosition = cam.WorldToScreenPoint(combatant.transform.position + (yHeights * combatant.transform.localScale.y + 0.3f)*Vector3.up);
			npcPosition.y = Screen.height - npcPosition.y;
			tempbgcolor = GUI.backgroundColor;
			//Invisible background
			tempbgcolor.a = 0;
			GUI.backgroundColor = tempbgcolor;
			
			GUI.BeginGroup (new Rect(npcPosition.x-64,npcPosition.y-64,128,200));
			Debug.Log ("damage: "+tinyDamage+"; posHP: "+tinyPosHP) ;
			// Reads as (non-zero change and HP flag) or Hover: an HP change or a hover shows the
			// bar and numbers, and anything else shows the BeenDoneToMe word in large type.
			if (tinyDamage != 0 && tinyPosHP || BeenDoneToMe == "Hover"){
				float maxHPValue = 0;
				float curHPValue = 0;
				float curMPValue = 0;
				// A zero change prints no number, only the bar and totals, which is the hover
				// case.
				if (tinyDamage > 0) {
					GUI.Box(new Rect(0,0,128,35),"<b>+"+tinyDamage+"</b>HP",tinyTextStyle);
				}
				else if (tinyDamage < 0) {
					GUI.Box(new Rect(0,0,128,35),"<b>"+tinyDamage+"</b>HP",tinyTextStyle);
				}
				else {}
				
				GUI.BeginGroup (new Rect (0,40,128,32));
					GUI.Box (new Rect(0,0,128,32),maxHealthBar);
					if (combatant.tag == "Player") {
						maxHPValue = combatant.GetComponent<CollidePlayer>().playerInfo.GetMaxHP();
						curHPValue = combatant.GetComponent<CollidePlayer>().playerInfo.GetCurrentHP();
						curMPValue = combatant.GetComponent<CollidePlayer>().playerInfo.GetCurrentMP();
					}
					else {
						maxHPValue = combatant.GetComponent<NPCClientSide>().charInfo.GetMaxHP();
						curHPValue = combatant.GetComponent<NPCClientSide>().charInfo.GetCurrentHP();
						curMPValue = combatant.GetComponent<NPCClientSide>().charInfo.GetCurrentMP();
					}
					// The current-HP bar is clipped by a group whose width is the HP fraction of
					// 128 pixels: 45 of 60 HP gives 96 pixels.
					GUI.BeginGroup (new Rect (0,0,curHPValue/maxHPValue*128,32));
						GUI.Box (new Rect(0,0,128,32),curHealthBar);
					GUI.EndGroup ();
				GUI.EndGroup ();
				GUI.BeginGroup (new Rect (0,60,128,32));
				// tinyTextStyle is shared by all calls, so its font size is changed only for this
				// box and then put back.
				int temp = tinyTextStyle.fontSize;
				tinyTextStyle.fontSize = 19;
				GUI.Box(new Rect(0,0,128,32), "<b>"+curHPValue+ "</b>HP <b>/ "+curMPValue+"</b>MP",tinyTextStyle);
				tinyTextStyle.fontSize = temp;
				GUI.EndGroup();
			}
			else {
				int temp = tinyTextStyle.fontSize;
				tinyTextStyle.fontSize = 24;
				GUI.Box(new Rect(0,0,128,200),"<b>"+BeenDoneToMe+"</b>",tinyTextStyle);
				tinyTextStyle.fontSize = temp;
			}
			// Poisoned combatants get a "Poisoned!" box on top of whichever floating text is
			// showing.
			if (combatant.tag != "Player") {
				if (combatant.GetComponent<NPCClientSide>().charInfo.GetCurrentPoisonEffect()) {
					GUI.Box(new Rect(0,18,100,75),"Poisoned!",tinyTextStyle);
				}
			}
			else {
				if (combatant.GetComponent<CollidePlayer>().playerInfo.GetCurrentPoisonEffect()) {
					GUI.Box(new Rect(0,18,100,75),"Poisoned!",tinyTextStyle);
				}
			}
			GUI.EndGroup();
		}
		else {
			// Without floating text the head icon is centred on the head point, over a transparent
			// background.
			npcPosition = cam.WorldToScreenPoint(combatant.transform.position + (combatant.GetComponent<CapsuleCollider>().height * combatant.transform.localScale.y + 0.3f)*Vector3.up);
			npcPosition.y = Screen.height - npcPosition.y;
			tempbgcolor = GUI.backgroundColor;
			//Invisible background
			tempbgcolor.a = 0;
			GUI.backgroundColor = tempbgcolor;
			GUI.BeginGroup(new Rect(npcPosition.x - 25,npcPosition.y - 25,50,50));
			GUI.Box (new Rect(0,0,50,50),comIcon);
			GUI.EndGroup();
		}
	}
}
