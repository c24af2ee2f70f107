/*
 * Each frame, copies the static message, position and on-flag into the attached GUIText, hiding it
 * while the flag is off. Any script can drive the text by setting the statics.
 */
using UnityEngine;

public class TextRounds : MonoBehaviour {
	
	/// <summary>
	/// Statics are shared by all instances, so every TextRounds object shows the same message at
	/// the same place.
	/// </summary>
	public static bool textOn = false;
    public static string message;
	public static Vector3 textPosition;
 	private float timer;
	private Color textColor = new Color(.7f, .7f, .7f, 1f);
	
	void Start () {
	
		textOn = false;
		guiText.text = string.Empty;		
		guiText.color = textColor;		
    }

	void Update () {
		
		if (textOn) {
			guiText.enabled = true;
			// GUIText reads its transform position as viewport coordinates, where 0 to 1 spans the
			// screen.
			guiText.transform.position = textPosition;
			guiText.text = message;
		} else {
			guiText.enabled = false;			
		}

	}
}
