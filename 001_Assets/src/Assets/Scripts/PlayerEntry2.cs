/*
 * Runs a character-selection questionnaire drawn with Unity's immediate-mode GUI. An instruction
 * page, five question pages, a result page and a final page are each drawn as a GUI group, and
 * coroutines slide them across the screen by moving their rectangles' x. The five answers are
 * scored into one of "fighter", "healer", "thief" or "bard"; the player can accept that, retake
 * the questions, or pick directly. Accepting writes the class to a Persistence component on
 * "VarHolder", shows the matching character model and starts PlayerWalking. After timed pauses the
 * screen fades to white and the "OpenEnvironment" scene loads.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// The four character objects, the GUI styles and the textures must be assigned in the Inspector,
/// because Start and OnGUI use them without null checks. The scene needs objects named
/// "GlobalAudio" (with GlobalSounds) and "VarHolder" (with Persistence), and this GameObject needs
/// a PlayerWalking component.
/// </summary>
public class PlayerEntry2 : MonoBehaviour {

	public GUISkin skinPlayerEntry;
	public GUIStyle textOPStyle;
	public GUIStyle buttonOPStyle;
	public GUIStyle buttonClickedStyle;
	/// <summary>
	/// Hover marker drawn at 55% of its size, 45 px left of and 8 px below the top of whichever
	/// answer button the mouse is over.
	/// </summary>
	public Texture2D qArrow;
	public Texture2D backArrow;

	
	/// <summary>
	/// Instruction and question pages share 800x600, so a centred page has the same x either way.
	/// That lets every slide use the instruction page's start x as the centre position for question
	/// pages too.
	/// </summary>
	private float qBoxWidth = 800;
	private float qBoxHeight = 600;
	private float iBoxWidth = 800;
	private float iBoxHeight = 600;

	/// <summary>
	/// Holds GUI.color while a fading overlay or label is drawn, so the colour can be put back
	/// afterwards.
	/// </summary>
	private Color tempTextColor = new Color ();
	private Color tempLeaveOnColor = new Color ();

	int questionNum = 1;
	/// <summary>
	/// Screen-space rectangles of the eight pages. After Start only their x changes, moved by the
	/// slide coroutines. OnGUI draws all eight on every pass at their current positions, so the
	/// visible page is whichever one sits centred.
	/// </summary>
	private Rect InstructionBox;
	private Rect QuestionBox1;
	private Rect QuestionBox2;
	private Rect QuestionBox3;
	private Rect QuestionBox4;
	private Rect QuestionBox5;
	private Rect QuestionBox6;
	private Rect QuestionBox7;
	/// <summary>
	/// Fixed origins for every slide: tempRectOut is the off-screen-right start x, tempRectIn the
	/// centred x, and tempRectBackIn the off-screen-left start x. The coroutines add or subtract a
	/// growing offset from these instead of from the boxes' current x.
	/// </summary>
	private Rect tempRectOut;
	private Rect tempRectIn;
	private Rect tempRectBackIn;
	private float fadeTimer = 0;
	bool playerQuestions = false;
	bool doneAnswering = false;
	/// <summary>
	/// Option index chosen on each question, counted from 1. Each stays 0 until its question is
	/// answered, and answering again overwrites it.
	/// </summary>
	int ans1, ans2, ans3, ans4, ans5;
	string gndr;
	/// <summary>
	/// 0 until the result page is answered. 1 means accept (also set by Continue on the
	/// direct-choice page), 2 means retry, and 3 means choose directly. Only 1 and 3 change what
	/// the final page shows.
	/// </summary>
	int agreeChoice;
	private System.Random random;
	private Color tempColor;
	public Texture2D opBGTexture;
	bool fadeElement;
	/// <summary>
	/// "none" marks that no result has been computed yet. The result page recomputes only while it
	/// holds that value.
	/// </summary>
	string whichChar = "none";

	/// <summary>
	/// micromanage1 becomes true once any class is picked on the direct-choice page, and Continue
	/// is ignored until then. toggle1–toggle4 work as a radio group: picking one clears the other
	/// three, and the picked one is drawn with buttonClickedStyle.
	/// </summary>
	bool micromanage1;
	bool micromanage2;
	bool toggle1;
	bool toggle2;
	bool toggle3;
	bool toggle4;
	bool toggleg1;
	bool toggleg2;

	/// <summary>
	/// Once true, the full-screen background texture is no longer drawn, so the scene behind the
	/// GUI (the walking character) becomes visible.
	/// </summary>
	bool showWalking = false;

	public GameObject Fighter;
	public GameObject Healer;
	public GameObject Thief;
	public GameObject Bard;

	/// <summary>
	/// fadeToLoadScreen is raised by PauseBeforeLoading and starts the white fade. doneSliding is
	/// raised when the final page finishes sliding in, and gates the character quote fading in at
	/// the bottom of OnGUI.
	/// </summary>
	bool fadeToLoadScreen = false;
	bool startNextLevel;
	float fadeTimer2;
	bool doneSliding = false;
	string charOpenText=string.Empty;

	GameObject GlobalAudio;
	bool musicOn;
	bool musicOff;
	/// <summary>
	/// Hover areas for answer rows, in group-local coordinates to match Event.current.mousePosition
	/// inside a GUI group. Rows start at y 180 and sit 70 px apart. Pages with wider buttons swap
	/// in a wider rectangle temporarily and restore it, so these defaults stay valid for the next
	/// page.
	/// </summary>
	Rect rectButton1 = new Rect(80,180+0,400,50);
	Rect rectButton2 = new Rect(80,180+70,400,50);
	Rect rectButton3 = new Rect(80,180+140,400,50);
	Rect rectButton4 = new Rect(80,180+210,400,50);
	Rect rectButton5 = new Rect(80,180+280,400,50);
	Rect rectButton6 = new Rect(80,180+350,400,50);
	/// <summary>
	/// Hides all four character models so only the chosen one is activated later. It then lays out
	/// the pages: instruction centred, question pages parked just past the right screen edge.
	/// </summary>
	void Start() {
		Fighter.SetActive (false);
		Healer.SetActive (false);
		Thief.SetActive (false);
		Bard.SetActive (false);
		InstructionBox = new Rect(Screen.width/2 - iBoxWidth/2,Screen.height/2 - iBoxHeight/2,iBoxWidth,iBoxHeight);
		tempRectIn = InstructionBox;
		// x = Screen.width places each question page fully off-screen to the right, ready to slide
		// left into the centre.
		QuestionBox1 = new Rect(Screen.width,Screen.height/2 - qBoxHeight/2,qBoxWidth,qBoxHeight);
		tempRectOut = QuestionBox1;
		QuestionBox2 = new Rect(Screen.width,Screen.height/2 - qBoxHeight/2,qBoxWidth,qBoxHeight);
		QuestionBox3 = new Rect(Screen.width,Screen.height/2 - qBoxHeight/2,qBoxWidth,qBoxHeight);
		QuestionBox4 = new Rect(Screen.width,Screen.height/2 - qBoxHeight/2,qBoxWidth,qBoxHeight);
		QuestionBox5 = new Rect(Screen.width,Screen.height/2 - qBoxHeight/2,qBoxWidth,qBoxHeight);
		QuestionBox6 = new Rect(Screen.width,Screen.height/2 - qBoxHeight/2,qBoxWidth,qBoxHeight);
		QuestionBox7 = new Rect(Screen.width,Screen.height/2 - qBoxHeight/2,qBoxWidth,qBoxHeight);
		// One page width left of zero, just off the left edge. Backward slides start the earlier
		// page from here.
		tempRectBackIn = new Rect(0-qBoxWidth,Screen.height/2 - qBoxHeight/2,qBoxWidth,qBoxHeight);
		random = new System.Random ();
		// Looked up by name once here and used when the final fade starts music.
		GlobalAudio = GameObject.Find ("GlobalAudio");
	
	}

	/// <summary>
	/// Each Enter press starts a slide from the instruction page to the first question, moving from
	/// the fixed origins regardless of where the boxes currently are.
	/// </summary>
	void Update() {
		if (Input.GetKeyDown (KeyCode.Return)) {
			StartCoroutine (SlideBox (1));
			Debug.Log("enter pressed!");
				}
		if (!musicOn) {
			musicOn = true;
						}
	}
	/// <summary>
	/// OnGUI can run several times per frame (layout, repaint, input), so everything here is
	/// redrawn every call. Timers that must advance once per frame only count during Repaint
	/// events. The pages are drawn in order, and the fade overlay last so it covers them.
	/// </summary>
	void OnGUI() {
		GUI.skin = skinPlayerEntry;
		if (!showWalking) {
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), opBGTexture);
				}
		// Drawing inside a group makes the coordinates below relative to InstructionBox, so
		// sliding the group moves all its contents together.
		GUI.BeginGroup(InstructionBox);

		// The panel is drawn at half alpha, then alpha goes back to 1 because GUI.color is global
		// and would otherwise make all later text and buttons translucent. Every page repeats this
		// pattern.
		tempColor = GUI.color;
		tempColor.a = .5f;
		GUI.color = tempColor;
		GUI.Box(new Rect(0,0,iBoxWidth,iBoxHeight),"Who Will You Be?");
		tempColor.a = 1f;
		GUI.color = tempColor;
		// textOPStyle is shared by every label, so the smaller size for this long paragraph is set
		// back to 45 straight after.
		textOPStyle.fontSize = 28;
		GUI.Label(new Rect(30,65,iBoxWidth - 60,iBoxHeight-65), "In SteamSaga, you can be any of the four main characters: Fighter, Healer, Thief, Bard. To best match you to your character, please answer the questions on the following pages.\n\nYou can always change your answers if you feel you've made a mistake, or if you disagree with the results.\n\nYou can also override the matching algorithm and choose directly. At the end of the questions, when it asks if you agree with your match, choose 'This is rubbish.'\n\nHowever you choose, you'll be one step closer to knowing who you are. And what your story will be.\n\nPlease press 'Enter' to continue.",textOPStyle);
		textOPStyle.fontSize = 45;
		GUI.EndGroup();
		
		GUI.BeginGroup(QuestionBox1);
		tempColor = GUI.color;
		tempColor.a = .5f;
		GUI.color = tempColor;
		GUI.Box(new Rect(0,0,qBoxWidth,qBoxHeight),string.Empty);
		tempColor.a = 1f;
		GUI.color = tempColor;

		GUI.Label(new Rect(40,30,qBoxWidth-100,50), "If given a choice, in your free time",textOPStyle);
		GUI.Label(new Rect(40,90,qBoxWidth-100,50), "you like to",textOPStyle);
		// Each answer stores its option number and slides to the next page. SlideBox(2) moves
		// QuestionBox1 out to the left and QuestionBox2 in from the right.
		if (GUI.Button(new Rect(80,180+0,400,50)," a) do yoga",buttonOPStyle)) {
			ans1 = 1;
			Debug.Log(ans1);
			questionNum++;
			StartCoroutine(SlideBox(2));
		}
		// The hover test uses the shared default rectangle, which matches this button's 400x50
		// rectangle exactly.
		if (rectButton1.Contains(Event.current.mousePosition)) {
			GUI.DrawTexture(new Rect(rectButton1.x-45,rectButton1.y+8,qArrow.width*.55f,qArrow.height*.55f), qArrow);
		}
		if (GUI.Button(new Rect(80,180+70,400,50)," b) practice martial arts",buttonOPStyle)) {
			ans1 = 2;
			questionNum++;
			StartCoroutine(SlideBox(2));
		}
		if (rectButton2.Contains(Event.current.mousePosition)) {
			GUI.DrawTexture(new Rect(rectButton2.x-45,rectButton2.y+8,qArrow.width*.55f,qArrow.height*.55f), qArrow);
		}
		if (GUI.Button(new Rect(80,180+140,400,50)," c) play guitar",buttonOPStyle)) {
			ans1 = 3;
			questionNum++;
			StartCoroutine(SlideBox(2));
		}
		if (rectButton3.Contains(Event.current.mousePosition)) {
			GUI.DrawTexture(new Rect(rectButton3.x-45,rectButton3.y+8,qArrow.width*.55f,qArrow.height*.55f), qArrow);
		}
		if (GUI.Button(new Rect(80,180+210,400,50)," d) study",buttonOPStyle)) {
			ans1 = 4;
			questionNum++;
			StartCoroutine(SlideBox(2));
		}
		if (rectButton4.Contains(Event.current.mousePosition)) {
			GUI.DrawTexture(new Rect(rectButton4.x-45,rectButton4.y+8,qArrow.width*.55f,qArrow.height*.55f), qArrow);
		}
		// The back arrow slides this page out to the right and returns the instruction page from
		// the left.
		if (GUI.Button(new Rect(30,180+345,50,50),backArrow,buttonOPStyle)) {
			StartCoroutine(ReverseSlideBox(0));
		}
		GUI.EndGroup();
		
		GUI.BeginGroup(QuestionBox2);
		tempColor = GUI.color;
		tempColor.a = .5f;
		GUI.color = tempColor;
		GUI.Box(new Rect(0,0,qBoxWidth,qBoxHeight),string.Empty);
		tempColor.a = 1f;
		GUI.color = tempColor;
		GUI.Label(new Rect(40,30,qBoxWidth-100,50), "When I go to see an ice hockey game",textOPStyle);
		GUI.Label(new Rect(40,90,qBoxWidth-100,50), "my favourite part is",textOPStyle);
		if (GUI.Button(new Rect(80,180+0,400,50)," a) the fights",buttonOPStyle)) {
			ans2 = 1;
			questionNum++;
			StartCoroutine(SlideBox(3));
		}
		if (rectButton1.Contains(Event.current.mousePosition)) {
			GUI.DrawTexture(new Rect(rectButton1.x-45,rectButton1.y+8,qArrow.width*.55f,qArrow.height*.55f), qArrow);
		}
		if (GUI.Button(new Rect(80,180+70,400,50)," b) the sportsmanship",buttonOPStyle)) {
			ans2 = 2;
			questionNum++;
			StartCoroutine(SlideBox(3));
		}
		if (rectButton2.Contains(Event.current.mousePosition)) {
			GUI.DrawTexture(new Rect(rectButton2.x-45,rectButton2.y+8,qArrow.width*.55f,qArrow.height*.55f), qArrow);
		}
		if (GUI.Button(new Rect(80,180+140,400,50)," c) the music over the PA",buttonOPStyle)) {
			ans2 = 3;
			questionNum++;
			StartCoroutine(SlideBox(3));
		}
		if (rectButton3.Contains(Event.current.mousePosition)) {
			GUI.DrawTexture(new Rect(rectButton3.x-45,rectButton3.y+8,qArrow.width*.55f,qArrow.height*.55f), qArrow);
		}
		if (GUI.Button(new Rect(80,180+210,400,50)," d) What's ice hockey?",buttonOPStyle)) {
			ans2 = 4;
			questionNum++;
			StartCoroutine(SlideBox(3));
		}
		if (rectButton4.Contains(Event.current.mousePosition)) {
			GUI.DrawTexture(new Rect(rectButton4.x-45,rectButton4.y+8,qArrow.width*.55f,qArrow.height*.55f), qArrow);
		}
		// Option e stores 5, but FigureWhichCharacter has no case for it, so this answer adds no
		// points to any class.
		if (GUI.Button(new Rect(80,180+280,400,50)," e) I *hate* ice hockey",buttonOPStyle)) {
			ans2 = 5;
			questionNum++;
			StartCoroutine(SlideBox(3));
		}
		if (rectButton5.Contains(Event.current.mousePosition)) {
			GUI.DrawTexture(new Rect(rectButton5.x-45,rectButton5.y+8,qArrow.width*.55f,qArrow.height*.55f), qArrow);
		}
		if (GUI.Button(new Rect(30,180+345,50,50),backArrow,buttonOPStyle)) {
			StartCoroutine(ReverseSlideBox(1));
		}
		GUI.EndGroup();

		GUI.BeginGroup(QuestionBox3);
		tempColor = GUI.color;
		tempColor.a = .5f;
		GUI.color = tempColor;
		GUI.Box(new Rect(0,0,qBoxWidth,qBoxHeight),string.Empty);
		tempColor.a = 1f;
		GUI.color = tempColor;
		GUI.Label(new Rect(40,30,qBoxWidth-100,50), "When I help people, I prefer to",textOPStyle);
		GUI.Label(new Rect(40,90,qBoxWidth-100,50), "",textOPStyle);
		if (GUI.Button(new Rect(80,180+0,400,50)," a) donate to charity",buttonOPStyle)) {
			ans3 = 1;
			questionNum++;
			StartCoroutine(SlideBox(4));
		}
		if (rectButton1.Contains(Event.current.mousePosition)) {
			GUI.DrawTexture(new Rect(rectButton1.x-45,rectButton1.y+8,qArrow.width*.55f,qArrow.height*.55f), qArrow);
		}
		// The next three buttons are wider than 400 px. Each swaps a matching wider hover
		// rectangle into the shared field and restores it afterwards, so the arrow appears across
		// the whole button while later pages still get the defaults.
		Rect tempRect = rectButton2;
		rectButton2 = new Rect(80,180+70,500,50);
		if (GUI.Button(new Rect(80,180+70,500,50)," b) volunteer at the hospital",buttonOPStyle)) {
			ans3 = 2;
			questionNum++;
			StartCoroutine(SlideBox(4));
		}
		if (rectButton2.Contains(Event.current.mousePosition)) {
			GUI.DrawTexture(new Rect(rectButton2.x-45,rectButton2.y+8,qArrow.width*.55f,qArrow.height*.55f), qArrow);
		}
		rectButton2 = tempRect;
		tempRect = rectButton3;
		rectButton3 = new Rect(80,180+140,550,50);
		if (GUI.Button(new Rect(80,180+140,550,50)," c) be part of the National Guard",buttonOPStyle)) {
			ans3 = 3;
			questionNum++;
			StartCoroutine(SlideBox(4));
		}
		if (rectButton3.Contains(Event.current.mousePosition)) {
			GUI.DrawTexture(new Rect(rectButton3.x-45,rectButton3.y+8,qArrow.width*.55f,qArrow.height*.55f), qArrow);
		}
		rectButton3 = tempRect;
		tempRect = rectButton4;
		rectButton4 = new Rect(80,180+210,650,50);
		if (GUI.Button(new Rect(80,180+210,650,50)," d) fight evildoers directly, mano a mano",buttonOPStyle)) {
			ans3 = 4;
			questionNum++;
			StartCoroutine(SlideBox(4));
		}
		if (rectButton4.Contains(Event.current.mousePosition)) {
			GUI.DrawTexture(new Rect(rectButton4.x-45,rectButton4.y+8,qArrow.width*.55f,qArrow.height*.55f), qArrow);
		}
		rectButton4 = tempRect;
		if (GUI.Button(new Rect(30,180+345,50,50),backArrow,buttonOPStyle)) {
			StartCoroutine(ReverseSlideBox(2));
		}
		GUI.EndGroup();
		
		GUI.BeginGroup(QuestionBox4);
		tempColor = GUI.color;
		tempColor.a = .5f;
		GUI.color = tempColor;
		GUI.Box(new Rect(0,0,qBoxWidth,qBoxHeight),string.Empty);
		tempColor.a = 1f;
		GUI.color = tempColor;
		GUI.Label(new Rect(40,30,qBoxWidth-100,50), "The pen is mightier than the sword, and",textOPStyle);

		GUI.Label(new Rect(40,90,qBoxWidth-100,50), "meditation the better part of valor. Yes?",textOPStyle);
		tempRect=rectButton1;
		rectButton1 = new Rect(80,180+0,550,50);
		if (GUI.Button(new Rect(80,180+0,550,50)," a) the first is true, the second false",buttonOPStyle)) {
			ans4 = 1;
			questionNum++;
			StartCoroutine(SlideBox(5));
		}
		if (rectButton1.Contains(Event.current.mousePosition)) {
			GUI.DrawTexture(new Rect(rectButton1.x-45,rectButton1.y+8,qArrow.width*.55f,qArrow.height*.55f), qArrow);
		}
		rectButton1 = tempRect;
		if (GUI.Button(new Rect(80,180+70,400,50)," b) both are true",buttonOPStyle)) {
			ans4 = 2;
			questionNum++;
			StartCoroutine(SlideBox(5));
		}
		if (rectButton2.Contains(Event.current.mousePosition)) {
			GUI.DrawTexture(new Rect(rectButton2.x-45,rectButton2.y+8,qArrow.width*.55f,qArrow.height*.55f), qArrow);
		}
		if (GUI.Button(new Rect(80,180+140,400,50)," c) first false, second true",buttonOPStyle)) {
			ans4 = 3;
			questionNum++;
			StartCoroutine(SlideBox(5));
		}
		if (rectButton3.Contains(Event.current.mousePosition)) {
			GUI.DrawTexture(new Rect(rectButton3.x-45,rectButton3.y+8,qArrow.width*.55f,qArrow.height*.55f), qArrow);
		}
		if (GUI.Button(new Rect(80,180+210,400,50)," d) both false",buttonOPStyle)) {
			ans4 = 4;
			questionNum++;
			StartCoroutine(SlideBox(5));
		}
		if (rectButton4.Contains(Event.current.mousePosition)) {
			GUI.DrawTexture(new Rect(rectButton4.x-45,rectButton4.y+8,qArrow.width*.55f,qArrow.height*.55f), qArrow);
		}
		if (GUI.Button(new Rect(30,180+345,50,50),backArrow,buttonOPStyle)) {
			StartCoroutine(ReverseSlideBox(3));
		}
		GUI.EndGroup();
		
		GUI.BeginGroup(QuestionBox5);
		tempColor = GUI.color;
		tempColor.a = .5f;
		GUI.color = tempColor;
		GUI.Box(new Rect(0,0,qBoxWidth,qBoxHeight),string.Empty);
		tempColor.a = 1f;
		GUI.color = tempColor;
		// On this last question every option also sets doneAnswering, which allows the result page
		// to compute a match.
		GUI.Label(new Rect(40,30,qBoxWidth-100,50), "If you were an animal, which",textOPStyle);
		GUI.Label(new Rect(40,90,qBoxWidth-100,50), "would you be?",textOPStyle);
		tempRect=rectButton1;
		rectButton1 = new Rect(80,180+0,250,50);
		if (GUI.Button(new Rect(80,180+0,250,50)," a) buffalo",buttonOPStyle)) {
			ans5 = 1;
			questionNum++;
			doneAnswering = true;
			StartCoroutine(SlideBox(6));
		}
		if (rectButton1.Contains(Event.current.mousePosition)) {
			GUI.DrawTexture(new Rect(rectButton1.x-45,rectButton1.y+8,qArrow.width*.55f,qArrow.height*.55f), qArrow);
		}
		rectButton1 = tempRect;
		tempRect=rectButton2;
		rectButton2 = new Rect(80,180+70,250,50);
		if (GUI.Button(new Rect(80,180+70,250,50)," b) gazelle",buttonOPStyle)) {
			ans5 = 2;
			questionNum++;
			doneAnswering = true;
			StartCoroutine(SlideBox(6));
		}
		if (rectButton2.Contains(Event.current.mousePosition)) {
			GUI.DrawTexture(new Rect(rectButton2.x-45,rectButton2.y+8,qArrow.width*.55f,qArrow.height*.55f), qArrow);
		}
		rectButton2 = tempRect;
		tempRect=rectButton3;
		rectButton3 = new Rect(80,180+140,250,50);
		if (GUI.Button(new Rect(80,180+140,250,50)," c) bluebird",buttonOPStyle)) {
			ans5 = 3;
			questionNum++;
			doneAnswering = true;
			StartCoroutine(SlideBox(6));
		}
		if (rectButton3.Contains(Event.current.mousePosition)) {
			GUI.DrawTexture(new Rect(rectButton3.x-45,rectButton3.y+8,qArrow.width*.55f,qArrow.height*.55f), qArrow);
		}
		rectButton3 = tempRect;
		tempRect=rectButton4;
		rectButton4 = new Rect(80,180+210,250,50);
		if (GUI.Button(new Rect(80,180+210,250,50)," d) rhinocerous",buttonOPStyle)) {
			ans5 = 4;
			questionNum++;
			doneAnswering = true;
			StartCoroutine(SlideBox(6));
		}
		if (rectButton4.Contains(Event.current.mousePosition)) {
			GUI.DrawTexture(new Rect(rectButton4.x-45,rectButton4.y+8,qArrow.width*.55f,qArrow.height*.55f), qArrow);
		}
		rectButton4 = tempRect;
		tempRect=rectButton5;
		// Options e and f sit in a second column at x 400, level with rows a and b.
		rectButton5 = new Rect(400,180+0,250,50);
		if (GUI.Button(new Rect(400,180+0,250,50)," e) snake",buttonOPStyle)) {
			ans5 = 5;
			questionNum++;
			doneAnswering = true;
			StartCoroutine(SlideBox(6));
		}
		if (rectButton5.Contains(Event.current.mousePosition)) {
			GUI.DrawTexture(new Rect(rectButton5.x-45,rectButton5.y+8,qArrow.width*.55f,qArrow.height*.55f), qArrow);
		}
		rectButton5 = tempRect;
		tempRect=rectButton6;
		rectButton6 = new Rect(400,180+70,250,50);
		if (GUI.Button(new Rect(400,180+70,250,50)," f) dolphin",buttonOPStyle)) {
			ans5 = 6;
			questionNum++;
			doneAnswering = true;
			StartCoroutine(SlideBox(6));
		}
		if (rectButton6.Contains(Event.current.mousePosition)) {
			GUI.DrawTexture(new Rect(rectButton6.x-45,rectButton6.y+8,qArrow.width*.55f,qArrow.height*.55f), qArrow);
		}
		rectButton6 = tempRect;
		if (GUI.Button(new Rect(30,180+345,50,50),backArrow,buttonOPStyle)) {
			StartCoroutine(ReverseSlideBox(4));
		}
		GUI.EndGroup();
		
		GUI.BeginGroup(QuestionBox6);
		tempColor = GUI.color;
		tempColor.a = .5f;
		GUI.color = tempColor;
		GUI.Box(new Rect(0,0,qBoxWidth,qBoxHeight),string.Empty);
		tempColor.a = 1f;
		GUI.color = tempColor;
		// The guard runs the scoring once per pass through the questions. Without it, the random
		// tie-breaks would rerun on every OnGUI call and the shown class could flicker between
		// candidates.
		if ((whichChar == "none") && doneAnswering) {	
			whichChar = FigureWhichCharacter (ans1,ans2,ans3,ans4,ans5);
				}
		GUI.Label(new Rect(40,30,qBoxWidth-100,50), "You match best the powers of a " + whichChar + ".",textOPStyle);
		GUI.Label(new Rect(40,90,qBoxWidth-100,50), "Does this work for you?",textOPStyle);
		tempRect=rectButton1;
		rectButton1 = new Rect(80,180+0,250,50);
		if (GUI.Button(new Rect(80,180+0,250,50)," Yes!",buttonOPStyle)) {
			agreeChoice = 1;
			questionNum++;
			StartCoroutine(SlideBox(7));
		}
		if (rectButton1.Contains(Event.current.mousePosition)) {
			GUI.DrawTexture(new Rect(rectButton1.x-45,rectButton1.y+8,qArrow.width*.55f,qArrow.height*.55f), qArrow);
		}
		rectButton1 = tempRect;
		tempRect=rectButton2;
		rectButton2 = new Rect(80,180+70,400,50);
		// Retrying clears doneAnswering and whichChar so the match is recomputed after the
		// questions are answered again. ReverseSlideBox(5) rewinds all the way to the first
		// question. The old answers stay until overwritten.
		if (GUI.Button(new Rect(80,180+70,400,50)," No, I want to try again.",buttonOPStyle)) {
			agreeChoice = 2;
			questionNum++;
			doneAnswering = false;
			whichChar = "none";
			StartCoroutine(ReverseSlideBox(5));
		}
		if (rectButton2.Contains(Event.current.mousePosition)) {
			GUI.DrawTexture(new Rect(rectButton2.x-45,rectButton2.y+8,qArrow.width*.55f,qArrow.height*.55f), qArrow);
		}
		rectButton2 = tempRect;
		tempRect=rectButton3;
		rectButton3 = new Rect(80,180+140,650,50);
		// Choosing directly slides in the same final page as "Yes!", but with agreeChoice 3 it
		// shows the class buttons instead of the walking text.
		if (GUI.Button(new Rect(80,180+140,650,50)," This is rubbish. I want to choose directly.",buttonOPStyle)) {
			agreeChoice = 3;
			questionNum++;
			StartCoroutine(SlideBox(7));
		}
		if (rectButton3.Contains(Event.current.mousePosition)) {
			GUI.DrawTexture(new Rect(rectButton3.x-45,rectButton3.y+8,qArrow.width*.55f,qArrow.height*.55f), qArrow);
		}
		rectButton3 = tempRect;
		GUI.EndGroup();
		
		GUI.BeginGroup(QuestionBox7);
		
		// Branches on agreeChoice every OnGUI pass. Setting it to 1 from either the result page or
		// the Continue button leads here, and whichChar then holds either the computed or the
		// directly picked class.
		if (agreeChoice == 1) {
			GameObject varHolder = GameObject.Find("VarHolder");
			// The chosen class is stored on the VarHolder object through its Persistence
			// component.
			varHolder.GetComponent<Persistence>().myGender = gndr;
			varHolder.GetComponent<Persistence>().myClass = whichChar;
			showWalking = true;
			
			GUI.Label(new Rect(40,30,qBoxWidth-100,50), "You have been walking",textOPStyle);
			GUI.Label(new Rect(40,90,qBoxWidth-100,50), "for a very long time ...",textOPStyle);

			// Fighter is placed in the scene. The other three are moved onto Fighter's position
			// and rotation before being shown, so every class starts from the same spot. Fighter's
			// transform is read even while Fighter stays hidden.
			if (whichChar == "fighter") {
				Fighter.SetActive(true);
				charOpenText = "[All I have is this. Another chain. … But everyone drags their past around behind them]";
						}
			else if (whichChar == "healer") {
				Healer.transform.position = Fighter.transform.position;
				Healer.transform.rotation = Fighter.transform.rotation;
				Healer.SetActive(true);
				charOpenText = "[I'll always take certainty over uncertainty]";
						}
			else if (whichChar == "thief") {
				Thief.transform.position = Fighter.transform.position;
				Thief.transform.rotation = Fighter.transform.rotation;
				Thief.SetActive(true);
				charOpenText = "[I know I'm on the right side of the law, even if no-one else does...]";
						}
			else if (whichChar == "bard") {
				Bard.transform.position = Fighter.transform.position;
				Bard.transform.rotation = Fighter.transform.rotation;
				Bard.SetActive(true);
				charOpenText = "[I need to hear the song. One low note offers a moment of peace to me.]";
						}
			// PlayerWalking receives the class string. PauseBeforeLoading then raises
			// fadeToLoadScreen after five seconds.
			gameObject.GetComponent<PlayerWalking>().BeginWalking (true,whichChar);
			StartCoroutine (PauseBeforeLoading ());
						}
		else if (agreeChoice == 3) {
			
			tempColor = GUI.color;
			tempColor.a = .5f;
			GUI.color = tempColor;
			GUI.Box(new Rect(0,0,qBoxWidth,qBoxHeight),string.Empty);
			tempColor.a = 1f;
			GUI.color = tempColor;
			GUI.Label(new Rect(40,30,600,80), "Fine, fine ...",textOPStyle);
			GUI.Label(new Rect(40,90,600,80), "What would you like to be?",textOPStyle);
			
			tempRect=rectButton1;
			rectButton1 = new Rect(80,180+0,250,50);
			// Unselected classes use the normal style and take a click. The selected one is
			// redrawn with buttonClickedStyle and its click does nothing. A pick records whichChar
			// and clears the other toggles.
			if (!toggle1) {
				if (GUI.Button(new Rect(80,180+0,250,50),"a) Fighter",buttonOPStyle)) {
					toggle1 = true;
					whichChar = "fighter";
					micromanage1 = true;
					toggle2 = false;
					toggle3 = false;
					toggle4 = false;
				}		}
			else {
				if (GUI.Button(new Rect(80,180+0,250,50),"a) Fighter",buttonClickedStyle)) {}
			}
			
			if (rectButton1.Contains(Event.current.mousePosition)) {
				GUI.DrawTexture(new Rect(rectButton1.x-45,rectButton1.y+8,qArrow.width*.55f,qArrow.height*.55f), qArrow);
			}
			rectButton1 = tempRect;
			tempRect=rectButton2;
			rectButton2 = new Rect(80,180+70,250,50);
			if (!toggle2) {
				if (GUI.Button(new Rect(80,180+70,250,50),"b) Healer",buttonOPStyle)) {
					toggle2 = true;
					whichChar = "healer";
					micromanage1 = true;
					toggle1 = false;
					toggle3 = false;
					toggle4 = false;
				}		}
			else {
				if (GUI.Button(new Rect(80,180+70,250,50),"b) Healer",buttonClickedStyle)) {}
			}
			if (rectButton2.Contains(Event.current.mousePosition)) {
				GUI.DrawTexture(new Rect(rectButton2.x-45,rectButton2.y+8,qArrow.width*.55f,qArrow.height*.55f), qArrow);
			}
			rectButton2 = tempRect;
			tempRect=rectButton3;
			rectButton3 = new Rect(80,180+140,250,50);
			if (!toggle3) {
				if (GUI.Button(new Rect(80,180+140,250,50),"c) Bard",buttonOPStyle)) {
					toggle3 = true;
					whichChar = "bard";
					micromanage1 = true;
					toggle1 = false;
					toggle2 = false;
					toggle4 = false;
				}		}
			else {
				if (GUI.Button(new Rect(80,180+140,250,50),"c) Bard",buttonClickedStyle)) {}
			}
			if (rectButton3.Contains(Event.current.mousePosition)) {
				GUI.DrawTexture(new Rect(rectButton3.x-45,rectButton3.y+8,qArrow.width*.55f,qArrow.height*.55f), qArrow);
			}
			rectButton3 = tempRect;
			tempRect=rectButton4;
			rectButton4 = new Rect(80,180+210,250,50);
			if (!toggle4) {
				if (GUI.Button(new Rect(80,180+210,250,50),"d) Thief",buttonOPStyle)) {
					toggle4 = true;
					whichChar = "thief";
					micromanage1 = true;
					toggle1 = false;
					toggle2 = false;
					toggle3 = false;
				}		}
			else {
				if (GUI.Button(new Rect(80,180+210,250,50),"d) Thief",buttonClickedStyle)) {}
			}
			if (rectButton4.Contains(Event.current.mousePosition)) {
				GUI.DrawTexture(new Rect(rectButton4.x-45,rectButton4.y+8,qArrow.width*.55f,qArrow.height*.55f), qArrow);
			}
			rectButton4 = tempRect;

			// Continue switches to agreeChoice 1 only after a pick. On the next OnGUI pass the
			// walking branch above then runs with the picked class.
			if (GUI.Button(new Rect(500,180+280,250,50),"Continue",buttonOPStyle)) {
				if (micromanage1)
					agreeChoice = 1;
			}
		}
		GUI.EndGroup();
		if (fadeToLoadScreen) {
			// At deltaTime/7 per frame, fadeTimer reaches 1 after about seven seconds.
			if (Event.current.type == EventType.Repaint) fadeTimer+= Time.deltaTime/7;	// once a frame: OnGUI runs for each GUI event
			if (fadeTimer <= 1) {
				tempLeaveOnColor = GUI.color;
				tempColor = GUI.color;
				// A light grey-white overlay whose alpha follows fadeTimer from 0 to 1. Past 1 it
				// stays fully opaque.
				tempColor = new Color(.9f,.9f,.9f,1f);
				tempColor.a = 0 + fadeTimer;
				GUI.color = tempColor;
			} else {
				tempLeaveOnColor = GUI.color;
				tempColor = GUI.color;
				tempColor = new Color(.9f,.9f,.9f,1f);
				GUI.color = tempColor;
			}
			// A full-screen box drawn after everything else, so it covers every page. GUI.color is
			// then restored for anything drawn later.
			GUI.Box(new Rect(0,0,Screen.width,Screen.height),string.Empty);
			GUI.color = tempLeaveOnColor;
			// The scene load is requested only after the fade has fully covered the screen.
			if (fadeTimer > 1f) {
				startNextLevel = true;
			}
			// musicOff makes this a one-shot call, even though this block runs on every OnGUI pass
			// during the fade.
			if (!musicOff) {
				GlobalAudio.GetComponent<GlobalSounds>().PlaySounds("sndOpening",false);
				musicOff = true;
			}
			// startNextLevel is cleared right after starting the load coroutine. Since fadeTimer
			// stays above 1, it is set again on the next pass.
			if (startNextLevel) {
				StartCoroutine(PauseBeforeLoading2());
				startNextLevel = false;
			}
		}
		// The character quote appears only after the walking branch has run and the final page has
		// finished sliding in. At deltaTime/2 per repaint it reaches full opacity in about two
		// seconds.
		if (showWalking && doneSliding) {
			if (Event.current.type == EventType.Repaint) fadeTimer2 += Time.deltaTime/2;
			if (fadeTimer2 <= 1) {
				tempLeaveOnColor = GUI.color;
				tempColor = GUI.color;
				tempColor.a = 0 + fadeTimer2;
				GUI.color = tempColor;
			} else {
				tempLeaveOnColor = GUI.color;
				tempColor = GUI.color;
				tempColor.a = 1;
				GUI.color = tempColor;
			}
			textOPStyle.fontSize = 35;
			// The quote uses a smaller font and is placed below screen centre, then the shared
			// style is reset to 45.
			GUI.Label(new Rect(Screen.width/2 - qBoxWidth/2,Screen.height/2,350,300),charOpenText,textOPStyle);
			textOPStyle.fontSize = 45;

		}


	} //end OnGUI

	/// <summary>
	/// Slides forward from page whichBoxIn-1 to page whichBoxIn at 1500 px per second. Both boxes
	/// are offset from the fixed origins by the same growing i. Example: with Screen.width 1920,
	/// the centre x is 560, so the incoming page travels 1360 px in about 0.9 s and the outgoing
	/// page ends near -800, off the left edge.
	/// </summary>
	IEnumerator SlideBox(int whichBoxIn) {
		float i = 0;
		switch (whichBoxIn) {
		case 1:
			// The loop stops once the incoming x is at or left of centre. Nothing snaps it back,
			// so it can finish up to one frame's step past centre.
			while (QuestionBox1.x > Screen.width/2 - qBoxWidth/2) {
				i = i + (Time.deltaTime*1500);
				QuestionBox1.x = tempRectOut.x - i;
				InstructionBox.x = tempRectIn.x - i;
				// Yielding 0 resumes the coroutine on the next frame, so the slide advances once
				// per frame by that frame's deltaTime.
				yield return 0;
			}
			break;
		case 2: // the first question box
			while (QuestionBox2.x > Screen.width/2 - qBoxWidth/2) {
				i = i + (Time.deltaTime*1500);
				QuestionBox2.x = tempRectOut.x - i;
				QuestionBox1.x = tempRectIn.x - i;
				yield return 0;
			}
			break;
		case 3: // the second question box
			while (QuestionBox3.x > Screen.width/2 - qBoxWidth/2) {
				i = i + (Time.deltaTime*1500);
				QuestionBox3.x = tempRectOut.x - i;
				QuestionBox2.x = tempRectIn.x - i;
				yield return 0;
			}
			break;
		case 4: // the third question box
			while (QuestionBox4.x > Screen.width/2 - qBoxWidth/2) {
				i = i + (Time.deltaTime*1500);
				QuestionBox4.x = tempRectOut.x - i;
				QuestionBox3.x = tempRectIn.x - i;
				yield return 0;
			}
			break;
		case 5: // the fourth question box
			while (QuestionBox5.x > Screen.width/2 - qBoxWidth/2) {
				i = i + (Time.deltaTime*1500);
				QuestionBox5.x = tempRectOut.x - i;
				QuestionBox4.x = tempRectIn.x - i;
				yield return 0;
			}
			break;
		case 6: // the result question box
			while (QuestionBox6.x > Screen.width/2 - qBoxWidth/2) {
				i = i + (Time.deltaTime*1500);
				QuestionBox6.x = tempRectOut.x - i;
				QuestionBox5.x = tempRectIn.x - i;
				yield return 0;
			}
			break;
		case 7: // the agree page
			while (QuestionBox7.x > Screen.width/2 - qBoxWidth/2) {
				i = i + (Time.deltaTime*1500);
				QuestionBox7.x = tempRectOut.x - i;
				QuestionBox6.x = tempRectIn.x - i;
				yield return 0;
			}
			// Only the final page's arrival sets doneSliding, which lets the character quote start
			// fading in.
			doneSliding = true;
			break;
		}
	} // end CO

	/// <summary>
	/// Mirror of SlideBox. The current page moves right from centre while page whichBoxIn comes in
	/// from off-screen left, until the current page's x passes Screen.width.
	/// </summary>
	IEnumerator ReverseSlideBox(int whichBoxIn) {
		float i = 0;
		switch (whichBoxIn) {
		case 0:
			while (QuestionBox1.x <= Screen.width) {
				i = i + (Time.deltaTime*1500);
				InstructionBox.x = tempRectBackIn.x + i;
				QuestionBox1.x = tempRectIn.x + i;
				yield return 0;
			}
			break;
		case 1: // the first question box
			while (QuestionBox2.x <= Screen.width) {
				i = i + (Time.deltaTime*1500);
				QuestionBox1.x = tempRectBackIn.x + i;
				QuestionBox2.x = tempRectIn.x + i;
				yield return 0;
			}
			break;
		case 2: // the second question box
			while (QuestionBox3.x <= Screen.width) {
				i = i + (Time.deltaTime*1500);
				QuestionBox2.x = tempRectBackIn.x + i;
				QuestionBox3.x = tempRectIn.x + i;
				yield return 0;
			}
			break;
		case 3: // the third question box
			while (QuestionBox4.x <= Screen.width) {
				i = i + (Time.deltaTime*1500);
				QuestionBox3.x = tempRectBackIn.x + i;
				QuestionBox4.x = tempRectIn.x + i;
				yield return 0;
			}
			break;
		case 4: // the fourth question box
			while (QuestionBox5.x <= Screen.width) {
				i = i + (Time.deltaTime*1500);
				QuestionBox4.x = tempRectBackIn.x + i;
				QuestionBox5.x = tempRectIn.x + i;
				yield return 0;
			}
			break;
		// Case 5 first returns to the fifth question, then chains four more backward slides to
		// reach the first question. i is reset before each leg because every leg measures its
		// offset from the same fixed origins.
		case 5: // the result question box
			while (QuestionBox6.x <= Screen.width) {
				i = i + (Time.deltaTime*1500);
				QuestionBox5.x = tempRectBackIn.x + i;
				QuestionBox6.x = tempRectIn.x + i;
				yield return 0;
			}
			//rewind through the earlier boxes back to the first question
			i = 0;
			while (QuestionBox5.x <= Screen.width) {
				i = i + (Time.deltaTime*1500);
				QuestionBox4.x = tempRectBackIn.x + i;
				QuestionBox5.x = tempRectIn.x + i;
				yield return 0;
			}
			i = 0;
			while (QuestionBox4.x <= Screen.width) {
				i = i + (Time.deltaTime*1500);
				QuestionBox3.x = tempRectBackIn.x + i;
				QuestionBox4.x = tempRectIn.x + i;
				yield return 0;
			}
			i = 0;
			while (QuestionBox3.x <= Screen.width) {
				i = i + (Time.deltaTime*1500);
				QuestionBox2.x = tempRectBackIn.x + i;
				QuestionBox3.x = tempRectIn.x + i;

				yield return 0;
			}
			i = 0;
			while (QuestionBox2.x <= Screen.width) {
				i = i + (Time.deltaTime*1500);
				QuestionBox1.x = tempRectBackIn.x + i;
				QuestionBox2.x = tempRectIn.x + i;
				yield return 0;
			}
			break;

		}
	} // end CO

	/// <summary>
	/// Scores the answers into four tallies. Each answer adds a point to one or two classes, and
	/// values without a case add nothing. It then picks the highest tally in a fixed order: thief
	/// against healer, the winner against fighter, that winner against bard. Example: answers
	/// 2,1,4,4,1 give thief 3, fighter 4, healer 0, bard 0; thief beats healer, fighter's 4 beats
	/// 3, and bard's 0 loses, so "fighter" is returned.
	/// </summary>
	string FigureWhichCharacter(int q1,int q2,int q3,int q4,int q5) {
		int thievesAndThings = 0;
		int fightersAndThings = 0;
		int healersAndThings = 0;
		int bardsAndThings = 0;

		int ran = random.Next(0,10);
		int choiceScore = 0;
		string choiceWhichChar = "none";
		Debug.Log (q1 + " "+q2+" "+q3+" "+q4+ " "+q5); 
		// Question 1 can add points to two classes, for example yoga adds to both thief and
		// healer.
		switch (q1) {
		case 1: //yoga 
			thievesAndThings ++;
			healersAndThings ++;
			break;
		case 2: //martial arts
			thievesAndThings ++;
			fightersAndThings ++;
			break;
		case 3: //guitar
			bardsAndThings ++;
			break;
		case 4: //study
			healersAndThings ++;
			break;
				}

		switch (q2) {
		case 1: //fights
			thievesAndThings ++;
			break;
		case 2: //sportsmanship
			fightersAndThings ++;
			break;
		case 3: //music
			bardsAndThings ++;
			break;
		case 4: //what's ice hockey
			healersAndThings ++;
			break;
		}
		switch (q3) {
		case 1: //charity
			thievesAndThings ++;
			bardsAndThings ++;
			break;
		case 2: //volunteer
			healersAndThings ++;
			break;
		case 3: //nat guard
			fightersAndThings ++;
			break;
		case 4: //mano a mano
			fightersAndThings ++;
			break;
		}
		switch (q4) {
		case 1: //first true, second false
			bardsAndThings ++;
			break;
		case 2: //both true
			healersAndThings ++;
			bardsAndThings ++;
			break;
		case 3: //first false, second true
			healersAndThings ++;
			break;
		case 4: //both false
			thievesAndThings ++;
			fightersAndThings ++;
			break;
		}
		switch (q5) {
		case 1: //bison
			fightersAndThings ++;
			break;
		case 2: // gazelle
			thievesAndThings ++;
			break;
		case 3: //bluebird
			bardsAndThings ++;
			break;
		case 4: //rhino
			fightersAndThings ++;
			break;
		case 5: //snake
			healersAndThings ++;
			break;
		case 6: //dolphin
			thievesAndThings ++;
			bardsAndThings ++;
			break;
		}
		// Ties are settled by random.Next(0,10) < 5, a 50% coin flip. Because ties are resolved in
		// sequence, a four-way tie gives bard 1/2, fighter 1/4, and thief and healer 1/8 each.
		if (thievesAndThings > healersAndThings) {
			choiceScore = thievesAndThings;
			choiceWhichChar = "thief";
		}
		else if (healersAndThings > thievesAndThings) {
			choiceScore = healersAndThings;
			choiceWhichChar = "healer";
		}
		else {
			ran = random.Next (0,10);
			Debug.Log (ran + "thief/healer");
			if (ran < 5) {
				choiceScore = thievesAndThings;
				choiceWhichChar = "thief";
			}
			else {
				choiceScore = healersAndThings;
				choiceWhichChar = "healer";
			}
		}
		// A strictly higher fighter tally always wins. An equal tally replaces the current choice
		// only on a 50% flip.
		if (choiceScore < fightersAndThings) {
			choiceScore = fightersAndThings;
			choiceWhichChar = "fighter";
		}
		else if (choiceScore == fightersAndThings) {			
			ran = random.Next (0,10);
			Debug.Log (ran + "fighter");
			if (ran < 5) {
				choiceScore = fightersAndThings;
				choiceWhichChar = "fighter";
			}
		}
		// Bard is compared last against whichever class survived the earlier comparisons, using
		// the same strict-win and 50% tie rule.
		if (choiceScore < bardsAndThings) {
			choiceScore = bardsAndThings;
			choiceWhichChar = "bard";
		}
		else if (choiceScore == bardsAndThings) {
			ran = random.Next (0,10);
			Debug.Log (ran + "bard");
			if (ran < 5) {
				choiceScore = bardsAndThings;
				choiceWhichChar = "bard";
			}
		}

		return choiceWhichChar;
	} // end FigureWhichCharacter()

	/// <summary>
	/// After two seconds, resets whichChar to "none" and questionNum to 1.
	/// </summary>
	IEnumerator PauseForInfo() {
		yield return new WaitForSeconds(2);
		whichChar = "none";
		questionNum = 1;
		Debug.Log ("here!");
	}

	/// <summary>
	/// Delays the white fade by five seconds after the walking scene starts.
	/// </summary>
	IEnumerator PauseBeforeLoading() {
		yield return new WaitForSeconds(5f);
		fadeToLoadScreen = true;
	}
	
	/// <summary>
	/// Waits two more seconds after the fade completes. The isLoadingLevel check skips the call if
	/// a scene load is already underway.
	/// </summary>
	IEnumerator PauseBeforeLoading2() {
		yield return new WaitForSeconds(2f);
	if (!Application.isLoadingLevel) {
			Application.LoadLevel("OpenEnvironment");
		}
	}

}
