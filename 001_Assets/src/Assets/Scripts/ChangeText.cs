/*
 * Gathers the party's remarks into one rich-text string and, while drawing is switched on, draws
 * it in a box near the top right of the screen. AddSidebarText colours each line by the speaker's
 * tag and keeps a rough line count, and ClearSidebarText empties both.
 */
using UnityEngine;

public class ChangeText : MonoBehaviour {

	public Texture2D sidebarBox;
	public GUIStyle sideTextStyle;					// rich text, for the speakers' colours
	private string sidebarText = string.Empty;
	private int sidebarNumLines = 0;
	private bool drawText = false;

	void OnGUI () {
		if(drawText && sidebarText != string.Empty)
		{
			GUI.BeginGroup(new Rect(Screen.width-410,40,400,410));
			GUI.DrawTexture(new Rect(0,0,400,220),sidebarBox);
			GUI.Label(new Rect(10,10,380,200),sidebarText,sideTextStyle);
			GUI.EndGroup();
		}
	}

	public void ChangeDrawText(bool isOn){
		drawText = isOn;
	}

	public void AddSidebarText(string textToAdd, string whoseTag){
		// The clear comes before the new line is added, so the count can pass 11: at 10, a long
		// line makes 12, and the next call starts a fresh box.
		if(sidebarNumLines >= 11){
			ClearSidebarText();
		}

		int linesToAdd = 1;
		// Empty text adds nothing and leaves the count alone, but it can still set off the clear
		// above.
		if(textToAdd != string.Empty){
			// Anything over 60 characters is counted as two lines, since it will likely wrap.
			if(textToAdd.Length >60){linesToAdd = 2;}
			switch(whoseTag){

			case "ePlainMan2":
				sidebarText = sidebarText + "<color=teal>\n" + textToAdd +  "</color>";
				break;
			case "pFighter":
				sidebarText = sidebarText + "<color=lime>\n" + textToAdd +  "</color>";
				break;
			case "pHealer":
				sidebarText = sidebarText + "<color=orange>\n" + textToAdd +  "</color>";
				break;
			case "pThief":
				sidebarText = sidebarText + "<color=silver>\n" + textToAdd +  "</color>";
				break;
			case "pBard":
				sidebarText = sidebarText + "<color=aqua>\n" + textToAdd +  "</color>";
				break;
			default:
				sidebarText = sidebarText + "\n" + textToAdd;
				break;
			}
			sidebarNumLines += linesToAdd;
		}
	}

	public void ClearSidebarText(){
		sidebarText = string.Empty;
		sidebarNumLines = 0;
	}
}
