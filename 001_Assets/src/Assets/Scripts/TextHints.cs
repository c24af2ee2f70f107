/*
 * Holds shared static hint state and, on Start, clears the attached GUIText and switches hints
 * off.
 */
using UnityEngine;

public class TextHints : MonoBehaviour {

		public static bool textOn = true;
	    public static string message;
		public static Vector3 textPosition;
	 	float timer;
	
		void Start () {
		
			timer = 0.0f;
			// Overrides the true initializer, so hints start off once any instance has run Start.
			textOn = false;
			guiText.text = "";
	    }
	
		void Update () {
	    }

}
