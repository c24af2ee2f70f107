/*
 * Draws an NPC conversation with Unity's immediate-mode GUI. It shows a speech bubble above the
 * NPC whose text is typed out one character at a time, an optional player bubble that echoes the
 * chosen reply, and either up to three reply buttons or a flashing arrow that advances on click or
 * Space. Callers select the speaker with WhichCharacter and push each dialogue step through
 * DrawText. Update projects the NPC's position, latches key and mouse input and handles name
 * typing, and OnGUI reads all of these fields. Choosing a reply resets the typing state and passes
 * the branch number to the NPC's ContinueBaking. When ChangeEyelids turns blinking on, an eyelid
 * animation closes the view in stages and then loads "Loading_exit".
 */
using UnityEngine;

public class DrawDialogue : MonoBehaviour {
	//layout constants
	private const int boxHeight = 200;
	private const int boxWidth = 1024;
	private const int button1Height = 40;
	private const int button1Width = 700;
	private const int button1HOffset = 170;
	private const int button1WOffset = 380;
	private const int button2Height = 40;
	private const int button2Width = 700;
	private const int button2HOffset = 120;
	private const int button2WOffset = 380;
	private const int button3Height = 40;
	private const int button3Width = 700;
	private const int button3HOffset = 70;
	private const int button3WOffset = 380;

	//private variables
	private GameObject anyNPC;
	/// <summary>
	/// Set from DrawText's textYes and gates all dialogue drawing in OnGUI; the last eyelid stage
	/// clears it.
	/// </summary>
	private bool dialogueNPC = false;
	private string textPHead;
	private string textP1;
	private string textP2;
	private string textP3;
	/// <summary>
	/// Branch numbers handed to ContinueBaking when the matching reply button (or Continue) is
	/// chosen.
	/// </summary>
	private int responseP1;
	private int responseP2;
	private int responseP3;
	/// <summary>
	/// When true, a chosen reply is also shown back to the player in a bubble through textP.
	/// </summary>
	private bool plTextBubble;
	private int chooseResponse = 0;
	/// <summary>
	/// The NPC line being typed out. DrawText writes it only while it is empty, so it changes only
	/// after a DrawText call with textYes false clears it.
	/// </summary>
	private string textN = string.Empty;
	private string moodN = string.Empty;
	private string affectN = string.Empty;
	private string voiceN = string.Empty;
	/// <summary>
	/// Player bubble text; OnGUI draws the player bubble whenever this is non-empty and
	/// playerTextTimer is under 10.
	/// </summary>
	private string textP = string.Empty;
	private string textN2 = string.Empty;
	/// <summary>
	/// Copied from textP partway through drawing the player bubble, so the group and texture sizes
	/// in one pass use the value from the previous pass.
	/// </summary>
	private string textPW = string.Empty;
	private string nameChar = string.Empty;
	/// <summary>
	/// Stage of the eyelid animation, 1 to 5; OnGUI stops drawing dialogue once it reaches 5.
	/// </summary>
	private int blinkCount = 1;
	private string pConvTitle = string.Empty;
	private float NPCBubblePos = 0f;
	private string displayName = string.Empty;
	private Color tempTextColor = new Color();
	/// <summary>
	/// Prefix of textN typed so far; reset to empty whenever a new NPC line must be typed from the
	/// start.
	/// </summary>
	private string strTempChars = string.Empty;
	private string strTempPlyrChars = string.Empty;
	/// <summary>
	/// Hides the NPC bubble while the player's reply or the name prompt is shown.
	/// </summary>
	private bool showNPCText = true;

	//external variables
	public Texture2D dialogueBoxBG;
	public Texture2D dialogueNPCBubble1;
	public Texture2D dialogueNPCBubble2;
	public Texture2D dialogueNPCBubble3;
	public Texture2D dialogueNPCBubble4;
	private Texture2D dialogueNPCBubbleToUse;
	public Texture2D dialoguePlayerBubble;
	public Texture2D dialogueArrow;
	public Texture2D dialogueDiamond;
	public GUIStyle dialogueStyle;
	public GUIStyle dialGreyStyle;
	public GUIStyle dialBoldStyle;
	public GUIStyle yourDialogueStyle;
	public GUISkin dialogueSkin;
	public GUISkin battleSkin;
	private Color tempbgcolor;
	private bool drawButton1 = false;
	private bool drawButton2 = false;
	private bool drawButton3 = false;
	private bool displayNameInput = false;
	/// <summary>
	/// Seconds the player bubble has stayed fully typed. The choice box is drawn only while this is
	/// exactly 0.
	/// </summary>
	private float playerTextTimer = 0f;
	private bool isRepeat = false;
	public Texture2D eyelidUpper;
	public Texture2D eyelidLower;
	private bool blinkEyes;
	/// <summary>
	/// Distance in pixels each eyelid has moved in from its screen edge; the lids meet at half the
	/// screen height.
	/// </summary>
	private float blinkPosition = 0f;
	/// <summary>
	/// True only in the frame Space went down, so OnGUI sees the press during that frame's GUI
	/// events.
	/// </summary>
	private bool spaceKeyPressed = false;
	private int skcount = 0;
	private bool clickedMouse = false;
	/// <summary>
	/// Set once the Continue arrow is shown; Update records mouse clicks only while this is true.
	/// </summary>
	private bool startArrowFlash = false;
	private float timerArrowFlash = 0f;
	private int charCounter = 0;
	/// <summary>
	/// Accumulated only on Repaint events so it grows once per frame, not once per GUI event.
	/// </summary>
	private float timerCharPrinting = 0f;
	private bool doneCharPrinting = false;
	private int plyrCounter = 0;
	private float timerPlyrPrinting = 0f;
	private bool donePlyrPrinting = false;
	private Rect rectButton1;
	private Rect rectButton2;
	private Rect rectButton3;
	private Rect backButton;
	private float fadeTimer = 0f;
	private float fadeAmount = 0f;
	/// <summary>
	/// True while the choice box is drawn; drives the second fade of the NPC bubble.
	/// </summary>
	private bool plyrChoiceDisplayed = false;
	private float plyrFadeAmount = 0f;
	private bool plyrFade = false;
	private GameObject currentCam;
	private Camera cam;
	private Vector3 npcPosition;
	/// <summary>
	/// Button captions as shown, cut short when a reply is 40 characters or longer.
	/// </summary>
	private string textP3temp = string.Empty;
	private string textP2temp = string.Empty;
	private string textP1temp = string.Empty;
	private int lastSpace = 0;
	private GameObject whichEmoticon;
	private bool whichEmoticonOn = false;
	private bool backPressed = false;
	
	// Use this for initialization
	void Start () {
		// A camera object tagged MainCamera with a Camera component must exist when this starts,
		// because Update and OnGUI project through cam without a check.
		currentCam = GameObject.FindWithTag("MainCamera");
		cam = currentCam.GetComponent<Camera>();
	}
	
	// Update is called once per frame
	void Update () {
		// Unity's object test is false for both null and destroyed objects, so no projection is
		// done before WhichCharacter finds an NPC.
		if(anyNPC)
		{
			// The NPC pivot is shifted a quarter unit up and 0.11 left before projecting. Screen
			// points count y from the bottom while GUI counts from the top, hence the flip on the
			// next line.
			npcPosition = cam.WorldToScreenPoint (anyNPC.transform.position + 0.25f * Vector3.up + 0.11f * Vector3.left);
			npcPosition.y = Screen.height - npcPosition.y;
		}
		// The else branch clears the flag the next frame, so each press counts for one frame only.
		if(Input.GetKeyDown(KeyCode.Space))
		{
			spaceKeyPressed = true;
		}
		else
			spaceKeyPressed = false;
		if(startArrowFlash)
		{
			// Clicks stay latched until OnGUI advances a Continue step and clears them.
			if(Input.GetMouseButtonDown(0))
			{
				clickedMouse = true;
			}
		}
		//user name input if textP2 is "Choose a name of my liking"
		if(displayNameInput)
		{
			// inputString holds the characters typed since the last frame, processed in order.
			foreach (char c in Input.inputString) 
			{
				// Backspace removes the last character and does nothing on an empty name.
				if (c == "\b"[0]) 
				{
					if(displayName.Length != 0)
						displayName = displayName.Substring(0, displayName.Length - 1);
				}
				else if (c == "\n"[0] || c == "\r"[0]) 
				{
					// Enter ends name entry. It resets typing so the NPC text is retyped from its
					// start, hands the name to NPCClientSide, then continues with responseP2 and
					// index 2, the same call button 2 makes for other replies.
					Debug.Log ("User entered his name: "+displayName);
					displayNameInput = false;
					charCounter = 0;
					timerCharPrinting = 0;
					strTempChars = string.Empty;
					doneCharPrinting = false;
					showNPCText = true;
					plyrChoiceDisplayed = false;
					anyNPC.GetComponent<NPCClientSide>().ChangePlayerName(displayName);
					anyNPC.GetComponent<NPCClientSide>().myDialogue.ContinueBaking(responseP2, 2);
				} 
				else
				{
					// Any other character is appended with no length limit.
					displayName += c;
				}
			}
		}
	}
	
	void OnGUI()
	{
		// OnGUI runs several times per frame (layout, repaint, input events), which is why every
		// timer below advances only on Repaint.
		GUI.skin = dialogueSkin;
		//if dialogueBool, draw the dialogue box
		if(dialogueNPC && blinkCount != 5)
		{
			// Extra width added to the NPC text label and to the arrow's x position.
			int offsetText = 50;	//for determining width of text bounding box
			Vector3 npcScreenPosition = cam.WorldToScreenPoint(GetComponent<CapsuleCollider>().center + this.transform.position);
			// Projects the top corner of this object's own CapsuleCollider bounds; the name-entry
			// prompt is placed there.
			Vector3 npcScreenExtent = cam.WorldToScreenPoint(GetComponent<CapsuleCollider>().center + this.transform.position + GetComponent<CapsuleCollider>().bounds.extents);
			
			// The NPC bubble block runs only when there is a line and it is not hidden for a
			// player reply.
			if(textN != string.Empty && showNPCText)	//if there's text and you want the NPC to be seen
			{
				// text bubble time!
				
				if(plyrChoiceDisplayed && fadeAmount < 0.5f)
				{
					//dialogue choice already displayed: fade AGAIN
					if(Event.current.type == EventType.Repaint) fadeAmount += Time.deltaTime/5;	// once a frame: OnGUI runs for each GUI event
					// After the choice box appears, alpha falls by one fifth per second, so
					// reaching the 0.5 cap takes 2.5 s. The final else branch then holds the
					// bubble at half opacity until plyrChoiceDisplayed is cleared.
					tempTextColor = GUI.color;
					tempTextColor.a = 1-fadeAmount;
					GUI.color = tempTextColor;
				}
				else if(!plyrChoiceDisplayed)
				{
					//dialogue choice not yet displayed
					tempTextColor = GUI.color;
					// Before any choice box is shown the bubble is fully opaque and the fade is
					// reset.
					tempTextColor.a = 1;
					GUI.color = tempTextColor;
					fadeAmount = 0;
				}
				else
				{
					tempTextColor = GUI.color;
					tempTextColor.a = 1-fadeAmount;
					GUI.color = tempTextColor;
				}
				// calculate number of characters of screentext
				int numCharN = textN.Length;
				// Extra height added to the NPC text label.
				int extraOffset = 50;
				int imgtype = 0;	//determine background img for dialogue
				int varFixPos = 0;	//for fixing the bubble position
				
				// The bubble image is picked by line length. For example, a 60-character line uses
				// bubble 2 and moves the group down 52 px. Shorter lines use smaller images and
				// move further down: 78, 52, 26 and 0 px.
				if(numCharN <= 35) {
					imgtype = 1; //short sentences
					dialogueNPCBubbleToUse = dialogueNPCBubble1;
					varFixPos = 78;
				}
				else if(numCharN <= 80) {
					imgtype = 2; //medium sentences
					dialogueNPCBubbleToUse = dialogueNPCBubble2;
					varFixPos = 52;
				}
				else if(numCharN <= 120) {
					imgtype = 3; //long sentences
					dialogueNPCBubbleToUse = dialogueNPCBubble3;
					varFixPos = 26;
				}
				else {
					imgtype = 4; //really long sentences
					dialogueNPCBubbleToUse = dialogueNPCBubble4;
					varFixPos = 0;
				}
				
				// Make a group above the NPC
				GUI.BeginGroup (new Rect (npcPosition.x-550, npcPosition.y-352+varFixPos, dialogueNPCBubbleToUse.width, boxHeight));
				
				// Label displaying NPC's portrait name above text bubble
				GUI.Label(new Rect(12, 0, anyNPC.tag.Length*12+15, 26), "  "+anyNPC.tag.Substring(1), dialBoldStyle);
				// The name label shows the NPC's tag minus its first character and is 12 px wide
				// per tag character. The affect label, in asterisks, starts just right of it.
				if(affectN != string.Empty)
					GUI.Label(new Rect(anyNPC.tag.Length*12+27, 0, affectN.Length*12, 26), "*"+affectN+"*", dialGreyStyle);
				// Box background of dialogue
				tempbgcolor = GUI.backgroundColor;
				// A zero background alpha hides the skin's default box and button backgrounds, so
				// only the textures show. It stays at zero until the choice box sets it back to 1.
				tempbgcolor.a = 0;
				GUI.backgroundColor = tempbgcolor;
				
				// Drawn at 60% scale below the 26 px name row.
				GUI.DrawTexture (new Rect(0,26, dialogueNPCBubbleToUse.width*0.6f, dialogueNPCBubbleToUse.height*0.6f), dialogueNPCBubbleToUse);
				
				tempbgcolor = GUI.backgroundColor;
				tempbgcolor.a = 0;
				GUI.backgroundColor = tempbgcolor;
				
				//NPC says text
				//if textPHead is NOT "AfterSG", progressively print characters
				if(textPHead != "AfterSG" && !backPressed) {
					if(!doneCharPrinting) {
						if(Event.current.type == EventType.Repaint) timerCharPrinting += Time.deltaTime;
					}
					// Once the timer passes 0.05 s, the next GUI event appends one character, so
					// text types at about 20 characters a second. A 40-character line takes about
					// 2 s. One more tick after the last character sets doneCharPrinting, which
					// enables the arrow and the choice box.
					if(timerCharPrinting > 0.05f && !doneCharPrinting) {
						if(charCounter < textN.Length) {
							strTempChars += textN[charCounter];
							charCounter++;
							timerCharPrinting = 0;
							doneCharPrinting = false;
						}
						else {
							doneCharPrinting = true;
						}
					}
				}	//done printing characters one at a time
				else {
					// Under the "AfterSG" heading or after Back, the whole line appears at once.
					strTempChars = textN;
					doneCharPrinting = true;
				}
				
				// Lines of 45 or more characters get 50 px per started 50 characters. For example,
				// 120 characters gives 50*(120/50+1)+50 = 200 px of height.
				if(numCharN < 45) // < 45
					GUI.Label (new Rect(26, 55, 350+offsetText, 50+extraOffset), strTempChars, dialogueStyle);
				else
					GUI.Label (new Rect(26, 55, 350+offsetText, 50*(numCharN/50+1)+extraOffset), strTempChars, dialogueStyle);
				
				//arrow for proceeding when text is done, if textP1 is continue
				if(textP1 == "Continue" && doneCharPrinting) {
					// The arrow appears only when the sole reply is "Continue" and typing is done.
					// Starting the flash lets Update record mouse clicks.
					if(!startArrowFlash)
						startArrowFlash = true;
					
					// The arrow is visible for the first second of each two-second cycle. Its y
					// follows rows of 35 characters: a 70-character line gives 2*30+32 minus half
					// the arrow height.
					if(Event.current.type == EventType.Repaint) timerArrowFlash += Time.deltaTime;
					
					if(timerArrowFlash <= 1f)
						GUI.Button(new Rect(380+offsetText-dialogueArrow.width*2, (int)System.Math.Ceiling(numCharN / 35f)*30 + 32 - dialogueArrow.height/2, dialogueArrow.width*0.9f,dialogueArrow.height*0.9f), dialogueArrow);
					else if(timerArrowFlash > 2f)
						timerArrowFlash = 0f;
				}

				GUI.EndGroup();
				
				// GUI.color is shared by all later drawing, so full alpha is restored after the
				// faded bubble.
				tempTextColor = GUI.color;
				tempTextColor.a = 1;
				GUI.color = tempTextColor;
				
				//show emoticon above npc's head!
				if(moodN != string.Empty && !whichEmoticonOn)
				{
					// whichEmoticonOn makes the emoticon switch on only once per line instead of
					// on every GUI event. DrawText with textYes false clears the flag.
					GameObject whichEmoticon = anyNPC.GetComponent<NPCClientSide>().myEmoticon;
					Debug.Log (whichEmoticon.name+"emoticon on!");
					whichEmoticon.GetComponent<EmoticonController>().ChangeEmoticon(moodN);
					whichEmoticon.GetComponent<EmoticonController>().TurnOnOff(true, string.Empty, 1, string.Empty);
					whichEmoticonOn = true;
				}
				
			}
			
			
			
			//the player text thing
			if(textP != string.Empty && playerTextTimer < 10f)
			{
				//turn off emoticon
				if(!showNPCText && whichEmoticonOn)
				{
					// The emoticon is turned off while the NPC bubble is hidden for the player's
					// reply.
					GameObject whichEmoticon = anyNPC.GetComponent<NPCClientSide>().myEmoticon;
					whichEmoticon.GetComponent<EmoticonController>().TurnOnOff(false, string.Empty, 1, string.Empty);
					whichEmoticonOn = false;
				}
				
				// Clearing this returns the NPC bubble to full alpha and resets its fade.
				plyrChoiceDisplayed = false;	//for fading n.p.c dialogue
				
				// The timeline counts from the end of typing. At 3 s the bubble starts fading at
				// one fifth alpha per second, so it is gone at 8 s. At 5 s the NPC bubble shows
				// again. At 10 s this block stops and the reset branch below runs.
				if(playerTextTimer >= 3f)
				{
					plyrFade = true;
				}
				if(playerTextTimer >= 5f)
				{
					showNPCText = true;
				}
				if(plyrFade && plyrFadeAmount < 1f)
				{
					if(Event.current.type == EventType.Repaint) plyrFadeAmount += Time.deltaTime/5;
					tempTextColor = GUI.color;
					tempTextColor.a = 1-plyrFadeAmount;
					GUI.color = tempTextColor;
				}
				else if(plyrFade)
				{
					tempTextColor = GUI.color;
					tempTextColor.a = 0;
					GUI.color = tempTextColor;
				}
				else
				{
					tempTextColor = GUI.color;
					tempTextColor.a = 1;
					GUI.color = tempTextColor;
				}
				// Sizing uses textPW length. Up to 5 characters gives an 80 px box. Up to 44
				// characters allows 15 px per character on one row. Longer text adds a 56 px row
				// per 45 characters; for example, 100 characters gives 3 rows, 168 px tall.
				if(textPW.Length <= 5)
					GUI.BeginGroup (new Rect (Screen.width/2-35, Screen.height-Screen.height*0.25f, 80, 56));
				else if(textPW.Length <= 44)	//44 is max number of letters in one line (including spaces)
					GUI.BeginGroup (new Rect (Screen.width/2-205, Screen.height-Screen.height*0.25f, textPW.Length*15, 56));
				else
					GUI.BeginGroup (new Rect (Screen.width/2-205, Screen.height-Screen.height*0.25f, textPW.Length*15, 56*(textPW.Length/45+1) ));
				
				tempbgcolor = GUI.backgroundColor;
				tempbgcolor.a = 0;
				GUI.backgroundColor = tempbgcolor;
				if(textPW.Length <= 5)
					GUI.DrawTexture (new Rect(0,0, 85, dialoguePlayerBubble.height * 0.6f), dialoguePlayerBubble);
				else if(textPW.Length <= 44)
					GUI.DrawTexture (new Rect(0,0, 425, dialoguePlayerBubble.height * 0.6f), dialoguePlayerBubble);
				else
				{
					// The texture height grows by 0.3 of the image height per row, so 3 rows use
					// 0.9 of it.
					int myCol = textPW.Length/45+1;
					GUI.DrawTexture (new Rect (0,0,425,dialoguePlayerBubble.height*0.3f*myCol), dialoguePlayerBubble);
				}
				
				tempbgcolor = GUI.backgroundColor;
				tempbgcolor.a = 0;
				GUI.backgroundColor = tempbgcolor;
				
				textPW = textP;
				
				if(!donePlyrPrinting)	//if not done printing all the text
				{
					if(Event.current.type == EventType.Repaint) timerPlyrPrinting += Time.deltaTime;
				}
				
				// Uses the same 0.05 s per character typing as the NPC text, driven by its own
				// counter and timer.
				if(timerPlyrPrinting > 0.05f && !donePlyrPrinting)	//one character will print every 0.05 seconds
				{
					if(plyrCounter < textPW.Length)	//if the counter is less than the length of the text
					{
						strTempPlyrChars += textPW[plyrCounter];	//add every character
						plyrCounter++;
						timerPlyrPrinting = 0;		//reset timer to print another character
						donePlyrPrinting = false;
					}
					else
					{
						donePlyrPrinting = true;
					}
				}
				
				GUI.Label (new Rect(15,10, 410, 30*(textPW.Length/45+1)), strTempPlyrChars, dialogueStyle);
				GUI.EndGroup();
				
				// playerTextTimer counts only after the reply is fully typed.
				if(donePlyrPrinting)
					if(Event.current.type == EventType.Repaint) playerTextTimer += Time.deltaTime;
			}
			else if(playerTextTimer >= 5f)
			{
				// This reset runs once the bubble block stops, after 10 s or when textP has been
				// emptied. It clears typing and fade state, and returning the timer to 0 lets the
				// choice box draw again.
				playerTextTimer = 0f;
				textP = string.Empty;
				Debug.Log ("text bubble false 540");
				plyrCounter = 0;
				timerPlyrPrinting = 0f;
				strTempPlyrChars = string.Empty;
				donePlyrPrinting = false;
				plyrFade = false;
				plyrFadeAmount = 0f;
			}
			
			
			
			
			//change text color back once done buggin out
			tempTextColor = GUI.color;
			// Alpha is reset again because the player bubble may have left GUI.color faded.
			tempTextColor.a = 1;
			GUI.color = tempTextColor;
				
			//name hints
			TextHints.message = nameChar;
			// TextHints is written on every GUI pass: it holds nameChar during dialogue and is
			// emptied otherwise.
			TextHints.textOn = true;
			
			//draw the dialogue box at the bottom of the screen
			if(!displayNameInput && playerTextTimer == 0f)
			{
				// Draw the background box
				if(textP1 != string.Empty && doneCharPrinting) //only show after npc finishes printing
				{
					// The choice box is drawn only when a reply exists, typing has finished, no
					// name is being typed and no player bubble timer is running.
					if(textP1 != "Continue")
					{
						// Setting this starts the second fade of the NPC bubble.
						plyrChoiceDisplayed = true;
						// The box is anchored 50 px from the left and boxHeight above the bottom,
						// at 60% of the texture size. Buttons inside use group-local coordinates.
						GUI.BeginGroup (new Rect (50, Screen.height-boxHeight, dialogueBoxBG.width*0.6f, dialogueBoxBG.height*0.6f));
						GUI.Box (new Rect (0,0, dialogueBoxBG.width*0.6f, dialogueBoxBG.height*0.6f), dialogueBoxBG);
						tempbgcolor = GUI.backgroundColor;
						// Buttons get their skin backgrounds back.
						tempbgcolor.a = 1;
						GUI.backgroundColor = tempbgcolor;
						
						if(drawButton1)
						{
							//calculate size of button1 based on the number of characters in textP1
							if(textP1.Length <= 6)
							{
								// Captions of 6 characters or fewer get 90 px. Under 40
								// characters, the width is 12.7 px per character. At 40 or more,
								// the caption is cut at the last space in the first 40 characters
								// and " ..." is added. For example, a space at index 35 gives 39
								// characters, 491.4 px wide. Rows sit at y 27, 67 and 107.
								rectButton1 = new Rect(60, 27, 90, 30);
								textP1temp = textP1;
							}
							else if(textP1.Length < 40)
							{
								rectButton1 = new Rect(60, 27, textP1.Length*12.7f, 30);
								textP1temp = textP1;
							}
							else
							{
								textP1temp = textP1.Substring(0,40);
								lastSpace = textP1temp.LastIndexOf(" ");
								textP1temp = textP1temp.Substring(0, lastSpace) + " ...";
								rectButton1 = new Rect(60, 27, textP1temp.Length*12.6f, 30);
							}
							// The diamond marks the hovered button; inside a group the mouse
							// position is group-local, matching the button rectangles.
							if(rectButton1.Contains(Event.current.mousePosition))
							{
								GUI.DrawTexture(new Rect(rectButton1.x-30, rectButton1.y+5, dialogueDiamond.width*0.55f, dialogueDiamond.height*0.55f), dialogueDiamond);
							}
							// GUI.Button returns true only for the event that completes the click.
							if(GUI.Button(rectButton1,textP1temp))
							{
								Debug.Log ("choose branch: "+responseP1+", "+textP1+", printbubble: "+plTextBubble);
								
								// The reply is echoed only when bubbles are on and it isn't
								// "Continue" or "[ignore him]"; otherwise bubbles are switched off
								// too.
								if(plTextBubble && textP1 != "Continue" && textP1 != "[ignore him]")
								{
									textP = textP1;
									showNPCText = false;
								}
								else
								{
									plTextBubble = false;
									Debug.Log ("text bubble false 660");
									textP = string.Empty;
								}
								// The typing fields are reset after ContinueBaking, so the NPC
								// text is typed from its first character again.
								anyNPC.GetComponent<NPCClientSide>().myDialogue.ContinueBaking(responseP1, 1);
								charCounter = 0;
								timerCharPrinting = 0;
								strTempChars = string.Empty;
								doneCharPrinting = false;
							}
						}
						if(drawButton2)
						{
							//calculate size of button2 based on the number of characters in textP2
							if(textP2.Length <= 6)
							{
								rectButton2 = new Rect(60, 67, 90, 30);
								textP2temp = textP2;
							}
							else if(textP2.Length < 40)
							{
								rectButton2 = new Rect(60, 67, textP2.Length*12.7f, 30);
								textP2temp = textP2;
							}
							else
							{
								textP2temp = textP2.Substring(0,40);
								lastSpace = textP2temp.LastIndexOf(" ");
								textP2temp = textP2temp.Substring(0, lastSpace) + " ...";
								rectButton2 = new Rect(60, 67, textP2temp.Length*12.6f, 30);
							}
							if(rectButton2.Contains(Event.current.mousePosition))
							{
								GUI.DrawTexture(new Rect(rectButton2.x-30, rectButton2.y+5, dialogueDiamond.width*0.55f, dialogueDiamond.height*0.55f), dialogueDiamond);
							}
							if(GUI.Button(rectButton2,textP2temp))
							{
								// This exact caption (30 characters, so never truncated) starts
								// name entry instead of continuing. Update makes the
								// ContinueBaking call for this branch when Enter is pressed.
								if(textP2 == "Choose a name of my liking ...")
								{
									displayNameInput = true;
									showNPCText = false;
									Debug.Log ("choose name");
								}
								else
								{
									// Unlike button 1, any caption is echoed here when bubbles are
									// on.
									if(plTextBubble)
									{
										textP = textP2;
										showNPCText = false;
									}
									else
									{
										plTextBubble = false;
										Debug.Log ("text bubble false 724");
										textP = string.Empty;
									}
									anyNPC.GetComponent<NPCClientSide>().myDialogue.ContinueBaking(responseP2, 2);
									charCounter = 0;
									timerCharPrinting = 0;
									strTempChars = string.Empty;
									doneCharPrinting = false;
								}
							}
						}
						if(drawButton3)
						{
							//calculate size of button3 based on the number of characters in textP3
							if(textP3.Length <= 6)
							{
								rectButton3 = new Rect(60, 107, 90, 30);
								textP3temp = textP3;
							}
							else if(textP3.Length < 40)
							{
								rectButton3 = new Rect(60, 107, textP3.Length*12.7f, 30);
								textP3temp = textP3;
							}
							else
							{
								textP3temp = textP3.Substring(0,40);
								lastSpace = textP3temp.LastIndexOf(" ");
								textP3temp = textP3temp.Substring(0, lastSpace) + " ...";
								rectButton3 = new Rect(60, 107, textP3temp.Length*12.6f, 30);
							}
							if(rectButton3.Contains(Event.current.mousePosition))
							{
								GUI.DrawTexture(new Rect(rectButton3.x-30, rectButton3.y+5, dialogueDiamond.width*0.55f, dialogueDiamond.height*0.55f), dialogueDiamond);
							}
							if(GUI.Button(rectButton3,textP3temp))
							{
								// With bubbles off, this button leaves textP and plTextBubble as
								// they are.
								if(plTextBubble)
								{
									textP = textP3;
									showNPCText = false;
								}
								anyNPC.GetComponent<NPCClientSide>().myDialogue.ContinueBaking(responseP3, 3);
								charCounter = 0;
								timerCharPrinting = 0;
								strTempChars = string.Empty;
								doneCharPrinting = false;
							}
						}
						if(textPHead == "AfterSG")
						{
							// The Back button appears only under the "AfterSG" heading. It
							// continues with branch -5 and index 0. backPressed makes the next NPC
							// line appear whole, until DrawText gets another heading.
							backButton = new Rect(500, 127, 80, 30);
							
							//do a mouse over thing
							if(backButton.Contains(Event.current.mousePosition))
							{
								GUI.DrawTexture(new Rect(backButton.x-30, backButton.y+5, dialogueDiamond.width*0.55f, dialogueDiamond.height*0.55f), dialogueDiamond);
							}
							if(GUI.Button(backButton,"<i>(Back)</i>"))
							{
								anyNPC.GetComponent<NPCClientSide>().myDialogue.ContinueBaking(-5, 0);
								backPressed = true;
								charCounter = 0;
								timerCharPrinting = 0;
								strTempChars = string.Empty;
								doneCharPrinting = false;
							}
						}
						tempbgcolor = GUI.backgroundColor;
						tempbgcolor.a = 1;
						// The background alpha is reset before the group ends, so later drawing
						// shows skin backgrounds.
						GUI.backgroundColor = tempbgcolor;
						
						GUI.EndGroup();
					}
					else
					{
						// A Continue-only step shows no box. It advances on a latched click or
						// Space, and clearing the flags makes one press advance only one step.
						plyrChoiceDisplayed = false;
						if(drawButton1 && (clickedMouse || spaceKeyPressed))
						{
							spaceKeyPressed = false;
							clickedMouse = false;
							startArrowFlash = false;
							
							// Under the outer test textP1 is always "Continue" here, so the reply
							// is never echoed and bubbles are switched off.
							if(plTextBubble && textP1 != "Continue")
							{
								textP = textP1;
							}
							else
							{
								plTextBubble = false;
								Debug.Log ("text bubble false 837");
								textP = string.Empty;
							}
							Debug.Log ("choose branch: "+responseP1+", "+textP);
							anyNPC.GetComponent<NPCClientSide>().myDialogue.ContinueBaking(responseP1, 1);
							charCounter = 0;
							timerCharPrinting = 0;
							strTempChars = string.Empty;
							doneCharPrinting = false;
						}
					}
				}
			}
			else if(displayNameInput)
			{
				//instruction
				GUI.DrawTexture (new Rect(npcScreenExtent.x, Screen.height-npcScreenExtent.y, dialoguePlayerBubble.width*0.8f, dialoguePlayerBubble.height*0.8f), dialoguePlayerBubble);
				// The prompt and the typed name are placed at the projected collider corner, with
				// y flipped for GUI coordinates.
				GUI.Label (new Rect(npcScreenExtent.x+15, Screen.height-npcScreenExtent.y+10, 300, 30), "Type in your name. Press Enter to finish", yourDialogueStyle);
				
				//text box for name input
				GUI.Label (new Rect(npcScreenExtent.x+45, Screen.height-npcScreenExtent.y+50, displayName.Length*15, 30), displayName, yourDialogueStyle);
			}
		}
		else	//don't print if no text
		{
			TextHints.message = string.Empty;
			// Outside dialogue the hint text is emptied but textOn is still set.
			TextHints.textOn = true;
		}
		
		
		// Eyelid stages: 1 closes 2 px per pass until the lids meet at half height, 2 opens to a
		// quarter, 3 closes 1 px per pass, 4 opens 0.5 px to a third, and 5 closes 0.5 px. Steps
		// run per GUI event, not per frame.
		if(blinkEyes)
		{
			//050813 fake eyeblink!
			if(blinkPosition < Screen.height/2 && blinkCount == 1)
			{
				// The upper lid starts half above the top edge and moves down by blinkPosition;
				// the lower lid mirrors it from the bottom.
				GUI.DrawTexture(new Rect(0, -eyelidUpper.height/2 + blinkPosition, Screen.width, eyelidUpper.height), eyelidUpper);
				GUI.DrawTexture(new Rect(0, Screen.height-eyelidLower.height/2 - blinkPosition, Screen.width, eyelidLower.height), eyelidLower);
				blinkPosition += 2;
			}
			else if(blinkCount == 1)
			{
				GUI.DrawTexture(new Rect(0, -eyelidUpper.height/2 + blinkPosition, Screen.width, eyelidUpper.height), eyelidUpper);
				GUI.DrawTexture(new Rect(0, Screen.height-eyelidLower.height/2 - blinkPosition, Screen.width, eyelidLower.height), eyelidLower);
				blinkCount++;
			}
			else if(blinkPosition > Screen.height/4 && blinkCount == 2)
			{
				GUI.DrawTexture(new Rect(0, -eyelidUpper.height/2 + blinkPosition, Screen.width, eyelidUpper.height), eyelidUpper);
				GUI.DrawTexture(new Rect(0, Screen.height-eyelidLower.height/2 - blinkPosition, Screen.width, eyelidLower.height), eyelidLower);
				blinkPosition -= 2;
			}
			else if(blinkCount == 2)
			{
				GUI.DrawTexture(new Rect(0, -eyelidUpper.height/2 + blinkPosition, Screen.width, eyelidUpper.height), eyelidUpper);
				GUI.DrawTexture(new Rect(0, Screen.height-eyelidLower.height/2 - blinkPosition, Screen.width, eyelidLower.height), eyelidLower);
				blinkCount++;
			}
			else if(blinkPosition < Screen.height/2 && blinkCount == 3)
			{
				GUI.DrawTexture(new Rect(0, -eyelidUpper.height/2 + blinkPosition, Screen.width, eyelidUpper.height), eyelidUpper);
				GUI.DrawTexture(new Rect(0, Screen.height-eyelidLower.height/2 - blinkPosition, Screen.width, eyelidLower.height), eyelidLower);
				blinkPosition += 1;
			}
			else if(blinkCount == 3)
			{
				GUI.DrawTexture(new Rect(0, -eyelidUpper.height/2 + blinkPosition, Screen.width, eyelidUpper.height), eyelidUpper);
				GUI.DrawTexture(new Rect(0, Screen.height-eyelidLower.height/2 - blinkPosition, Screen.width, eyelidLower.height), eyelidLower);
				blinkCount++;
			}
			else if(blinkPosition > Screen.height/3 && blinkCount == 4)
			{
				GUI.DrawTexture(new Rect(0, -eyelidUpper.height/2 + blinkPosition, Screen.width, eyelidUpper.height), eyelidUpper);
				GUI.DrawTexture(new Rect(0, Screen.height-eyelidLower.height/2 - blinkPosition, Screen.width, eyelidLower.height), eyelidLower);
				blinkPosition -= 0.5f;
			}
			else if(blinkCount == 4)
			{
				GUI.DrawTexture(new Rect(0, -eyelidUpper.height/2 + blinkPosition, Screen.width, eyelidUpper.height), eyelidUpper);
				GUI.DrawTexture(new Rect(0, Screen.height-eyelidLower.height/2 - blinkPosition, Screen.width, eyelidLower.height), eyelidLower);
				blinkCount++;
			}
			else if(blinkPosition < Screen.height/2 && blinkCount == 5)
			{
				GUI.DrawTexture(new Rect(0, -eyelidUpper.height/2 + blinkPosition, Screen.width, eyelidUpper.height), eyelidUpper);
				GUI.DrawTexture(new Rect(0, Screen.height-eyelidLower.height/2 - blinkPosition, Screen.width, eyelidLower.height), eyelidLower);
				blinkPosition += 0.5f;
			}
			else if(blinkCount == 5)
			{
				// The final stage ends the dialogue and covers the screen in black. The
				// isLoadingLevel check keeps the load from being requested again on the GUI events
				// that follow until the scene changes.
				dialogueNPC = false;
				Debug.Log ("not drawing text");
				GUI.skin = battleSkin;
				tempTextColor = GUI.color;
				GUI.color = Color.black;
				GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty);
				GUI.color = tempTextColor;
				
				if (!Application.isLoadingLevel)
				{
					Application.LoadLevel("Loading_exit");
				}
			}
		}
		//050813 fake eyeblink! - END
	}
	/// <summary>
	/// Takes one dialogue step. An empty reply text hides its button but keeps the old text and
	/// branch, and slot 3 also needs a nonzero branch. textYes false clears the NPC line, textP1,
	/// the fade and the emoticon flag.
	/// </summary>
	public void DrawText(bool textYes,
	                     string textNPC, string textNPCMood, string textNPCAffect, string textNPCIVoice,
	                     string textPlayerHead, string textPlayer1, int responseBranch1,
	                     string textPlayer2, int responseBranch2, string textPlayer3, int responseBranch3,
	                     string nameNPC, bool pTextBubble, string pTitle)
	{
		dialogueNPC = textYes;
		
		// A line that arrives while one is already shown goes to textN2, leaving the typed line,
		// mood and affect as they are.
		if(textN == string.Empty)
		{
			textN = textNPC;
			moodN = textNPCMood;
			affectN = textNPCAffect;
			voiceN = textNPCIVoice;
		}
		else
		{
			textN2 = textNPC;
		}
		textPHead = textPlayerHead;
		pConvTitle = pTitle;
		
		// Any other heading cancels the Back state, so typing resumes for later lines.
		if(textPHead != "AfterSG")
			backPressed = false;
		
		Debug.Log ("title is "+pConvTitle);
		Debug.Log ("heading is "+textPHead);
		//player text
		if(textPlayer1 != string.Empty)
		{
			textP1 = textPlayer1;
			responseP1 = responseBranch1;
			drawButton1 = true;
		}
		else
			drawButton1 = false;
		if(textPlayer2 != string.Empty)
		{
			textP2 = textPlayer2;
			responseP2 = responseBranch2;
			drawButton2 = true;
		}
		else
			drawButton2 = false;
		Debug.Log ("943 textP3: "+textPlayer3);
		if(textPlayer3 != string.Empty && responseBranch3 != 0)
		{
			textP3 = textPlayer3;
			responseP3 = responseBranch3;
			drawButton3 = true;
		}
		else
			drawButton3 = false;
		
		//character name
		nameChar = nameNPC;
		
		//turn player text bubbles on or off
		plTextBubble = pTextBubble;
		
		if(!plTextBubble)
		{
			Debug.Log ("text bubble false 1016");
		}
		// textP is cleared only for "Continue ..." or "OK.", so an echoed reply bubble survives
		// the end of the NPC's text.
		if(!textYes)	// if text no longer exists in NPC, reset all texts
		{
			textN = string.Empty;
			textN2 = string.Empty;
			
			Debug.Log ("textP: "+textP);
			//if text bubble's on and the button clicked was a text bubble dialogue, don't erase
			if(textP == "Continue ..." || textP == "OK.")
			{
				textP = string.Empty;
			}
			
			textP1 = string.Empty;
			plyrChoiceDisplayed = false;
			fadeAmount = 0f;
			whichEmoticonOn = false;
		}
	}
	public void WhichCharacter(string myTag)
	{
		// Finds an active object with this tag. It becomes the NPC for projection, the name label,
		// the emoticon and ContinueBaking, so this must run before dialogue shows.
		anyNPC = GameObject.FindWithTag(myTag);
	}
	public void ChangeRepeat(bool myRepeat)
	{
		// Stores the flag only; nothing in this class reads isRepeat.
		isRepeat = myRepeat;
	}
	public void ChangeEyelids(bool yesBlink)
	{
		// Starts or stops the eyelid animation; blinkCount and blinkPosition are not reset here.
		blinkEyes = yesBlink;
	}
	public void ChangeShowNPCText(bool toShow)
	{
		// Lets callers hide or reshow the NPC bubble directly.
		showNPCText = toShow;
	}
	
}
