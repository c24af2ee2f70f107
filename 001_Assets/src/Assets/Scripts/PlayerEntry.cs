/*
 * Runs an intro screen entirely from OnGUI. It shows story text, then a series of multiple-choice
 * pages, then a gender page and a confirm page; questionNum selects which page draws, and each
 * button click advances it. FigureWhichCharacter turns the five answers into a class name. "Try
 * again" sends the player back to question 1 through the PauseForInfo coroutine, and "choose
 * directly" shows manual toggles. Once the player accepts, gender and class are written to the
 * Persistence component on VarHolder and the closing text fades in and out. Eyelid textures then
 * play a blink sequence before the "Loading_black" level loads.
 */
using UnityEngine;
using System.Collections;

public class PlayerEntry : MonoBehaviour {
	
	/// <summary>
	/// Half the screen size, taken once in Start with integer division, so a width of 1366 gives
	/// 683; later resizes are not picked up.
	/// </summary>
	Vector2 centerScreen;
	private Vector2 screenSize;
	/// <summary>
	/// Scale of the real screen against a 1680x800 layout; an 840-pixel-wide screen gives 0.5, so
	/// q1PosX becomes -650 * 0.5 = -325.
	/// </summary>
	private float widthRatio;
	private float heightRatio;
	
	public GUISkin battleSkin;
	public GUIStyle textOPStyle;
	public GUIStyle buttonOPStyle;
	public GUIStyle buttonClickedStyle;
	
	public Texture2D opBGTexture;
	public Texture2D opSplashTexture;
	
	public Texture2D eyelidUpper;
	public Texture2D eyelidLower;
	
	/// <summary>
	/// Doubles as the closing text's alpha. It rises by deltaTime/5 per repaint until it passes
	/// timeOnScreen (1.5, about 7.5 seconds), then falls back below zero, which starts the blink.
	/// </summary>
	private float fadeTimer = 0f;
	private float timeOnScreen = 1.5f;
	/// <summary>
	/// Direction of the fade: true counts fadeTimer up, false counts it down.
	/// </summary>
	private bool increase = true;
	private Color tempTextColor = new Color();
	private Color tempLeaveOnColor = new Color ();
	
	private bool leaveMeOn = false;
	
	private bool skipFade;
	/// <summary>
	/// Gates the fade timer; it is switched on only once the player has accepted a class and
	/// gender.
	/// </summary>
	private bool fadeElement = false;
	/// <summary>
	/// Keeps the PauseForInfo coroutine from being started again on every OnGUI call during its
	/// two-second wait.
	/// </summary>
	private bool pausingForInfo = false;
	/// <summary>
	/// Blink animation state: blinkCount is the stage (1 to 5), and blinkPosition is how far, in
	/// pixels, each eyelid has moved in from its edge.
	/// </summary>
	private bool blinkEyes = false;
	private int blinkCount = 1;
	private float blinkPosition = 0f;
	private int textLineNumber = 1;
	
	private float timerOverall;
	
	private bool playerQuestions = false;
	
	/// <summary>
	/// Answers as 1-based option indexes, with 0 meaning unanswered, passed to FigureWhichCharacter
	/// in this order.
	/// </summary>
	private int ans1 = 0;
	private int ans2 = 0;
	private int ans3 = 0;
	private int ans4 = 0;
	private int ans5 = 0;
	private string gndr;
	/// <summary>
	/// 1 accepts the suggestion, 2 retries the questions, 3 opens manual selection; page 8 branches
	/// on it.
	/// </summary>
	private int agreeChoice;
	
	private System.Random random;
	
	/// <summary>
	/// Set once a class (1) or gender (2) has been picked on the manual page; Continue does nothing
	/// until both are true.
	/// </summary>
	private bool micromanage1 = false;
	private bool micromanage2 = false;
	/// <summary>
	/// Page selector: 1–5 are the questions, 6 is gender, 7 is the suggestion, 8 is the outcome of
	/// agreeChoice.
	/// </summary>
	private int questionNum = 1;
	/// <summary>
	/// "none" means no class has been worked out yet; page 7 only calls FigureWhichCharacter while
	/// it holds this value.
	/// </summary>
	private string whichChar = "none";
	
	/// <summary>
	/// Radio-button state for the manual page. Picking one option clears the others in its group,
	/// so at most one button per group draws with the clicked style.
	/// </summary>
	private bool toggle1 = false;
	private bool toggle2 = false;
	private bool toggle3 = false;
	private bool toggle4 = false;
	private bool toggleg1 = false;
	private bool toggleg2 = false;
	
	/// <summary>
	/// Page offsets worked out in Start from the ratios; X values are added to the screen centre.
	/// </summary>
	private float q1PosX;
	private float q2PosX;
	private float q3PosX;
	private float q4PosX;
	private float q5PosX;
	private float q6PosX;
	private float q7PosX;
		
	private float q1PosY;
	private float q2PosY;
	private float q3PosY;
	private float q4PosY;
	private float q5PosY;
	private float q6PosY;
	private float q7PosY;
	
	
	void Start () {
		centerScreen.x = Screen.width / 2;
		centerScreen.y = Screen.height / 2;
		screenSize.x = Screen.width;
		screenSize.y = Screen.height;
		Debug.Log ("screen width: " + screenSize.x);
		Debug.Log ("screen height: " + screenSize.y);
		
		//get ratios to adjust positions, etc
		widthRatio = (screenSize.x / 1680);
		heightRatio = (screenSize.y / 800);
		
		q1PosX = -650f * widthRatio;
		q2PosX = 290f * widthRatio;
		q3PosX= 300f * widthRatio;
		q4PosX = -650f * widthRatio;
		q5PosX = -200f * widthRatio;
		q6PosX = -200f * widthRatio;
		q7PosX = -400f * widthRatio;
		
		q1PosY = 100f * heightRatio;
		// Integer half height plus a scaled offset; an 800-high screen gives a ratio of 1 and 400
		// + 25 = 425.
		q2PosY = (Screen.height / 2) + (25f * heightRatio);
		q3PosY = 100f * heightRatio;
		q4PosY = (Screen.height / 2) +  (25f * heightRatio);
		q5PosY = (Screen.height / 2) - (170f * heightRatio);
		q6PosY = (Screen.height / 2) - (170f * heightRatio);
		q7PosY = (Screen.height / 2) - (170f * heightRatio);
		
		
		// Unseeded System.Random, used for the "does not matter" gender and for tie-breaks in
		// FigureWhichCharacter.
		random = new System.Random ();
	}
	
	
	void Update () {
		
	}
	
	/// <summary>
	/// OnGUI runs several times per frame (layout, repaint, input). Clicks therefore change state
	/// only inside button checks, and the fade timer only advances on Repaint.
	/// </summary>
	void OnGUI () {
		GUI.skin = battleSkin;
		
		// The background is drawn first so that every label and button drawn after it sits on top.
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), opBGTexture);
		
		// Fade state machine: count up to timeOnScreen, flip direction, count back down, and start
		// the blink once the timer drops below zero.
		if (fadeElement) {
		if (fadeTimer <= timeOnScreen && increase) {
			if (Event.current.type == EventType.Repaint) fadeTimer += Time.deltaTime / 5;	// once a frame: OnGUI runs for each GUI event
		} else if (fadeTimer > timeOnScreen && increase && (!skipFade)) {
			increase = false;
		} else if (fadeTimer > timeOnScreen && increase && skipFade) {
			fadeTimer = 0;
			textLineNumber++;
		} else if (fadeTimer >= 0 && !increase) {
			if (Event.current.type == EventType.Repaint) fadeTimer -= Time.deltaTime / 5;
		} else if (fadeTimer < 0 && !increase) {
				blinkEyes = true;
			}
		}
		
		// Intro page; "Still game?" switches to the question pages, which start at questionNum 1.
		if (!playerQuestions) {
			GUI.Label (new Rect ((centerScreen.x - 400), (50 * heightRatio), 800, 500),
			"Thank you.\n\nWe shall transport you to our world shortly. But how, you ask?\n\nPhysical teleportation? No."
			+"\n\nSome sort of hypnosis? No.\n\n(Although you may be put through such a thing afterward; we do not know if you will remember much without such help.)"
			+ "\n\nSome sort of ethereal travel? Well, yes. Kind of. But you are not you, there. You cannot be the one sitting at this console in order to help the world, the realm. Our realm. We have a suitable ... receptacle on the other side." + 
			"\n\nHow suitable? Or, how do we know it is suitable? It depends on how you answer these questions ...", textOPStyle);
		
			if (GUI.Button (new Rect (Screen.width/2 + 300 * widthRatio, Screen.height - 80 * heightRatio, 150, 50), "Still game?", buttonOPStyle)) {
				playerQuestions = true;
			}
			
		}
		else if (playerQuestions && questionNum == 1) {
			GUI.Label (new Rect ((Screen.width/2) + q1PosX, q1PosY, 800, 500),
			"If given a choice, in your free time you like to:", textOPStyle);
			
			if (GUI.Button (new Rect ((Screen.width/2) + q1PosX, q1PosY + 60, 150, 50), "a) do yoga", buttonOPStyle)) {
				ans1 = 1;
				questionNum++;
			}
			if (GUI.Button (new Rect ((Screen.width/2) + q1PosX, q1PosY + 110, 300, 50), "b) practice martial arts", buttonOPStyle)) {
				ans1 = 2;
				questionNum++;
			}
			if (GUI.Button (new Rect ((Screen.width/2) + q1PosX, q1PosY + 160, 190, 50), "c) play guitar", buttonOPStyle)) {
				ans1 = 3;
				questionNum++;
			}
			if (GUI.Button (new Rect ((Screen.width/2) + q1PosX, q1PosY + 210, 120, 50), "d) study", buttonOPStyle)) {
				ans1 = 4;
				questionNum++;
			}
			
		}
		else if (playerQuestions && questionNum == 2) {
			// Unlike question 1, this page is placed a fixed 600 pixels in from the right edge
			// rather than by widthRatio; only the Y position is scaled.
			GUI.Label (new Rect (screenSize.x - 600, q2PosY, 500, 50), "My favorite part of ice hockey is:", textOPStyle);
			if (GUI.Button (new Rect (screenSize.x - 600, q2PosY + 60, 450, 50), "a) the speed and skill of the players", buttonOPStyle)) {
				ans2 = 1;
				questionNum++;
			}
			if (GUI.Button (new Rect (screenSize.x - 600, q2PosY + 110, 160, 50), "b) the fights!", buttonOPStyle)) {
				ans2 =2;
				questionNum++;
			}
			if (GUI.Button (new Rect (screenSize.x - 600, q2PosY + 160, 500, 50), "c) the music they play over the PA system", buttonOPStyle)) {
				ans2 = 3;
				questionNum++;
			}
			if (GUI.Button (new Rect (screenSize.x - 600, q2PosY + 210, 200, 50), "d) I hate hockey", buttonOPStyle)) {
				ans2 = 4;
				questionNum++;
			}
			
		}
		else if (playerQuestions && questionNum == 3) {
			GUI.Label (new Rect (screenSize.x - 600, q3PosY, 800, 500),
			"When I help people, I prefer to:", textOPStyle);
			
			if (GUI.Button (new Rect (screenSize.x - 600, q3PosY + 60, 250, 50), "a) donate to charity", buttonOPStyle)) {
				ans3 = 1;
				questionNum++;
			}
			if (GUI.Button (new Rect (screenSize.x - 600, q3PosY + 110, 340, 50), "b) volunteer at the hospital", buttonOPStyle)) {
				ans3 = 2;
				questionNum++;
			}
			if (GUI.Button (new Rect (screenSize.x - 600, q3PosY + 160, 410, 50), "c) be part of the National Guard", buttonOPStyle)) {
				ans3 = 3;
				questionNum++;
			}
			if (GUI.Button (new Rect (screenSize.x - 600, q3PosY + 210, 490, 50), "d) fight evildoers directly, mano y mano", buttonOPStyle)) {
				ans3 = 4;
				questionNum++;
			}
			
		}
		else if (playerQuestions && questionNum == 4) {
			GUI.Label (new Rect ((Screen.width/2) + q4PosX, q4PosY, 800, 500),
			"The pen is mightier than the sword, and meditation\nthe better part of valor. What say you to these?", textOPStyle);
			
			if (GUI.Button (new Rect ((Screen.width/2) + q4PosX, q4PosY + 110, 440, 50), "a) the first is true, the second is false", buttonOPStyle)) {
				ans4 =1;
				questionNum++;
			}
			if (GUI.Button (new Rect ((Screen.width/2) + q4PosX, q4PosY + 160, 200, 50), "b) both are true", buttonOPStyle)) {
				ans4 = 2;
				questionNum++;
			}
			if (GUI.Button (new Rect ((Screen.width/2) + q4PosX, q4PosY + 210, 300, 50), "c) first false, second true", buttonOPStyle)) {
				ans4 = 3;
				questionNum++;
			}
			if (GUI.Button (new Rect ((Screen.width/2) + q4PosX, q4PosY + 260, 160, 50), "d) both false", buttonOPStyle)) {
				ans4 = 4;
				questionNum++;
			}
			
		}
		else if (playerQuestions && questionNum == 5) {
			GUI.Label (new Rect ((centerScreen.x - 300), q5PosY, 800, 500),
			"If you were an animal, which would you be?", textOPStyle);
			
			if (GUI.Button (new Rect ((centerScreen.x - 300), q5PosY + 60, 150, 50), "a) buffalo", buttonOPStyle)) {
				ans5 = 1;
				questionNum++;
			}
			if (GUI.Button (new Rect ((centerScreen.x - 300), q5PosY + 110, 150, 50), "b) gazelle", buttonOPStyle)) {
				ans5 = 2;
				questionNum++;
			}
			if (GUI.Button (new Rect ((centerScreen.x - 300), q5PosY + 160, 160, 50), "c) bluebird", buttonOPStyle)) {
				ans5 = 3;
				questionNum++;
			}
			if (GUI.Button (new Rect ((centerScreen.x - 300), q5PosY + 210, 200, 50), "d) rhinocerous", buttonOPStyle)) {
				ans5 = 4;
				questionNum++;
			}
			if (GUI.Button (new Rect ((centerScreen.x - 300), q5PosY + 260, 130, 50), "e) snake", buttonOPStyle)) {
				ans5 = 5;
				questionNum++;
			}
			if (GUI.Button (new Rect ((centerScreen.x - 300), q5PosY + 310, 140, 50), "f) dolphin", buttonOPStyle)) {
				ans5 = 6;
				questionNum++;
			}
			
		}
		else if (playerQuestions && questionNum == 6) {
			GUI.Label (new Rect ((centerScreen.x - 250), q6PosY, 600, 500),
			"And then of course ... well ...", textOPStyle);
			
			GUI.Label (new Rect ((centerScreen.x - 250), q6PosY + 60, 650, 500),
			"As which gender would you like to wander our world?", textOPStyle);
			
			if (GUI.Button (new Rect ((centerScreen.x - 250) + 10, q6PosY + 120, 105, 50), "• Male!", buttonOPStyle)) {
				gndr = "male";
				questionNum++;
			}
			if (GUI.Button (new Rect ((centerScreen.x - 250) + 10, q6PosY + 170, 130, 50), "• Female!", buttonOPStyle)) {
				gndr = "female";
				questionNum++;
			}
			if (GUI.Button (new Rect ((centerScreen.x - 250) + 10, q6PosY + 220, 250, 50), "• It does not matter.", buttonOPStyle)) {
				// Next(0, 10) returns 0–9, so values below 5 give male and the rest give female,
				// 50% each.
				int q = random.Next (0, 10);
				if (q < 5) {
					gndr = "male";
				}
				else {
					gndr = "female";
				}
				questionNum++;
			}
			
		}
		else if (playerQuestions && questionNum == 7) {
			
			// The class is worked out once and kept. Page 7 redraws many times, and its random
			// tie-breaks would otherwise give a different class on each pass.
			if (whichChar == "none") {
				whichChar = FigureWhichCharacter (ans1, ans2, ans3, ans4, ans5);
			}
			GUI.Label (new Rect ((centerScreen.x - 270), q7PosY, 600, 500),
			"So, after much thought, we're giving you the powers of a "
			+ whichChar  + " who happens to be " + gndr + "." + "\n\nDoes this work for you?", textOPStyle);
			
			// Each choice records agreeChoice and moves to page 8, where the matching branch is
			// drawn.
			if (GUI.Button (new Rect ((centerScreen.x - 270) + 10, q7PosY + 180, 85, 50), "• Yes!", buttonOPStyle)) {
				agreeChoice = 1;
				questionNum++;
			}
			if (GUI.Button (new Rect ((centerScreen.x - 270) + 10, q7PosY + 230, 315, 50), "• No, I want to try again.", buttonOPStyle)) {
				agreeChoice = 2;
				questionNum++;
			}
			if (GUI.Button (new Rect ((centerScreen.x - 270) + 10, q7PosY + 280, 600, 50), "• This is rubbish. I want to choose directly myself.", buttonOPStyle)) {
				agreeChoice = 3;
				questionNum++;
			}
			
		}
		else if (playerQuestions && questionNum == 8) {
			
			// Writes run on every OnGUI pass while this branch shows. VarHolder is kept alive
			// across scene loads by Persistence.Awake, so the values are still there after
			// LoadLevel.
			if (agreeChoice == 1) {
				GameObject persist = GameObject.Find ("VarHolder");
				persist.GetComponent<Persistence> ().myGender = gndr;
				persist.GetComponent<Persistence> ().myClass = whichChar;
				
				//start fade out
				if (!fadeElement) {
					fadeElement = true;
				}
				
				// The text alpha follows fadeTimer only while it is at most 1, so the text fades
				// in from transparent over about 5 seconds (1 divided by 1/5 per second).
				if (fadeTimer <= 1)
				{
					tempTextColor = GUI.contentColor;
					tempTextColor.a = 0 + fadeTimer;
					GUI.contentColor = tempTextColor;
				}
				
				GUI.Label (new Rect(Screen.width / 2 - 250, Screen.height / 2 - 150, 500, 500),
				"Excellent. It begins. And now you are " +
				"entering a deep, deep sleep, and a cliché of droning voices surround you as the darkness swirls, swirls, deepens, becomes whole ...",
				textOPStyle);
				
			} else if (agreeChoice == 2) {
				GUI.Label (new Rect ((Screen.width/2) - 200, (Screen.height/2) - 150, 400, 50),
				"Very well ...", textOPStyle);
				
				// Shows "Very well ..." for the two seconds of PauseForInfo, which then sends the
				// player back to question 1.
				if (!pausingForInfo) {
					pausingForInfo = true;
					StartCoroutine (PauseForInfo ());
				}
				
			} else if (agreeChoice == 3) {
				GUI.Label (new Rect ((Screen.width/2) - 200, (Screen.height/2) - 250, 400, 120),
				"Fine, fine ...\n\nWhat would you like to be?", textOPStyle);
				
				// Each manual option is drawn in the normal style until chosen and in
				// buttonClickedStyle afterwards; clicking the already-chosen button does nothing.
				if (!toggle1) {
					if (GUI.Button (new Rect ((Screen.width/2) - 200, (Screen.height/2) - 130, 140, 50), "a) Fighter", buttonOPStyle)) {
						toggle1 = true;
						whichChar = "fighter";
						micromanage1 = true;
						toggle2 = false;
						toggle3 = false;
						toggle4 = false;
					}
				} else {
					if (GUI.Button (new Rect ((Screen.width/2) - 200, (Screen.height/2) - 130, 140, 50), "a) Fighter", buttonClickedStyle)) {}
				}
				
				if (!toggle2) {
					if (GUI.Button (new Rect ((Screen.width/2) - 200, (Screen.height/2) - 80, 140, 50), "b) Healer", buttonOPStyle)) {
						toggle2 = true;
						whichChar = "healer";
						micromanage1 = true;
						toggle1 = false;
						toggle3 = false;
						toggle4 = false;
					}
				} else {
					if (GUI.Button (new Rect ((Screen.width/2) - 200, (Screen.height/2) - 80, 140, 50), "b) Healer", buttonClickedStyle)) {}
				}
				
				if (!toggle3) {
					if (GUI.Button (new Rect ((Screen.width/2), (Screen.height/2) - 130, 140, 50), "c) Bard", buttonOPStyle)) {
						toggle3 = true;
						whichChar = "bard";
						micromanage1 = true;
						toggle1 = false;
						toggle2 = false;
						toggle4 = false;
					}
				} else {
					if (GUI.Button (new Rect ((Screen.width/2), (Screen.height/2) - 130, 140, 50), "c) Bard", buttonClickedStyle)) {}
				}
				
				if (!toggle4) {
					if (GUI.Button (new Rect ((Screen.width/2), (Screen.height/2) - 80, 140, 50), "d) Thief", buttonOPStyle)) {
						toggle4 = true;
						whichChar = "thief";
						micromanage1 = true;
						toggle1 = false;
						toggle2 = false;
						toggle3 = false;
					}
				} else {
					if (GUI.Button (new Rect ((Screen.width/2), (Screen.height/2) - 80, 140, 50), "d) Thief", buttonClickedStyle)) {}
				}
				
				GUI.Label (new Rect ((Screen.width/2) - 200, (Screen.height/2) + 10, 500, 500),
				"And which gender?", textOPStyle);
				
				if (!toggleg1) {
					if (GUI.Button (new Rect ((Screen.width/2) - 200 + 10, (Screen.height/2) + 70, 105, 50), "• Male!", buttonOPStyle)) {
						toggleg1 = true;
						micromanage2 = true;
						gndr = "male";
						toggleg2 = false;
					}
				} else {
					if (GUI.Button (new Rect ((Screen.width/2) - 200 + 10, (Screen.height/2) + 70, 105, 50), "• Male!", buttonClickedStyle)) {}
				}
				
				if (!toggleg2) {
					if (GUI.Button (new Rect ((Screen.width/2) - 200 + 10, (Screen.height/2) + 120, 130, 50), "• Female!", buttonOPStyle)) {
						toggleg2 = true;
						micromanage2 = true;
						gndr = "female";
						toggleg1 = false;
					}
				} else {
					if (GUI.Button (new Rect ((Screen.width/2) - 200 + 10, (Screen.height/2) + 120, 130, 50), "• Female!", buttonClickedStyle)) {}
				}
				
				// Continue only switches agreeChoice to 1. The next pass then takes the accept
				// branch, which stores whichChar and gndr and starts the fade.
				if (GUI.Button (new Rect ((Screen.width/2) + 200, (Screen.height/2) + 190, 130, 50), "Continue", buttonOPStyle)) {
					if (micromanage1 && micromanage2) {
						agreeChoice = 1;
					}
				}
				
			}
		}
		
		// Blink stages: 1 closes the lids to half height at 2 per call, 2 opens them to a quarter,
		// 3 closes at 1, 4 opens to a third at 0.5, and 5 closes at 0.5. blinkPosition changes
		// once per OnGUI call, not per second.
		if (blinkEyes) {
			if (blinkPosition < (Screen.height / 2) && blinkCount == 1) {
				//blink part1
				GUI.DrawTexture (new Rect (0, -eyelidUpper.height / 2 + blinkPosition, Screen.width, eyelidUpper.height), eyelidUpper);
				GUI.DrawTexture (new Rect (0, Screen.height - eyelidLower.height / 2 - blinkPosition, Screen.width, eyelidLower.height), eyelidLower);
				blinkPosition += 2;
			} else if (blinkCount == 1) {
				GUI.DrawTexture (new Rect (0, -eyelidUpper.height / 2 + blinkPosition, Screen.width, eyelidUpper.height), eyelidUpper);
				GUI.DrawTexture (new Rect (0, Screen.height - eyelidLower.height / 2 - blinkPosition, Screen.width, eyelidLower.height), eyelidLower);
				// The closed-lid frame is drawn once more so there is no gap while blinkCount
				// moves to the next stage.
				blinkCount = 2;
			} else if (blinkPosition > (Screen.height / 4) && blinkCount == 2) {
				//blink part2
				GUI.DrawTexture (new Rect (0, -eyelidUpper.height / 2 + blinkPosition, Screen.width, eyelidUpper.height), eyelidUpper);
				GUI.DrawTexture (new Rect (0, Screen.height - eyelidLower.height / 2 - blinkPosition, Screen.width, eyelidLower.height), eyelidLower);
				blinkPosition -= 2;
			} else if (blinkCount == 2) {
				GUI.DrawTexture (new Rect (0, -eyelidUpper.height / 2 + blinkPosition, Screen.width, eyelidUpper.height), eyelidUpper);
				GUI.DrawTexture (new Rect (0, Screen.height - eyelidLower.height / 2 - blinkPosition, Screen.width, eyelidLower.height), eyelidLower);
				blinkCount = 3;
			} else if (blinkPosition < (Screen.height / 2) && blinkCount == 3) {
				//again
				GUI.DrawTexture (new Rect (0, -eyelidUpper.height / 2 + blinkPosition, Screen.width, eyelidUpper.height), eyelidUpper);
				GUI.DrawTexture (new Rect (0, Screen.height - eyelidLower.height / 2 - blinkPosition, Screen.width, eyelidLower.height), eyelidLower);
				blinkPosition += 1;
			} else if (blinkCount == 3) {
				GUI.DrawTexture (new Rect (0, -eyelidUpper.height / 2 + blinkPosition, Screen.width, eyelidUpper.height), eyelidUpper);
				GUI.DrawTexture (new Rect (0, Screen.height - eyelidLower.height / 2 - blinkPosition, Screen.width, eyelidLower.height), eyelidLower);
				blinkCount = 4;
			} else if (blinkPosition > (Screen.height/3) && blinkCount == 4) {
				GUI.DrawTexture (new Rect (0, -eyelidUpper.height / 2 + blinkPosition, Screen.width, eyelidUpper.height), eyelidUpper);
				GUI.DrawTexture (new Rect (0, Screen.height - eyelidLower.height / 2 - blinkPosition, Screen.width, eyelidLower.height), eyelidLower);
				blinkPosition -= (float).5;
			} else if (blinkCount == 4) {
				GUI.DrawTexture (new Rect (0, -eyelidUpper.height / 2 + blinkPosition, Screen.width, eyelidUpper.height), eyelidUpper);
				GUI.DrawTexture (new Rect (0, Screen.height - eyelidLower.height / 2 - blinkPosition, Screen.width, eyelidLower.height), eyelidLower);
				blinkCount = 5;
			} else if (blinkPosition < (Screen.height/2) && blinkCount == 5) {
				GUI.DrawTexture (new Rect (0, -eyelidUpper.height / 2 + blinkPosition, Screen.width, eyelidUpper.height), eyelidUpper);
				GUI.DrawTexture (new Rect (0, Screen.height - eyelidLower.height / 2 - blinkPosition, Screen.width, eyelidLower.height), eyelidLower);
				blinkPosition += (float).5;
			} else if (blinkCount == 5){
				// GUI.color is saved and restored around the full-screen black box that covers the
				// last frame before the level loads.
				tempTextColor = GUI.color;
				GUI.color = Color.black;
				GUI.Box (new Rect(0,0, Screen.width, Screen.height), string.Empty);
				GUI.color = tempTextColor;
				// Loads the next level by name; the lids are fully closed at this point, with the
				// screen filled black.
				Application.LoadLevel ("Loading_black");

			}
		}
		
	}
	
	/// <summary>
	/// Tallies four scores (A thief, B healer, C fighter, D bard); each answer adds a point to one
	/// or two of them. Answers of 0 or out of range match no case and add nothing. The highest
	/// score wins, and ties are settled by coin flips in the order A against B, then the winner
	/// against C, then against D. For answers 1,1,1,1,1, A=3, B=1, C=1 and D=2, which gives thief.
	/// </summary>
	string FigureWhichCharacter (int q1, int q2, int q3, int q4, int q5) {
		int numA = 0;
		int numB = 0;
		int numC = 0;
		int numD = 0;
		
		int rand = random.Next (0, 10);
		
		int tempC = 0;
		string whichShouldPC = "none";
		
		switch (q1) {
		case 1:
			numA++;
			numB++;
			break;
		case 2: 
			numA++;
			numC++;
			break;
		case 3:
			numD++;
			break;
		case 4: 
			numB++;
			break;
		}
		
		switch (q2) {
		case 1:
			numA++;
			break;
		case 2:
			numC++;
			break;
		case 3:
			numD++;
			break;
		case 4:
			numB++;
			break;
		}
		
		switch (q3) {
		case 1:
			numA++;
			numD++;
			break;
		case 2: 
			numB++;
			break;
		case 3:
			numC++;
			break;
		case 4:
			numC++;
			break;
		}
		
		switch (q4) {
		case 1:
			numD++;
			break;
		case 2:
			numB++;
			numD++;
			break;
		case 3:
			numB++;
			break;
		case 4:
			numA++;
			numC++;
			break;
		}
		
		switch (q5) {
		case 1:
			numC++;
			break;
		case 2:
			numA++;
			break;
		case 3:
			numD++;
			break;
		case 4:
			numC++;
			break;
		case 5:
			numB++;
			break;
		case 6:
			numA++;
			numD++;
			break;
		}
		
		//check for number in 1, not paired, but tie with others later
		if (numA > numB) {
			tempC = numA;
			whichShouldPC = "thief";
		} else if (numB > numA) {
			tempC = numB;
			whichShouldPC = "healer";
		} else {
			rand = random.Next (0, 10);
			Debug.Log (rand + "thief/healer");
			if (rand < 5) {
				tempC = numA;
				whichShouldPC = "thief";
			} else {
				tempC = numB;
				whichShouldPC = "healer";
			}
		}
		
		// tempC holds the current leader's score; a tie here replaces the leader only when rand <
		// 5, i.e. half the time.
		if (tempC < numC) {
			tempC = numC;
			whichShouldPC = "fighter";
		} else if (tempC == numC) {
			rand = random.Next (0, 10);
			Debug.Log (rand + "fighter");
			
			if (rand < 5) {
				tempC = numC;
				whichShouldPC = "fighter";
			}
		}
		
		if (tempC < numD) {
			tempC = numD;
			whichShouldPC = "bard";
		} else if (tempC == numD) {
			rand = random.Next (0, 10);
			Debug.Log (rand + "bard");
			
			if (rand < 5) {
				tempC = numD;
				whichShouldPC = "bard";
			}
		}
		
		return whichShouldPC;
		
	}
	
	/// <summary>
	/// After two seconds, whichChar is reset to "none" so page 7 works out the class again.
	/// questionNum goes back to 1, and the old answers stay until each one is overwritten, since
	/// every page needs a click to advance.
	/// </summary>
	IEnumerator PauseForInfo () {
		yield return new WaitForSeconds (2);
		whichChar = "none";
		questionNum = 1;
		pausingForInfo = false;
		Debug.Log ("here!");
		
	}
	
}
