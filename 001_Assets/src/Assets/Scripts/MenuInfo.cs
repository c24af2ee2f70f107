/*
 * Draws an immediate-mode battle overlay for a four-character party. It has a corner toggle that
 * reveals a portrait and a clickable HP/MP list, ITEM, CAST SPELL and NOTES buttons with hover
 * hints, pop-up lists of usable spells and grouped items, and a small readout floating over the
 * last affected character. Picking a spell or item arms a targeting mode: the next left click
 * casts a ray into the scene, and a hit on a party tag is passed to CastSpell or UseItem. Those
 * methods change stats at once, then start coroutines that animate, show the result, spend MP or
 * the item, and later hide the readout. Flags and timers set by the public methods decide, on
 * every OnGUI pass, which hint box is drawn.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class MenuInfo : MonoBehaviour {

	/// <summary>
	/// Layout rects for the bottom button row, filled in Start; indices 1, 2 and 3 carry ITEM, CAST
	/// SPELL and NOTES, and every hint box and pop-up list is positioned from the center of one of
	/// them.
	/// </summary>
	private Rect[] rectButtons = new Rect[4]; 
	/// <summary>
	/// Every button is 40 pixels high; the widths set the rects built in Start.
	/// </summary>
	private const int button1Height = 40;
	private const int button1Width = 140;
	private const int button1HOffset = 170;
	private const int button1WOffset = 380;

	private const int button2Height = 40;
	private const int button2Width = 85;
	private const int button2HOffset = 120;
	private const int button2WOffset = 380;
	
	private const int button3Height = 40;
	private const int button3Width = 190;
	private const int button3HOffset = 70;
	private const int button3WOffset = 380;

	private const int button4Height = 40;
	private const int button4Width = 190;
	private const int button4HOffset = 70;
	private const int button4WOffset = 380;

	public GUISkin battleSkin;
	public GUIStyle NoBFTextStyle;
	public GUIStyle demoTextStyle;
	public GUIStyle tinyTextStyle;

	public Texture2D infoToggleOn;
	public Texture2D infoToggleOff;
	
	public Texture2D iconFighter;
	public Texture2D iconHealer;
	public Texture2D iconThief;
	public Texture2D iconBard;

	public Texture2D sidebarBox;
	public GUIStyle sideTextStyle;
	private string sidebarText;
	private int sidebarNumLines;
	
	/// <summary>
	/// Receives the [range, effect points, MP cost] triple from SpellList.GetSpellInfo; it is
	/// reassigned on every lookup, including each pass of the spell-list loops.
	/// </summary>
	private int[] tempSpellInfo = new int[3];
	private int[] tempItemInfo = new int[2];
	/// <summary>
	/// Tag of the party member who acts, starting as "Player" and changed by clicking a row in the
	/// party list; it picks the caster, whose spell list is shown, and the portrait.
	/// </summary>
	private string selectedPartyMem = "Player";

	/// <summary>
	/// Object tagged "Player" at Start; its SpellList supplies every spell definition and its
	/// playerInfo inventory feeds the item list, whoever is selected.
	/// </summary>
	private GameObject player1;

	private Rect rectInfoOn, rectInfoOff;

	/// <summary>
	/// infoAvailable, set only through ChangeInfoAvailable, gates everything drawn here, the
	/// floating readout included; infoOn is flipped by the corner toggle and gates the party list,
	/// action buttons and pop-ups.
	/// </summary>
	private bool infoOn;
	private bool infoAvailable;
	/// <summary>
	/// Scratch copy of GUI.backgroundColor, used to force its alpha to 1 before the action buttons
	/// and to 0 before the floating readout.
	/// </summary>
	private Color tempbgcolor;

	/// <summary>
	/// True while the matching pop-up list is open; picking a row or moving the mouse out of the
	/// list area clears it.
	/// </summary>
	private bool spellClicked;
	private bool itemClicked;
	private bool notesClicked;

	public Texture2D whiteNinety;
	public Texture2D white;
	public Texture2D battleBoxBottom;
	public Texture2D battleBoxBottom2;
	public Texture2D battleBoxBottom3;
	public Texture2D battleBoxBottom4;
	public Texture2D battleBoxBottom5;
	public Texture2D battleBoxBottom6;

	/// <summary>
	/// Seconds since a hint box was last reset, added up only on Repaint events while the mouse is
	/// off the button; failure messages stay visible while their timer is under 5.
	/// </summary>
	private float timerAttackBox;
	private float timerSpellBox;
	private float timerItemBox;
	
	/// <summary>
	/// Armed by ShowSpellInfo when the caster has enough MP; while true a hint asks for a target
	/// and the next left click picks one.
	/// </summary>
	private bool showSpellInfoClick;
	/// <summary>
	/// spellFailed and MPFailed show a message for 5 seconds and then clear themselves in OnGUI;
	/// spellSucceeds keeps the Success box drawn while it is true.
	/// </summary>
	private bool spellFailed;
	private bool spellSucceeds;
	private bool MPFailed;
	private bool spellWithRange;

	private bool showItemInfoClick;
	private bool itemFailed;
	private bool itemSucceeds;
	private bool itemWithRange;

	/// <summary>
	/// Caster's multiplier, read in CastSpell's hp branch and used again by the spell coroutine to
	/// scale the amount it displays.
	/// </summary>
	private int damageAmp;

	/// <summary>
	/// The spell being handled: ShowSpellInfo sets these fields and CastSpell reads them, but the
	/// list loops in OnGUI also overwrite the three numbers while the list is open.
	/// </summary>
	private string currentSpellName;
	private int currentSpellRange;
	private int currentSpellEffectPoints;
	private int currentSpellMPCost;

	private string currentItemName;
	private int currentItemRange;
	private int currentItemEffectPoints;

	/// <summary>
	/// Scratch output of GetCharInfo, read right after each call to build one party row label;
	/// myTag remembers which tag that row stands for, so a click on the row can select it.
	/// </summary>
	private string myName;
	private string myTag;
	private int myHP;
	private int myMaxHP;
	private int myMP;
	private int myMaxMP;
	private bool myPoison;

	/// <summary>
	/// State of the floating readout over the object tagged BeenDamagedTag: StartTinyAttack sets it
	/// and StopTinyAttack hides it, and tinyPosHP chooses the HP-bar layout over a plain message.
	/// </summary>
	private int tinyDamage;
	private string BeenDamagedTag;
	private string BeenDoneToMe;
	private bool tinyAttackText;
	private bool tinyPosHP;
	public Texture2D maxHealthBar;
	public Texture2D curHealthBar;

	private GameObject GlobalAudio;
	/// <summary>
	/// Holder of the ChangeText component that receives companions' spoken lines.
	/// </summary>
	private GameObject mySidebarText;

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

	/// <summary>
	/// Static, so every instance shares one generator; it picks which inventory entry a steal
	/// takes.
	/// </summary>
	private static System.Random rndItem = new System.Random();


	// Use this for initialization
	void Start () {

		//Rect for toggle button for showing additional info
		rectInfoOn = new Rect(Screen.width - infoToggleOn.width - 20, Screen.height - infoToggleOn.height - 20, infoToggleOn.width, infoToggleOn.height);
		rectInfoOff = new Rect(Screen.width - infoToggleOff.width - 20, Screen.height - infoToggleOff.height - 20, infoToggleOff.width, infoToggleOff.height);

		// Wider screens spread the three buttons out: above 1500 pixels their x positions are 220,
		// 400 and 680, otherwise 180, 305 and 535. Every button sits at y 200 inside the bottom
		// group that OnGUI opens at Screen.height - 280, which puts it 80 pixels above the
		// screen's bottom edge.
		if(Screen.width > 1500)
		{	
			rectButtons[0] = new Rect(0, 200, button1Width, button1Height);
			rectButtons[1]= new Rect(220, 200, button2Width, button2Height);
			rectButtons[2]= new Rect(400, 200, button3Width, button3Height);
			rectButtons[3]= new Rect(680, 200, button3Width, button3Height);
		}
		else
		{
			rectButtons[0]= new Rect(0, 200, button1Width, button1Height);
			rectButtons[1]= new Rect(180, 200, button2Width, button2Height);
			rectButtons[2]= new Rect(305, 200, button3Width, button3Height);
			rectButtons[3]= new Rect(535, 200, button3Width, button3Height);		
		}
		// Looked up once and reused; if an object is missing from the scene at Start, later calls
		// on these references throw.
		player1 = GameObject.FindWithTag("Player");
		GlobalAudio = GameObject.Find ("GlobalAudio");
		mySidebarText = GameObject.Find("SidebarText");
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	/// <summary>
	/// Unity calls OnGUI several times per frame, once per GUI event such as layout, repaint and
	/// input, so every control and flag check below reruns on each event. Draw order matters: the
	/// party group and action buttons come first, then any open pop-up list, then the floating
	/// readout, so later items draw on top of earlier ones.
	/// </summary>
	void OnGUI()
	{
		if(infoAvailable)
		{
			GUI.skin = battleSkin;

			// While hidden, only the toggle is drawn; once shown, the party list, action buttons
			// and pop-ups follow in the same pass.
			if(!infoOn)
			{
				// Draw a toggle button for showing additional info, which you can switch to when clicked
				if(GUI.Button(rectInfoOn, infoToggleOn))
				{
					infoOn = true;
				}
			}
			//If infoOn is true, show additional info
			else if(infoOn)
			{
				//Draw toggle to switch back to hiding info
				if(GUI.Button(rectInfoOn, infoToggleOff))
				{
					infoOn = false;
				}
				// Group at (10, 20) holding the portrait and the four party rows at y 9, 29, 49
				// and 69, spaced 20 pixels apart; the 128-pixel portrait is clipped to the group's
				// 100-pixel height.
				GUI.BeginGroup(new Rect(10,20,400, 100));
				//Set current character icon
				string findWhichCharIcon = GameObject.FindWithTag(selectedPartyMem).name;
				// The icon comes from the object name of the selected member, and each case places
				// the 245x20 highlight on the row that lists that character, following the row
				// order built below. For example, with the Healer as player, a selected Thief sits
				// in the third row at y 49.
				switch(findWhichCharIcon)
				{
				case("fighter"):
					GUI.DrawTexture(new Rect(0, 0, 128, 128), iconFighter);
					//If character icon is selected in party members, show white highlight
					if(selectedPartyMem == "Player")
					{
						GUI.DrawTexture(new Rect(75,9, 245, 20), whiteNinety);
					}
					else
					{
						GUI.DrawTexture(new Rect(75,29, 245, 20), whiteNinety);
					}
					break;

				case("Healer"):
					GUI.DrawTexture(new Rect(0, 0, 128, 128), iconHealer);
					if(selectedPartyMem == "Player")
					{
						GUI.DrawTexture(new Rect(75,9, 245, 20), whiteNinety);
					}
					else if(GameObject.Find("fighter").tag == "Player")
					{
						GUI.DrawTexture(new Rect(75,29, 245, 20), whiteNinety);
					}
					else
					{
						GUI.DrawTexture(new Rect(75,49, 245, 20), whiteNinety);
					}
					break;

				case("Thief"):
					GUI.DrawTexture(new Rect(0, 0, 128, 128), iconThief);
					if(selectedPartyMem == "Player")
					{
						GUI.DrawTexture(new Rect(75,9, 245, 20), whiteNinety);
					}
					else if(GameObject.Find("Bard").tag == "Player")
					{
						GUI.DrawTexture(new Rect(75,69, 245, 20), whiteNinety);
					}
					else
					{
						GUI.DrawTexture(new Rect(75,49, 245, 20), whiteNinety);
					}
					break;
		
				case("Bard"):
					GUI.DrawTexture(new Rect(0, 0, 128, 128), iconBard);
					if(selectedPartyMem == "Player")
					{
						GUI.DrawTexture(new Rect(75,9, 245, 20), whiteNinety);
					}
					else
					{
						GUI.DrawTexture(new Rect(75,69, 245, 20), whiteNinety);
					}
					break;
				}

				// Rows list "Player" first and then the three companions in the fixed order
				// fighter, healer, thief, bard, skipping whichever character holds the Player tag;
				// with the Bard as player the rows are Player, pFighter, pHealer, pThief.
				// GetCharInfo refills the shared my* fields before each label is built, so each
				// call must come right before its own button.
				GetCharInfo("Player");
				if(GUI.Button(new Rect(75,9, 245, 20), "Player" + " \t" + "HP " + myHP + "/" + myMaxHP + "  MP " + myMP + "/" + myMaxMP + "", demoTextStyle))
				{
					selectedPartyMem = "Player";
				}
				// The companions' objects are found by name, and their current tag tells which
				// character is the player, so objects named fighter, Bard and Thief must exist and
				// be active.
				if(GameObject.Find("fighter").tag != "Player")
				{
					GetCharInfo("pFighter");
					myTag = "pFighter";
				}
				else
				{
					GetCharInfo("pHealer");
					myTag = "pHealer";
				}
				if(GUI.Button(new Rect(75,29, 245, 20), "" + myName + "" + " \t" + "HP " + myHP + "/" + myMaxHP + "  MP " + myMP + "/" + myMaxMP + "", demoTextStyle))
				{
					selectedPartyMem = myTag;
				}
				if(GameObject.Find("Bard").tag == "Player" || GameObject.Find("Thief").tag == "Player")
				{
					GetCharInfo("pHealer");
					myTag = "pHealer";
				}
				else
				{
					GetCharInfo("pThief");
					myTag = "pThief";
				}
				if(GUI.Button(new Rect(75,49, 245, 20), "" + myName + "" + "  \t" + "HP " + myHP + "/" + myMaxHP + "  MP " + myMP + "/" + myMaxMP + "", demoTextStyle))
				{
					selectedPartyMem = myTag;
				}
				if(GameObject.Find("Bard").tag == "Player")
				{
					GetCharInfo("pThief");
					myTag = "pThief";
				}
				else
				{
					GetCharInfo("pBard");
					myTag = "pBard";
				}
				if(GUI.Button(new Rect(75,69, 245, 20), "" + myName + "" + "   \t" + "HP " + myHP + "/" + myMaxHP + "  MP " + myMP + "/" + myMaxMP + "", demoTextStyle))
				{
					selectedPartyMem = myTag;
				}

				GUI.EndGroup();
			
				//Group for Item, Spell and Notes buttons
				GUI.BeginGroup(new Rect(100,Screen.height - 280, 1200, 280));
				//Draw buttons for Item, Spell, Notes
				tempbgcolor = GUI.backgroundColor;
				// Makes the action buttons draw opaque, since the floating readout sets the same
				// alpha to 0.
				tempbgcolor.a = 1.0f;
				GUI.backgroundColor = tempbgcolor;

				if(GUI.Button(rectButtons[1], "ITEM"))
				{
					itemClicked = true;			
				}
				
				if(GUI.Button(rectButtons[2], "CAST SPELL"))
				{
					spellClicked = true;
					Debug.Log("Button clicked!");
				}
		
				if(GUI.Button(rectButtons[3], "NOTES"))
				{
					notesClicked = true;
				}

				//If mouse cursor is hovering over button and it hasn't been clicked, change text to give option of what will happen on click
				if(rectButtons[1].Contains(Event.current.mousePosition) && !itemClicked)
				{
					// The hint box sits above the button: the button's top edge minus 150. For
					// ITEM at y 200 with height 40 that is 220 - 20 - 150 = 50, so the 256x128 box
					// spans y 50 to 178 in the group. Hovering also keeps the item timer at 0.
					GUI.DrawTexture(new Rect(rectButtons[1].center.x - 75, rectButtons[1].center.y - rectButtons[1].height*0.5f - 150, 256, 128), battleBoxBottom);
					GUI.Label(new Rect(rectButtons[1].center.x - 70, rectButtons[1].center.y - rectButtons[1].height*0.5f - 130, 140, 90), "Click for list\nof items");
					timerItemBox = 0f;
				}
				else
				{
					if(Event.current.type == EventType.Repaint) timerItemBox += Time.deltaTime;	// once a frame: OnGUI runs for each GUI event
				}
				
				if(rectButtons[2].Contains(Event.current.mousePosition) && !spellClicked)
				{
					GUI.DrawTexture(new Rect(rectButtons[2].center.x - 75, rectButtons[2].center.y - rectButtons[2].height*0.5f - 150, 256, 128), battleBoxBottom);
					GUI.Label(new Rect(rectButtons[2].center.x - 70, rectButtons[2].center.y - rectButtons[2].height*0.5f - 130, 140, 90), "Click for list\nof spells");
					timerSpellBox = 0f;
					// Hovering the spell button also drops a pending failure message straight
					// away.
					spellFailed = false;
				}
				else
				{
					if(Event.current.type == EventType.Repaint) timerSpellBox += Time.deltaTime;
				}

				// All of these spell boxes share one spot above the button, so when several flags
				// are true at once they are drawn in this order, one over another, with Success on
				// top.
				if(showSpellInfoClick) 
				{	
					GUI.DrawTexture(new Rect(rectButtons[2].center.x - 75, rectButtons[2].center.y - rectButtons[2].height*0.5f - 150, 256, 128), battleBoxBottom);
					GUI.Label(new Rect(rectButtons[2].center.x - 70, rectButtons[2].center.y - rectButtons[2].height*0.5f - 130, 140, 90), "Click on target\nof your spell");	
				}
				// ChangeSpellStatus resets the timer when it sets the flag; after about 5 seconds
				// of repaints away from the button the condition fails and the else branch clears
				// the flag.
				if(spellFailed == true && timerSpellBox < 5f)
				{
					GUI.DrawTexture(new Rect(rectButtons[2].center.x - 75, rectButtons[2].center.y - rectButtons[2].height*0.5f - 150, 256, 128), battleBoxBottom);
					GUI.Label(new Rect(rectButtons[2].center.x - 70, rectButtons[2].center.y - rectButtons[2].height*0.5f - 130, 140, 90), "Can't use spell there!\nTry again.");
					spellWithRange = false;
				} 
				else if(spellFailed == true)
				{
					spellFailed = false;
				}

				if(MPFailed == true && timerSpellBox < 5f)
				{
					GUI.DrawTexture(new Rect(rectButtons[2].center.x - 75, rectButtons[2].center.y - rectButtons[2].height*0.5f - 150, 256, 128), battleBoxBottom);
					GUI.Label(new Rect(rectButtons[2].center.x - 70, rectButtons[2].center.y - rectButtons[2].height*0.5f - 130, 140, 90), "Not enough MP!");
					spellWithRange = false;
				}
				else if(MPFailed == true)
				{
					MPFailed = false;
				}
				
				if(spellSucceeds == true)
				{
					GUI.DrawTexture(new Rect(rectButtons[2].center.x - 75, rectButtons[2].center.y - rectButtons[2].height*0.5f - 150, 256, 128), battleBoxBottom);
					GUI.Label(new Rect(rectButtons[2].center.x - 70, rectButtons[2].center.y - rectButtons[2].height*0.5f - 130, 140, 90), "Success!");
					spellWithRange = false;
				}
				
				// Input.GetMouseButtonDown stays true for the whole frame, so this block could run
				// on several GUI events of that frame; clearing showSpellInfoClick on the first of
				// them stops any repeat.
				if(Input.GetMouseButtonDown(0) && showSpellInfoClick)
				{
	    			string newMyTag = "";
	    			// Shoot a ray from where the mouse is on the screen and 
					// out into the gameworld and see what it hits
	    			RaycastHit hit;
	    			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
	    				            
	    			if (Physics.Raycast(ray, out hit))
	    			{
	        			Debug.Log("Hit " + hit.collider.gameObject.tag);
	        			// Only party members qualify, meaning the Player tag or any tag starting
	        			// with a lowercase "p" such as pHealer; a miss or any other object leaves
	        			// newMyTag empty.
	        			if(hit.collider.gameObject.tag == "Player" || hit.collider.gameObject.tag.Substring(0,1) == "p") 
	        			{
	        				newMyTag = hit.collider.gameObject.tag;
	        			}
	        		}

	        		// Either way, targeting ends here, so another try needs the list opened again;
	        		// a miss arms the failure message through ChangeSpellStatus, which also
	        		// restarts its 5-second timer.
	        		if(newMyTag != string.Empty)
	        		{
	        			// CastSpell's result is ignored, so a companion's refusal still ends
	        			// targeting with no failure message.
	        			CastSpell(selectedPartyMem, newMyTag);
	        			showSpellInfoClick = false;
	   	  			}
	   	  			else
	   	  			{
	        			 Debug.Log("Can't cast there!");
	        			 ChangeSpellStatus("SpellFailed");
	        			 showSpellInfoClick = false;
	   	  			}
				}
	
				if(showItemInfoClick) 
				{	
					GUI.DrawTexture(new Rect(rectButtons[1].center.x - 75, rectButtons[1].center.y - rectButtons[1].height*0.5f - 150, 256, 128), battleBoxBottom);
					GUI.Label(new Rect(rectButtons[1].center.x - 70, rectButtons[1].center.y - rectButtons[1].height*0.5f - 130, 140, 90), "Click on target\nof your item");	
				}

				// Hovering the ITEM button makes this condition false, so the else branch clears
				// itemFailed at once; the spell failure is cleared on hover in the same way, but
				// explicitly.
				if(itemFailed == true && timerItemBox < 5f && !rectButtons[1].Contains(Event.current.mousePosition))
				{
					GUI.DrawTexture(new Rect(rectButtons[1].center.x - 75, rectButtons[1].center.y - rectButtons[1].height*0.5f - 150, 256, 128), battleBoxBottom);
					GUI.Label(new Rect(rectButtons[1].center.x - 70, rectButtons[1].center.y - rectButtons[1].height*0.5f - 130, 140, 90), "Can't use item there!\nTry again.");
					itemWithRange = false;
				}
				else if(itemFailed == true)
				{
					itemFailed = false;
				}
				
				if(itemSucceeds == true)
				{
					GUI.DrawTexture(new Rect(rectButtons[1].center.x - 75, rectButtons[1].center.y - rectButtons[1].height*0.5f - 150, 256, 128), battleBoxBottom);
					GUI.Label(new Rect(rectButtons[1].center.x - 70, rectButtons[1].center.y - rectButtons[1].height*0.5f - 130, 140, 90), "Success!");
					itemWithRange = false;
				}
				
				// Item targeting mirrors spell targeting: the same party-tag filter, and a single
				// click that either uses the item or arms the item failure message.
				if(Input.GetMouseButtonDown(0) && showItemInfoClick)
				{
	    			string newMyTag = "";
	    			// Shoot a ray from where the mouse is on the screen and 
					// out into the gameworld and see what it hits
	    			RaycastHit hit;
	    			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
	    				            
	    			if (Physics.Raycast(ray, out hit))
	    			{
	        			Debug.Log("Hit " + hit.collider.gameObject.tag);
	        			if(hit.collider.gameObject.tag == "Player" || hit.collider.gameObject.tag.Substring(0,1) == "p") 
	        			{
	        				newMyTag = hit.collider.gameObject.tag;
	        			}
	        		}

	        		if(newMyTag != string.Empty)
	        		{
	        			UseItem(selectedPartyMem, newMyTag);
	        			showItemInfoClick = false;
	   	  			}
	   	  			else
	   	  			{
	        			 Debug.Log("Can't use that there!");
	        			 ChangeItemStatus("ItemFailed");
	        			 showItemInfoClick = false;
	   	  			}
				}
				GUI.EndGroup();
				// The spell pop-up is drawn after the action group has closed, in its own group
				// that grows upward by 25 pixels per listed spell. Only spells with range 0 whose
				// effect is hp, curative or resurrect are listed; this first loop only counts
				// them, to size the group and choose the background.
				if(spellClicked)
				{
					int tempSpellCount = 0;
					// The caster's known spells come from CollidePlayer.playerInfo for the player
					// and from NPCClientSide.charInfo for a companion, while their definitions
					// always come from player1's SpellList.
					GameObject charForSpells = GameObject.FindWithTag(selectedPartyMem);
					if(selectedPartyMem == "Player")
					{
						foreach(string s in charForSpells.GetComponent<CollidePlayer>().playerInfo.availableSpells)
						{
							tempSpellInfo = player1.GetComponent<SpellList>().GetSpellInfo(s);
							currentSpellRange = tempSpellInfo[0];
							currentSpellEffectPoints = tempSpellInfo[1];
							currentSpellMPCost = tempSpellInfo[2];
							string effectInfo = player1.GetComponent<SpellList>().GetSpellEffectInfo(s);
							if(currentSpellRange == 0)
							{
								if(effectInfo == "hp" || effectInfo == "curative" || effectInfo == "resurrect")
								tempSpellCount++;
							}
						}
					}
					else
					{
						foreach(string s in charForSpells.GetComponent<NPCClientSide>().charInfo.availableSpells)
						{
							tempSpellInfo = player1.GetComponent<SpellList>().GetSpellInfo(s);
							currentSpellRange = tempSpellInfo[0];
							currentSpellEffectPoints = tempSpellInfo[1];
							currentSpellMPCost = tempSpellInfo[2];
							string effectInfo = player1.GetComponent<SpellList>().GetSpellEffectInfo(s);
							if(currentSpellRange == 0)
							{
								if(effectInfo == "hp" || effectInfo == "curative" || effectInfo == "resurrect")
								tempSpellCount++;
							}
						}
					}

					// Keeps the real count for choosing the background, since the padded value
					// below can differ from it.
					int origTempSpellCount = tempSpellCount;
					if(tempSpellCount == 0)
					{
						// With no usable spells, two rows (50 pixels) are still reserved so the
						// "no spells" note fits.
						tempSpellCount = 2;
					}
					

					// Rows are 25 pixels apart; three spells give 75 pixels, and the group then
					// starts at Screen.height - 280 - 75 - 40 = Screen.height - 395.
					tempSpellCount = tempSpellCount * 25;
					// This group begins tempSpellCount + 40 pixels higher than the action group,
					// so everything placed from rectButtons[2] lands that much higher on screen;
					// with three spells the list rises 115 pixels, above the button.
					GUI.BeginGroup(new Rect(100, Screen.height - 280 - tempSpellCount - 40, 1200, 280 + tempSpellCount + 40));
					// The background follows the exact count: 3 to 6 spells get a 256x256 box, and
					// any other count (0, 1, 2 or more than 6) gets the 128-high box.
					if(origTempSpellCount == 4)
					{
						GUI.DrawTexture(new Rect(rectButtons[2].center.x - 110, rectButtons[2].center.y - rectButtons[2].height*0.5f - 60, 256, 256), battleBoxBottom4);
					}
					else if(origTempSpellCount == 5)
					{
						GUI.DrawTexture(new Rect(rectButtons[2].center.x - 110, rectButtons[2].center.y - rectButtons[2].height*0.5f - 60, 256, 256), battleBoxBottom5);						
					}
					else if(origTempSpellCount == 6)
					{
						GUI.DrawTexture(new Rect(rectButtons[2].center.x - 110, rectButtons[2].center.y - rectButtons[2].height*0.5f - 60, 256, 256), battleBoxBottom6);						
					}
					else if(origTempSpellCount == 3)
					{
						GUI.DrawTexture(new Rect(rectButtons[2].center.x - 110, rectButtons[2].center.y - rectButtons[2].height*0.5f - 60, 256, 256), battleBoxBottom3);
					}
					else
					{
						GUI.DrawTexture(new Rect(rectButtons[2].center.x - 110, rectButtons[2].center.y - rectButtons[2].height*0.5f - 60, 256, 128), battleBoxBottom2);
					}
					// The second pass draws one 190x20 button per qualifying spell, 25 pixels
					// apart. A click hands the spell to ShowSpellInfo, which checks MP and arms
					// targeting; the break then stops drawing the remaining rows for this pass.
					int counterSpells = 0;

					if(selectedPartyMem == "Player")
					{
						foreach(string s in charForSpells.GetComponent<CollidePlayer>().playerInfo.availableSpells)
						{
							tempSpellInfo = player1.GetComponent<SpellList>().GetSpellInfo(s);
							currentSpellRange = tempSpellInfo[0];
							currentSpellEffectPoints = tempSpellInfo[1];
							currentSpellMPCost = tempSpellInfo[2];
							string effectInfo = player1.GetComponent<SpellList>().GetSpellEffectInfo(s);
							if(currentSpellRange == 0)
							{
								if(effectInfo == "hp" || effectInfo == "curative" || effectInfo == "resurrect")
								{
									// The MP cost is shown in parentheses after the name, so a
									// cost of 3 reads "Name (3)".
									string spellMPInfo = tempSpellInfo[2].ToString();
									if(GUI.Button(new Rect(rectButtons[2].center.x - 95, rectButtons[2].center.y - rectButtons[2].height*0.5f - 40 + (counterSpells * 25), 190, 20), "<b>" + s + " (" + spellMPInfo + ")</b>", NoBFTextStyle))
									{
										ShowSpellInfo (selectedPartyMem, s);
										spellClicked = false;
										break;
									}
									counterSpells++;
								}
							}
						}
					}
					else
					{
						foreach(string s in charForSpells.GetComponent<NPCClientSide>().charInfo.availableSpells)
						{
							tempSpellInfo = player1.GetComponent<SpellList>().GetSpellInfo(s);
							currentSpellRange = tempSpellInfo[0];
							currentSpellEffectPoints = tempSpellInfo[1];
							currentSpellMPCost = tempSpellInfo[2];
							string effectInfo = player1.GetComponent<SpellList>().GetSpellEffectInfo(s);
							if(currentSpellRange == 0)
							{
								if(effectInfo == "hp" || effectInfo == "curative" || effectInfo == "resurrect")
								{
									string spellMPInfo = tempSpellInfo[2].ToString();
									if(GUI.Button(new Rect(rectButtons[2].center.x - 95, rectButtons[2].center.y - rectButtons[2].height*0.5f - 40 + (counterSpells * 25), 190, 20), "<b>" + s + " (" + spellMPInfo + ")</b>", NoBFTextStyle))
									{
										ShowSpellInfo (selectedPartyMem, s);
										spellClicked = false;
										break;
									}
									counterSpells++;
								}
							}
						}
					}
	
					// The note sits just below the last row, or one row down when nothing
					// qualifies.
					if(counterSpells > 0)
					{
						GUI.Label(new Rect(rectButtons[2].center.x - 60, rectButtons[2].center.y - rectButtons[2].height*0.5f - 40 + (counterSpells * 25), 120, 40), "(click outside box\nto cast nothing)", NoBFTextStyle);
					}
					else
					{
						GUI.Label(new Rect(rectButtons[2].center.x - 60, rectButtons[2].center.y - rectButtons[2].height*0.5f - 40 + (25), 120, 40), "(no spells can be cast\nin this situation)", NoBFTextStyle);
					}

					// Hit area that keeps the list open: 200 wide and the row height plus 120
					// tall. On any GUI event with the mouse outside it the list closes, so leaving
					// the box cancels the choice.
					Rect spellListArea = new Rect(rectButtons[2].center.x - 100, rectButtons[2].center.y - rectButtons[2].height*0.5f - 40, 200, tempSpellCount + 40 + 40 + 40);
					if(!spellListArea.Contains(Event.current.mousePosition))
					{
						spellClicked = false;
					}

					GUI.EndGroup();
				}

				// The item list always shows the player's inventory, whoever is selected.
				// Duplicate names collapse into one row with their count, so an inventory of A, A,
				// B gives two rows: "A (2)" and "B (1)".
				if (itemClicked)
				{
					int itemCount = 0;
					
					// LINQ queries run lazily, so this grouping is computed again each time it is
					// enumerated, once for the count and once for the rows.
					var groupedItems = 
						from s in player1.GetComponent<CollidePlayer>().playerInfo.availableItems
						group s by s into newGroup
						select newGroup;

					foreach (var newGroup in groupedItems)
					{
						itemCount++;
					}
					


					// Grows upward by 25 pixels per distinct item, like the spell list; the
					// background here is always the small box.
					itemCount = itemCount * 25;
					GUI.BeginGroup(new Rect(100, Screen.height - 280 - itemCount - 40, 1200, 280 + itemCount + 40));
					GUI.DrawTexture(new Rect(rectButtons[1].center.x - 110, rectButtons[1].center.y - rectButtons[1].height*0.5f - 60, 256, 128), battleBoxBottom2);
	
					int counterItems = 0;

					foreach (var newGroup in groupedItems)
					{
						// No break follows a click, so the remaining rows are still drawn in this
						// pass.
						if(GUI.Button(new Rect(rectButtons[1].center.x - 70, rectButtons[1].center.y - rectButtons[1].height*0.5f - 40 + (counterItems * 25), 140, 20), "<b>" + newGroup.Key + " (" + newGroup.Count() + ")</b>", NoBFTextStyle))
						{
							ShowItemInfo (selectedPartyMem, newGroup.Key);
							itemClicked = false;
						}
						counterItems++;
					}
					
					GUI.Label(new Rect(rectButtons[1].center.x - 60, rectButtons[1].center.y - rectButtons[1].height*0.5f - 40 + (counterItems * 25), 120, 40), "(leave box to\nuse nothing)", NoBFTextStyle);
					
					// Same close-on-leave rule as the spell list, with a 140-pixel-wide area
					// matching the item rows.
					Rect itemListArea = new Rect(rectButtons[1].center.x - 70, rectButtons[1].center.y - rectButtons[1].height*0.5f - 40, 140, itemCount + 40 + 40 + 40);
					if(!itemListArea.Contains(Event.current.mousePosition))
					{
						itemClicked = false;
					}
					
					GUI.EndGroup();
				}
			}

			//Tiny attacks
			if(tinyAttackText)
			{
				// Looked up by tag on every pass, so BeenDamagedTag must name an existing object
				// for as long as tinyAttackText stays true.
				GameObject tempGetPosition = GameObject.FindWithTag(BeenDamagedTag);
				// Anchors the readout above the head: the capsule height scaled by the object's y
				// scale is added to its position and projected to screen. The y value is then
				// flipped, because screen space has its origin at the bottom left and GUI space at
				// the top left. The target needs a CapsuleCollider.
				Vector3 pos = Camera.main.WorldToScreenPoint(tempGetPosition.transform.position + tempGetPosition.GetComponent<CapsuleCollider>().height * tempGetPosition.transform.localScale.y * Vector3.up);
				pos.y = Screen.height - pos.y;
				tempbgcolor = GUI.backgroundColor;
				// Zero alpha hides the box backgrounds, so only the text and textures of the
				// readout show.
				tempbgcolor.a = 0.0f;
				GUI.backgroundColor = tempbgcolor;
				// The 128x200 area is centered horizontally on the anchor and begins 64 pixels
				// above it.
				GUI.BeginGroup(new Rect(pos.x - 64, pos.y - 64, 128, 200));
				// The HP layout is used only for an HP effect with a non-zero amount; any other
				// case shows the BeenDoneToMe text instead.
				if(tinyDamage != 0 && tinyPosHP)
				{
					float tempMaxHP = 0;
					float tempCurHP = 0;
					float tempCurMP = 0;
					// Positive amounts get an explicit plus sign, and negative ones already carry
					// their minus: 5 shows "+5HP" and -4 shows "-4HP".
					if(tinyDamage > 0)
					{					
						GUI.Box(new Rect(0, 0, 128, 35), "<b>+" + tinyDamage + "</b>HP", tinyTextStyle);;
					}
					else
					{
						GUI.Box(new Rect(0, 0, 128, 35), "<b>" + tinyDamage + "</b>HP", tinyTextStyle);;
					}

					GUI.BeginGroup(new Rect(0, 40, 128, 32));
					GUI.Box(new Rect(0, 0, 128, 32), maxHealthBar);
					if(tempGetPosition.tag == "Player")
					{
						tempMaxHP = tempGetPosition.GetComponent<CollidePlayer>().playerInfo.GetMaxHP(); 
						tempCurHP = tempGetPosition.GetComponent<CollidePlayer>().playerInfo.GetCurrentHP();
						tempCurMP = tempGetPosition.GetComponent<CollidePlayer>().playerInfo.GetCurrentMP();
					}
					else
					{
						tempMaxHP = tempGetPosition.GetComponent<NPCClientSide>().charInfo.GetMaxHP(); 
						tempCurHP = tempGetPosition.GetComponent<NPCClientSide>().charInfo.GetCurrentHP();
						tempCurMP = tempGetPosition.GetComponent<NPCClientSide>().charInfo.GetCurrentMP();
					}
					// The inner group is current/max times 128 pixels wide and clips the
					// full-width bar to that fill; 30 of 120 HP shows 32 pixels. The values are
					// floats so the division does not truncate to 0.
					GUI.BeginGroup(new Rect(0, 0, (tempCurHP/tempMaxHP) * 128, 32));
					GUI.Box(new Rect(0, 0, 128, 32), curHealthBar);
					GUI.EndGroup();
					
					GUI.EndGroup();

					GUI.BeginGroup(new Rect(0, 60, 128, 32));
					// The style is shared with the other readout boxes, so its font size is
					// changed only for this box and then put back.
					int tempFontSize = tinyTextStyle.fontSize;
					tinyTextStyle.fontSize = 19;
					GUI.Box(new Rect(0, 0, 128, 32), "<b>" + tempCurHP + "</b>" + "HP " + "<b>/ " + tempCurMP + "</b>" + "MP", tinyTextStyle);
					tinyTextStyle.fontSize = tempFontSize;
					GUI.EndGroup();
				}
				else
				{
					int tempFontSize = tinyTextStyle.fontSize;
					tinyTextStyle.fontSize = 24;
					GUI.Box(new Rect(0, 0, 128, 200), "<b>" + BeenDoneToMe + "</b>", tinyTextStyle);
					tinyTextStyle.fontSize = tempFontSize;
				}
				// For a poisoned target the label is drawn in both layouts, over the other text at
				// y 18.
				if(BeenDamagedTag != "Player")
				{
					if(tempGetPosition.GetComponent<NPCClientSide>().charInfo.GetCurrentPoisonEffect())
					{
						GUI.Box(new Rect(0, 18, 100, 75), "Poisoned!", tinyTextStyle);
					}
				}
				else
				{
					if(tempGetPosition.GetComponent<CollidePlayer>().playerInfo.GetCurrentPoisonEffect())
					{
						GUI.Box(new Rect(0, 18, 100, 75), "Poisoned!", tinyTextStyle);
					}
				}
				GUI.EndGroup();
			}
		}
	}

	/// <summary>
	/// Copies the name, HP, MP and poison flag of the object with this tag into the shared my*
	/// fields, reading CollidePlayer.playerInfo for "Player" and NPCClientSide.charInfo for any
	/// other tag. The parameter hides the myTag field, which therefore stays unchanged here.
	/// </summary>
	void GetCharInfo(string myTag)
	{
		GameObject tempGameObject = GameObject.FindWithTag(myTag);
		if(myTag == "Player")
		{
			myName = tempGameObject.GetComponent<CollidePlayer>().playerInfo.GetName();
			myHP = tempGameObject.GetComponent<CollidePlayer>().playerInfo.GetCurrentHP();
			myMaxHP = tempGameObject.GetComponent<CollidePlayer>().playerInfo.GetMaxHP();
			myMP = tempGameObject.GetComponent<CollidePlayer>().playerInfo.GetCurrentMP();
			myMaxMP = tempGameObject.GetComponent<CollidePlayer>().playerInfo.GetMaxMP();
			myPoison = tempGameObject.GetComponent<CollidePlayer>().playerInfo.GetCurrentPoisonEffect();
		}
		else
		{
			myName = tempGameObject.GetComponent<NPCClientSide>().charInfo.GetName();
			myHP = tempGameObject.GetComponent<NPCClientSide>().charInfo.GetCurrentHP();
			myMaxHP = tempGameObject.GetComponent<NPCClientSide>().charInfo.GetMaxHP();
			myMP = tempGameObject.GetComponent<NPCClientSide>().charInfo.GetCurrentMP();
			myMaxMP = tempGameObject.GetComponent<NPCClientSide>().charInfo.GetMaxMP();
			myPoison = tempGameObject.GetComponent<NPCClientSide>().charInfo.GetCurrentPoisonEffect();
		}
	}

	/// <summary>
	/// Also restarts the spell timer, so a message shown next begins with a full 5 seconds.
	/// </summary>
	public void ShowSpellInfoClick (bool showInfo)
	{
		showSpellInfoClick = showInfo;
		timerSpellBox = 0f;
	}
	
	public void ShowItemInfoClick (bool showInfo)
	{
		showItemInfoClick = showInfo;
		timerItemBox = 0f;
	}


	/// <summary>
	/// Status strings are compared exactly: "SpellFailed", "SpellSucceeds" or "MPFailed". Any other
	/// string changes nothing, and only the two failure states restart the timer.
	/// </summary>
	public void ChangeSpellStatus(string spellStatus)
	{
		if(spellStatus == "SpellFailed")
		{
			spellFailed = true;
			timerSpellBox = 0f;
		}
		else if(spellStatus == "SpellSucceeds")
		{
			spellSucceeds = true;
		}

		else if(spellStatus == "MPFailed")
		{
			MPFailed = true;
			timerSpellBox = 0f;
		}
	}

	/// <summary>
	/// Accepts "ItemFailed" or "ItemSucceeds"; any other string changes nothing.
	/// </summary>
	public void ChangeItemStatus(string itemStatus)
	{
		if(itemStatus == "ItemFailed")
		{
			itemFailed = true;
			timerItemBox = 0f;
		}
		else if(itemStatus == "ItemSucceeds")
		{
			itemSucceeds = true;
		}
	}

	/// <summary>
	/// Loads the spell's numbers into the current* fields and compares its cost with the caster's
	/// MP. Cost 5 against 3 MP arms only the "Not enough MP" message, while equal MP is enough to
	/// arm targeting. No MP is spent here; PauseForPlayerSpellAnimation takes it after the
	/// animation.
	/// </summary>
	public void ShowSpellInfo(string myTag, string spellName) 
	{
		currentSpellName = spellName;
		int myMP = 0;
		if (myTag == "Player")
		{
			myMP =  GameObject.FindWithTag(myTag).GetComponent<CollidePlayer>().playerInfo.GetCurrentMP();
		}
		else
		{
			myMP = GameObject.FindWithTag(myTag).GetComponent<NPCClientSide>().charInfo.GetCurrentMP();
		}
		tempSpellInfo = player1.GetComponent<SpellList>().GetSpellInfo(spellName);
		currentSpellRange = tempSpellInfo[0];
		currentSpellEffectPoints = tempSpellInfo[1];
		currentSpellMPCost = tempSpellInfo[2];
		if(currentSpellMPCost > myMP)
		{
			ChangeSpellStatus("MPFailed");
		}
		else
		{
			ShowSpellInfoClick(true);
		}	
	}
	/// <summary>
	/// Applies currentSpellName from the caster tagged myTag to the target tagged enemyTag at once,
	/// branching on the effect kind that SpellList reports, then starts the animation coroutine.
	/// Stat changes read the current value, add the effect points and write the sum back. It
	/// returns false only when a companion refuses in the hp branch; nothing changes then and no
	/// coroutine starts.
	/// </summary>
	public bool CastSpell(string myTag, string enemyTag, bool isEnemyUsing = false) 
	{
		string tempEffectInfo = string.Empty;
		string hasHappened = string.Empty;

		GameObject tempGetPosition = GameObject.FindWithTag("Player");
		tempEffectInfo = tempGetPosition.GetComponent<SpellList>().GetSpellEffectInfo(currentSpellName);


		switch(tempEffectInfo)
		{
		case "hp":
			// Only a companion caster (a tag starting with "p" other than "Player") may refuse,
			// and never when isEnemyUsing is true.
			if(!isEnemyUsing && myTag != "Player" && myTag.Substring (0, 1) == "p")
			{

				Debug.Log("checking for " + myTag + " desires");
				// meHatred is the caster's score toward the player, and themHatred its score
				// toward the target, looked up by name. A heal is refused when either score
				// exceeds 4; harm is refused when meHatred exceeds 4 or themHatred is under 1. For
				// example, meHatred 5 on a heal adds a sidebar line and returns false.
				float meHatred = ReturnResultHatred(myTag, "Player", false);
				float themHatred = ReturnResultHatred(myTag, enemyTag == "Player" ? player1.GetComponent<CollidePlayer>().playerInfo.GetName() : GameObject.FindWithTag(enemyTag).GetComponent<NPCClientSide>().charInfo.GetName(), false); 
				if(meHatred > 4.0f || themHatred > 4.0f)
				{
					if(this.currentSpellEffectPoints > 0)
					{
						mySidebarText.GetComponent<ChangeText>().AddSidebarText(GotSomethingToSay(myTag, "hate", "healing"), myTag);
						return false;
					}
				}
				if(meHatred > 4.0f || themHatred < 1.0f)
				{
					if(this.currentSpellEffectPoints < 0)
					{
						return false;
					}
				}
			}

			int tempCurrentHP = 0;
			// Starts at 1 and is then replaced by the caster's own multiplier.
			damageAmp = 1;
			if(myTag == "Player")
			{
				damageAmp = GameObject.FindWithTag("Player").GetComponent<CollidePlayer>().playerInfo.GetDamageAmp();
			}
			else
			{
				damageAmp = GameObject.FindWithTag(myTag).GetComponent<NPCClientSide>().charInfo.GetDamageAmp();
			}

			Debug.Log ("caster's amp: " + damageAmp);
			if(enemyTag == "Player")
			{
				tempCurrentHP = GameObject.FindWithTag(enemyTag).GetComponent<CollidePlayer>().playerInfo.GetCurrentHP();
				// The change is the effect points times the multiplier: -4 points with a
				// multiplier of 2 lowers HP by 8, and the new absolute value is written back.
				tempCurrentHP += currentSpellEffectPoints * damageAmp;
				GameObject.FindWithTag(enemyTag).GetComponent<CollidePlayer>().playerInfo.ChangeCurrentHP(tempCurrentHP);
			}
			else
			{
				tempCurrentHP = GameObject.FindWithTag(enemyTag).GetComponent<NPCClientSide>().charInfo.GetCurrentHP();
				tempCurrentHP += currentSpellEffectPoints * damageAmp;
				GameObject.FindWithTag(enemyTag).GetComponent<NPCClientSide>().charInfo.ChangeCurrentHP(tempCurrentHP);
			}
			if(currentSpellEffectPoints > 0)
			{
				hasHappened = "Healed!";
				// Only the healer comments on its own heals.
				if(myTag == "pHealer")
				{
					mySidebarText.GetComponent<ChangeText>().AddSidebarText(GotSomethingToSay(myTag, "heal", enemyTag), myTag);
				}
			}
			else
			{
				hasHappened = "Damaged!";
			}
			break;
		case "strength":
			// Strength and speed take the raw effect points, without the multiplier.
			int tempStrengthFromEnemy = 0;
			if(enemyTag == "Player")
			{
				tempStrengthFromEnemy = GameObject.FindWithTag(enemyTag).GetComponent<CollidePlayer>().playerInfo.GetStrength();
				tempStrengthFromEnemy += currentSpellEffectPoints;
				GameObject.FindWithTag(enemyTag).GetComponent<CollidePlayer>().playerInfo.ChangeStrength(tempStrengthFromEnemy);
			}
			else
			{
				tempStrengthFromEnemy = GameObject.FindWithTag(enemyTag).GetComponent<NPCClientSide>().charInfo.GetStrength();
				tempStrengthFromEnemy += currentSpellEffectPoints;
				GameObject.FindWithTag(enemyTag).GetComponent<NPCClientSide>().charInfo.ChangeStrength(tempStrengthFromEnemy);
			}
			Debug.Log ("strength change: " + tempStrengthFromEnemy + " to " + (enemyTag == "Player" ? GameObject.FindWithTag(enemyTag).GetComponent<CollidePlayer>().playerInfo : GameObject.FindWithTag(enemyTag).GetComponent<NPCClientSide>().charInfo).GetStrength());
			if(currentSpellEffectPoints > 0)
			{
				hasHappened = "Strengthened!";
			}
			else
			{
				hasHappened = "Weakened!";
			}
			break;
		case "speed":
			int tempSpeedFromEnemy = 0;
			if(enemyTag == "Player")
			{
				tempSpeedFromEnemy = GameObject.FindWithTag(enemyTag).GetComponent<CollidePlayer>().playerInfo.GetSpeed();
				tempSpeedFromEnemy += currentSpellEffectPoints;
				GameObject.FindWithTag(enemyTag).GetComponent<CollidePlayer>().playerInfo.ChangeSpeed(tempSpeedFromEnemy);
			}
			else
			{
				tempSpeedFromEnemy = GameObject.FindWithTag(enemyTag).GetComponent<NPCClientSide>().charInfo.GetSpeed();
				tempSpeedFromEnemy += currentSpellEffectPoints;
				GameObject.FindWithTag(enemyTag).GetComponent<NPCClientSide>().charInfo.ChangeSpeed(tempSpeedFromEnemy);
			}
			Debug.Log ("speed change: " + tempSpeedFromEnemy + " to " + (enemyTag == "Player" ? GameObject.FindWithTag(enemyTag).GetComponent<CollidePlayer>().playerInfo : GameObject.FindWithTag(enemyTag).GetComponent<NPCClientSide>().charInfo).GetSpeed());
			if(currentSpellEffectPoints > 0)
			{
				hasHappened = "Faster!";
				// The thief comments whenever its own speed changes.
				if(enemyTag == "pThief")
				{
					mySidebarText.GetComponent<ChangeText>().AddSidebarText(GotSomethingToSay(enemyTag, "spedUp"), enemyTag);
				}
			}
			else
			{
				hasHappened = "Slow down!";			
				if(enemyTag == "pThief")
				{
					mySidebarText.GetComponent<ChangeText>().AddSidebarText(GotSomethingToSay(enemyTag, "slowedDown"), enemyTag);
				}
			}
			break;
		case "poison":
			SetStatusEffects(enemyTag, "poison", true);
			hasHappened = "Poisoned!";
			break;
		case "curative":
			SetStatusEffects(enemyTag, "poison", false);
			hasHappened = "Cured!";
			break;
		case "stop":
			// The effect points serve as the sleep amount passed to SetStatusEffects.
			SetStatusEffects(enemyTag, "sleep", true, currentSpellEffectPoints);
			hasHappened = "Sleeping!";
			break;
		case "resurrect":
			// HP becomes the larger of the current HP and the effect points, so this never lowers
			// HP: 0 HP with 10 points gives 10, while 25 HP stays 25.
			if(enemyTag == "Player")
			{
				GameObject.FindWithTag(enemyTag).GetComponent<CollidePlayer>().playerInfo.ChangeCurrentHP(Mathf.Max(GameObject.FindWithTag(enemyTag).GetComponent<CollidePlayer>().playerInfo.GetCurrentHP(), currentSpellEffectPoints));
			}
			else
			{
				GameObject.FindWithTag(enemyTag).GetComponent<NPCClientSide>().charInfo.ChangeCurrentHP(Mathf.Max(GameObject.FindWithTag(enemyTag).GetComponent<NPCClientSide>().charInfo.GetCurrentHP(), currentSpellEffectPoints));
			}
			hasHappened = "Back on your feet!";		
			break;
		case "steal":
			// Targeting the player or another companion only produces a reaction line, and
			// targeting oneself gives a different line. Any other tag loses one random entry of
			// its NPC inventory to the player's inventory.
			if(enemyTag == "Player" || (enemyTag.Substring (0, 1) == "p" && enemyTag != myTag))
			{
				mySidebarText.GetComponent<ChangeText>().AddSidebarText(GotSomethingToSay(enemyTag, "attemptedBorrow"), enemyTag);
			}
			else if(enemyTag == myTag)
			{
				mySidebarText.GetComponent<ChangeText>().AddSidebarText(GotSomethingToSay(enemyTag, "borrowFromSelf"), enemyTag);
			}
			else
			{
				GameObject InfoGO = GameObject.FindWithTag(enemyTag);
				if(InfoGO.GetComponent<NPCClientSide>().charInfo.availableItems.Count > 0)
				{
					// Next(count) returns 0 to count - 1, so every entry can be picked; Remove
					// then deletes the first entry with that name.
					int randomItemsIndex = rndItem.Next(InfoGO.GetComponent<NPCClientSide>().charInfo.availableItems.Count);;
					string randomItem = InfoGO.GetComponent<NPCClientSide>().charInfo.availableItems[randomItemsIndex];
					Debug.Log ("Borrowed " + randomItem);
					InfoGO.GetComponent<NPCClientSide>().charInfo.availableItems.Remove(randomItem);
					GameObject.FindWithTag("Player").GetComponent<CollidePlayer>().playerInfo.availableItems.Add(randomItem);
					hasHappened = randomItem + " borrowed ";
					mySidebarText.GetComponent<ChangeText>().AddSidebarText(GotSomethingToSay(myTag, "borrowedItem", randomItem), enemyTag);
				}
				else
				{
					hasHappened = "Nothing to borrow!";
				}
			}
			break;
		case "increase":
			if(enemyTag == "Player")
			{
				// The effect points go straight to ChangeDamageAmp rather than being added to the
				// current value.
				GameObject.FindWithTag("Player").GetComponent<CollidePlayer>().playerInfo.ChangeDamageAmp(currentSpellEffectPoints);
			}
			else
			{
				GameObject.FindWithTag(enemyTag).GetComponent<NPCClientSide>().charInfo.ChangeDamageAmp(currentSpellEffectPoints);
			}
			hasHappened = "Amplified!";
			break;
		case "harmony":
			break;
		}
		
		//Start coroutine to play spell animation and display returns before allowing player to cast another spell.
		StartCoroutine(PauseForPlayerSpellAnimation(currentSpellName, myTag, enemyTag, hasHappened, tempEffectInfo));
		// Every effect kind reaches this point, so true means the cast was processed, whatever it
		// changed.
		return true;
	}

	/// <summary>
	/// Runs the sequence after a cast: sound and animator flag on the caster, a 3-second wait, flag
	/// off, the result shown over the target, MP deducted, then PauseForPlayerAttack for particles
	/// and for hiding the readout.
	/// </summary>
	private IEnumerator PauseForPlayerSpellAnimation(string spellName, string myTag, string enemyTag, string whatHappened, string effect)
	{
		//Save positions for spell animations
		GameObject tempGO = GameObject.FindWithTag(myTag);
		Vector3 tempPositionC = new Vector3(tempGO.transform.position.x - 2f, tempGO.transform.position.y + 0.2f, tempGO.transform.position.z + 2f);
		string spellAni = string.Empty;
		string spellSound = string.Empty;
		int spellEffectPoints = currentSpellEffectPoints;	// the list, opened again during the cast, overwrites these
		int spellMPCost = currentSpellMPCost;
		// Only two spell names get a specific animation and sound; any other spell cheers with an
		// empty sound name.
		switch(spellName)
		{
		case "Borrow":
			spellAni = "IdleCheer";	
			spellSound = "sndThiefyBorrow";
			break;
		case "Small Heal":
			spellAni = "WizardPowerUp";
			spellSound = "sndHealerHeal";
			break;
		default:
			spellAni = "IdleCheer";
			spellSound = string.Empty;
			break;
		}
		GlobalAudio.GetComponent<GlobalSounds>().PlaySounds(spellSound, true);
		GameObject.FindWithTag(myTag).GetComponent<Animator>().SetBool(spellAni, true);

		yield return new WaitForSeconds(3);
		Debug.Log(spellName + " spell cast by " + myTag + "animated");
		GameObject.FindWithTag(myTag).GetComponent<Animator>().SetBool(spellAni, false);

		if(effect == "hp")
		{
			// The shown amount is the saved effect points times damageAmp as it stands once the
			// wait ends.
			StartTinyAttack(spellEffectPoints * damageAmp, enemyTag, whatHappened, true);
		}
		else
		{
			StartTinyAttack(spellEffectPoints * damageAmp, enemyTag, whatHappened);
		}

		int myMP = 0;
		if (myTag == "Player")
		{
			myMP =  GameObject.FindWithTag(myTag).GetComponent<CollidePlayer>().playerInfo.GetCurrentMP();
			// The saved cost is subtracted from current MP: 12 MP with a cost of 5 leaves 7.
			myMP -= spellMPCost;
			GameObject.FindWithTag(myTag).GetComponent<CollidePlayer>().playerInfo.ChangeCurrentMP(myMP);
		}
		else
		{
			myMP = GameObject.FindWithTag(myTag).GetComponent<NPCClientSide>().charInfo.GetCurrentMP();
			myMP -= spellMPCost;
			GameObject.FindWithTag(myTag).GetComponent<NPCClientSide>().charInfo.ChangeCurrentMP(myMP);
		}

		StartCoroutine(PauseForPlayerAttack(true, spellName, enemyTag));	
	}

	/// <summary>
	/// Each call replaces whatever readout is showing, since only one is kept at a time.
	/// </summary>
	public void StartTinyAttack(int damageAmount, string attackedTag, string beenDone, bool isHP = false)
	{
		tinyDamage = damageAmount;
		BeenDamagedTag = attackedTag;
		BeenDoneToMe = beenDone;
		tinyAttackText = true;
		tinyPosHP = isHP;
	}
	public void StopTinyAttack()
	{
		tinyAttackText = false;
	}

	/// <summary>
	/// For spells with particles it spawns them on the target, then after 3 seconds hides the
	/// readout. Items pass no spell name, so they only wait and hide; with hasAttacked false
	/// nothing happens.
	/// </summary>
	private IEnumerator PauseForPlayerAttack(bool hasAttacked, string spellName = "", string enemyTag = "")
	{
		string gameSound = string.Empty;
		if(hasAttacked)
		{			
			switch(spellName)
			{
			case "Resuscitate":					
				bool wasDown = GameObject.FindWithTag(enemyTag).GetComponent<Animator>().GetBool("DieStayDown");	// a living target stays where it is
				// Clears the down state and waits half a second before moving a revived target
				// back to its saved spot.
				GameObject.FindWithTag(enemyTag).GetComponent<Animator>().SetBool("DieStayDown", false);
				yield return new WaitForSeconds(0.5f);
				if(wasDown && enemyTag == "Player")
				{
					GameObject.FindWithTag(enemyTag).transform.position = GameObject.FindWithTag(enemyTag).GetComponent<CollidePlayer>().playerInfo.GetMyPosBeforeDieing() ;
				}
				else if(wasDown)
				{
					GameObject.FindWithTag(enemyTag).transform.position = GameObject.FindWithTag(enemyTag).GetComponent<NPCClientSide>().charInfo.GetMyPosBeforeDieing() ;
				}
				Debug.Log("new position after revival: " + GameObject.FindWithTag(enemyTag).transform.position);			
				PlayParticleAnimation(resuscitateParticles, enemyTag);	
				break;
			case "Sedate":
				PlayParticleAnimation(sedateParticles, enemyTag);
				break;
			case "Small Heal":
				PlayParticleAnimation(healParticles, enemyTag, spellName);	
				break;

			}
			yield return new WaitForSeconds(3);
			StopTinyAttack();
		}
	}

	/// <summary>
	/// Score = anger - kindness + 0.5 x jealousy, read from the AI data of the object tagged
	/// TagChar; anger 6, kindness 2 and jealousy 1 give 4.5. That object needs an NPCClientSide
	/// component.
	/// </summary>
	public float ReturnResultHatred(string TagChar, string NameOpponent, bool toChange = false)
	{
		int tempAnger = GameObject.FindWithTag(TagChar).GetComponent<NPCClientSide>().myAICharInfo.AIReturnResult(NameOpponent, "anger", toChange);
		int tempKindness = GameObject.FindWithTag(TagChar).GetComponent<NPCClientSide>().myAICharInfo.AIReturnResult(NameOpponent, "kind", toChange);
		float tempJealousy = 0.5f * GameObject.FindWithTag(TagChar).GetComponent<NPCClientSide>().myAICharInfo.AIReturnResult(NameOpponent, "jealousy", toChange);
		float tempResult = tempAnger - tempKindness + tempJealousy;
		return tempResult;
	}


	/// <summary>
	/// Looks up a canned line by speaker tag and situation, and returns an empty string for any
	/// combination not listed. Some branches also change AI state: the healer's baseAttack refusal
	/// and attacked lines raise its anger toward the player through ChangeHatred.
	/// </summary>
	public string GotSomethingToSay(string whichCharTag, string extraInfo = "", string extraTag = "")
	{
		string moreToSay = string.Empty;
		switch(whichCharTag)
		{
		case("pFighter"):
			switch(extraInfo)
			{
			case("attemptedBorrow"):
				moreToSay = "That belongs to <i>all</i> of us.";
				break;
			}
			break;
		
		case("pHealer"):
			switch (extraInfo)
			{
			case("heal"):
				GameObject tempGO = GameObject.FindWithTag(whichCharTag);
				// A happiness value under 2 for the player or the target gives the grudging line,
				// and a value over 2 the eager one; the self-heal line is checked first.
				int prefPlayer = tempGO.GetComponent<NPCClientSide>().myAICharInfo.AIReturnResult("Player", "happiness");
				int prefOther = 2;
				if(extraTag != string.Empty || extraTag != "pHealer")
				{
					prefOther = tempGO.GetComponent<NPCClientSide>().myAICharInfo.AIReturnResult(extraTag == "Player" ? player1.GetComponent<CollidePlayer>().playerInfo.GetName() : GameObject.FindWithTag(extraTag).GetComponent<NPCClientSide>().charInfo.GetName(), "happiness");
				}
				if(extraTag == "pHealer")
				{
					moreToSay = "Healer: Healer, heal thyself!";
				}
				else if(prefPlayer < 2 || prefOther < 2)
				{
					moreToSay = "Healer: Yeah fine, I'll heal you ...";
				}
				else if(prefPlayer > 2 || prefOther > 2)
				{
					moreToSay = "Healer: Tee-hee -x  Leave it to me!";
				}
				else
				{
					moreToSay = "Healer: Feel better!";
				}
				break;
			case("hate"):
				switch (extraTag)
				{
				case("healing"):
					moreToSay = "Healer: Let's see if you can heal yourself.";
					break;
				case("attacking"):
					moreToSay = "Healer: No way. Fight your own battles.";
					break;
				}
				break;

			case("moveForward"):
				float myHatred = ReturnResultHatred(whichCharTag, "Player");
				if(myHatred < 1f)
				{


				}
				else
				{
					moreToSay = "Healer: I said, <i>I <b>prefer</b> to protect.</i>";
				}
				break;
			case("baseAttack"):
				// Below -1 the healer fights gladly, from -1 up to 1 it agrees grudgingly, and at
				// 1 or more it complains and its anger toward the player grows; a score of 2.5
				// gives the cape line.
				myHatred = ReturnResultHatred(whichCharTag, "Player");
				if(myHatred < -1f)
				{

					moreToSay = "Healer: For you, I'll fight.";
				}
				else if(myHatred < 1f)
				{
					moreToSay = "Healer: All right, but I'd better not get hurt.";
				}
				else
				{
					moreToSay = "Healer: But, my beautiful new cape!  It'll get ruined!!";
					ChangeHatred(whichCharTag, "Player", 1, true);	
				}
				break;
			case("attacked"):
					moreToSay = "Healer: I got singed!  This is YOUR fault!";
					ChangeHatred(whichCharTag, "Player", 1, true);
				break;
			case("attemptedBorrow"):
				moreToSay = "That belongs to <i>all</i> of us.";
				break;
			}
			break;
		
		case("pThief"):
			switch(extraInfo)
			{
			case("spedUp"):
				moreToSay = "Thief: Speedin' things up!";
				break;
			case("slowedDown"):
				moreToSay = "Thief: Feeling so ... slow.";
				break;
			case("attemptedBorrow"):
				moreToSay = "That belongs to <i>all</i> of us.";
				break;
			case("borrowFromSelf"):
				moreToSay = "Really? Taking from one hand and giving to the other?";
				break;
			case("borrowedItem"):
				moreToSay = "Let me relieve you of that ...";
				break;

			}
			break;

		case("pBard"):
			switch(extraInfo)
			{
			case("attemptedBorrow"):
				moreToSay = "That belongs to <i>all</i> of us.";
				break;
			}
			break;

		case("Player"):
			// The player's own lines depend on which character object holds the Player tag, found
			// by object name.
			string whichPlayer = GameObject.FindWithTag("Player").name;
			switch(whichPlayer)
			{
			case("fighter"):
				switch(extraInfo)
				{
				case("attemptedBorrow"):
					moreToSay = "[The Thief tried to steal from you ... sad.]";
					break;
				}
				break;
			case("Healer"):
				switch(extraInfo)
				{
				case("attemptedBorrow"):
					moreToSay = "[He tried to steal from me! I'll remember that ...]";
					break;
				}
				break;
			case("Thief"):
				switch(extraInfo)
				{
				case("attemptedBorrow"):
					moreToSay = "[Really? Trying to steal from me?]";
					break;
				}
				break;
			case("Bard"):
				switch(extraInfo)
				{
				case("attemptedBorrow"):
					moreToSay = "[What a sad day, when we steal from our own.]";
					break;
				}
				break;
			}
			break;
		}
		return moreToSay;
	}
	// Change status effects for who you're casting the spell on. 
	private void SetStatusEffects(string whoseTag, string effect, bool effectIsApplied = true, int effectPoints = 0)
	{
		// Poison just sets or clears its flag; sleep passes the effect points as its amount when
		// applied and 0 when removed.
		GameObject tempGameObject = GameObject.FindWithTag(whoseTag);
		switch (effect)
		{
		case("poison"):
			if(whoseTag == "Player")
			{
				tempGameObject.GetComponent<CollidePlayer>().playerInfo.ChangeCurrentPoisonEffect(effectIsApplied);
			}
			else
			{
				tempGameObject.GetComponent<NPCClientSide>().charInfo.ChangeCurrentPoisonEffect(effectIsApplied);
			}
			break;
		case("sleep"):
			if(whoseTag == "Player")
			{
				if(effectIsApplied)
				{
					tempGameObject.GetComponent<CollidePlayer>().playerInfo.ChangeCurrentSleepEffect(effectIsApplied, effectPoints);
				}
				else
				{
					tempGameObject.GetComponent<CollidePlayer>().playerInfo.ChangeCurrentSleepEffect(effectIsApplied, 0);
				}
			}
			else
			{
				if(effectIsApplied)
				{
					tempGameObject.GetComponent<NPCClientSide>().charInfo.ChangeCurrentSleepEffect(effectIsApplied, effectPoints);
				}
				else
				{
					tempGameObject.GetComponent<NPCClientSide>().charInfo.ChangeCurrentSleepEffect(effectIsApplied, 0);
				}
			}
			break;
		}
	}

	/// <summary>
	/// Repeats ChangeAmount times, nudging anger and jealousy with posChange and kindness with its
	/// opposite; a zero or negative amount changes nothing.
	/// </summary>
	public void ChangeHatred(string TagChar, string NameOpponent, int ChangeAmount, bool posChange)
	{
		for(int i = 0; i < ChangeAmount; i++)
		{
			GameObject.FindWithTag(TagChar).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(NameOpponent, "anger", posChange);
			Debug.Log ("Changed Anger!");
			GameObject.FindWithTag(TagChar).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(NameOpponent, "kind", !posChange);
			Debug.Log ("Changed Kind!");
			GameObject.FindWithTag(TagChar).GetComponent<NPCClientSide>().myAICharInfo.AINoResult(NameOpponent, "jealousy", posChange);
			Debug.Log ("Changed Jealousy!");
		}
	}

	/// <summary>
	/// Loads the item's [range, effect points] from the ItemList on the Player-tagged object, then
	/// arms targeting with no range or ownership check.
	/// </summary>
	public void ShowItemInfo(string myTag, string itemName) 
	{
		Debug.Log ("my item tag is: " + myTag + "; item is " + itemName);
		currentItemName = itemName;
		int[] tempItemInfo = new int[2];
		tempItemInfo = GameObject.FindWithTag("Player").GetComponent<ItemList>().GetItemInfo(itemName);
		currentItemRange = tempItemInfo[0];
		currentItemEffectPoints = tempItemInfo[1];
		Debug.Log (itemName + ": range, effects (" + currentItemRange + currentItemEffectPoints);
		ShowItemInfoClick(true);
	}
	/// <summary>
	/// Like CastSpell, but with no refusal check and no multiplier, and it always returns true; the
	/// item leaves the inventory only in the coroutine, after the wait.
	/// </summary>
	public bool UseItem(string myTag, string enemyTag, bool isEnemyUsing = false) 
	{
		string tempEffectInfo = string.Empty;
		string hasHappened = string.Empty;
		
		GameObject tempGetPosition = GameObject.FindWithTag("Player");
		tempEffectInfo = tempGetPosition.GetComponent<ItemList>().GetItemEffectInfo(currentItemName);
		
		switch(tempEffectInfo)
		{
		case "hp":
			int tempCurrentHP = 0;
			if(enemyTag == "Player")
			{
				tempCurrentHP = GameObject.FindWithTag(enemyTag).GetComponent<CollidePlayer>().playerInfo.GetCurrentHP();
				// Item points are added unscaled: a value of 10 raises HP by exactly 10.
				tempCurrentHP += currentItemEffectPoints;
				GameObject.FindWithTag(enemyTag).GetComponent<CollidePlayer>().playerInfo.ChangeCurrentHP(tempCurrentHP);
			}
			else
			{
				tempCurrentHP = GameObject.FindWithTag(enemyTag).GetComponent<NPCClientSide>().charInfo.GetCurrentHP();
				tempCurrentHP += currentItemEffectPoints;
				GameObject.FindWithTag(enemyTag).GetComponent<NPCClientSide>().charInfo.ChangeCurrentHP(tempCurrentHP);
			}
			if(currentItemEffectPoints > 0)
			{
				hasHappened = "Healed!";
			}
			else
			{
				hasHappened = "Damaged!";
			}
			break;

		case "strength":
			int tempStrengthFromEnemy = 0;
			if(enemyTag == "Player")
			{
				tempStrengthFromEnemy = GameObject.FindWithTag(enemyTag).GetComponent<CollidePlayer>().playerInfo.GetStrength();
				tempStrengthFromEnemy += currentItemEffectPoints;
				GameObject.FindWithTag(enemyTag).GetComponent<CollidePlayer>().playerInfo.ChangeStrength(tempStrengthFromEnemy);
			}
			else
			{
				tempStrengthFromEnemy = GameObject.FindWithTag(enemyTag).GetComponent<NPCClientSide>().charInfo.GetStrength();
				tempStrengthFromEnemy += currentItemEffectPoints;
				GameObject.FindWithTag(enemyTag).GetComponent<NPCClientSide>().charInfo.ChangeStrength(tempStrengthFromEnemy);
			}
			Debug.Log ("strength change: " + tempStrengthFromEnemy + " to " + (enemyTag == "Player" ? GameObject.FindWithTag(enemyTag).GetComponent<CollidePlayer>().playerInfo : GameObject.FindWithTag(enemyTag).GetComponent<NPCClientSide>().charInfo).GetStrength());
			if(currentItemEffectPoints > 0)
			{
				hasHappened = "Strengthened!";
			}
			else
			{
				hasHappened = "Weakened!";
			}
			break;

		case "poison":
			SetStatusEffects(enemyTag, "poison", true);
			hasHappened = "Poisoned!";
			break;
		case "curative":
			SetStatusEffects(enemyTag, "poison", false);
			hasHappened = "Cured!";
			break;
		case "stop":
			SetStatusEffects(enemyTag, "sleep", true, currentItemEffectPoints);
			hasHappened = "Sleeping!";
			break;
		case "resurrect":
			if(enemyTag == "Player")
			{
				GameObject.FindWithTag(enemyTag).GetComponent<CollidePlayer>().playerInfo.ChangeCurrentHP(Mathf.Max(GameObject.FindWithTag(enemyTag).GetComponent<CollidePlayer>().playerInfo.GetCurrentHP(), currentItemEffectPoints));
			}
			else
			{
				GameObject.FindWithTag(enemyTag).GetComponent<NPCClientSide>().charInfo.ChangeCurrentHP(Mathf.Max(GameObject.FindWithTag(enemyTag).GetComponent<NPCClientSide>().charInfo.GetCurrentHP(), currentItemEffectPoints));
			}
			hasHappened = "Back on your feet!";		
			break;
		}
		
		//Start coroutine to play item animation and display returns before allowing player to cast another spell.
		StartCoroutine(PauseForPlayerItemAnimation(currentItemName, myTag, enemyTag, hasHappened, tempEffectInfo));
		return true;
	}
	
	/// <summary>
	/// Throw animation on the user, a 1-second wait, then the result readout, and finally one copy
	/// of the item is removed by name from the player's inventory, even when a companion used it.
	/// </summary>
	private IEnumerator PauseForPlayerItemAnimation(string itemName, string myTag, string enemyTag, string whatHappened, string effect)
	{
		//Save positions for spell animations
		GameObject tempGO = GameObject.FindWithTag(myTag);
		Vector3 tempPositionC = new Vector3(tempGO.transform.position.x - 2f, tempGO.transform.position.y + 0.2f, tempGO.transform.position.z + 2f);
		string itemAni = "IdleThrow";
		string itemSound = string.Empty;
		int itemEffectPoints = currentItemEffectPoints;	// an item picked from the list meanwhile overwrites it
		GlobalAudio.GetComponent<GlobalSounds>().PlaySounds(itemSound, true);
		GameObject.FindWithTag(myTag).GetComponent<Animator>().SetBool(itemAni, true);
		
		yield return new WaitForSeconds(1);
		Debug.Log(itemName + " item cast by " + myTag + "animated");
		GameObject.FindWithTag(myTag).GetComponent<Animator>().SetBool(itemAni, false);
		
		if(effect == "hp")
		{
			StartTinyAttack(itemEffectPoints, enemyTag, whatHappened, true);
		}
		else
		{
			StartTinyAttack(itemEffectPoints, enemyTag, whatHappened);
		}

		// List.Remove deletes only the first entry with this name, so one use costs one copy.
		GameObject.FindWithTag("Player").GetComponent<CollidePlayer>().playerInfo.availableItems.Remove(itemName);
		// No spell name is passed, so this only waits 3 seconds and then hides the readout.
		StartCoroutine(PauseForPlayerAttack(true));
	}

	/// <summary>
	/// Turns the whole overlay on or off, the floating readout included.
	/// </summary>
	public void ChangeInfoAvailable(bool showInfoButton)
	{
		infoAvailable = showInfoButton;
	}

	/// <summary>
	/// Spawns a copy of the prefab at the center of the target collider's bounds, nudged 0.2 units
	/// along world forward; the heal effect is also raised 0.5 units and turned 90 degrees around
	/// z. The copy and each direct child are activated, and the instance is returned without being
	/// destroyed here.
	/// </summary>
	public GameObject PlayParticleAnimation(GameObject particleObject, string enemyTag, string spellName = "")
	{
		GameObject tempParticle = (GameObject)Instantiate (particleObject);
		if(spellName == "Small Heal")
		{
			tempParticle.transform.position = GameObject.FindWithTag(enemyTag).transform.collider.bounds.center + 0.2f * Vector3.forward + 0.5f * Vector3.up;
			tempParticle.transform.Rotate(0, 0, 90);
		}
		else
		{
			tempParticle.transform.position = GameObject.FindWithTag(enemyTag).transform.collider.bounds.center + 0.2f * Vector3.forward;
		}
		tempParticle.SetActive(true);
		for(int i = 0; i < tempParticle.transform.childCount; i++)
		{
			tempParticle.transform.GetChild(i).gameObject.SetActive(true);
		}
		ParticleSystem tempParticleSystem = tempParticle.GetComponent<ParticleSystem>();
		if(tempParticleSystem != null && tempParticleSystem.loop)
		{
		}
		return tempParticle;
	}
}
