/*
 * Shows a black screen with a parting message, then a text about the game, and then loads the "OP
 * Text" scene. A timer drives each step and is advanced only on Repaint events. It is compared
 * against two thresholds measured in seconds.
 */
using UnityEngine;

public class Loading_Exit : MonoBehaviour {

    // skins

    public GUISkin battleSkin;
    public GUIStyle textOPStyle;

    Color tempTextColor = new Color();

    float timer;
    /// <summary>
    /// With these values the first message shows for the first 5 seconds and the second for the
    /// next 10, so the scene change comes after about 15 seconds.
    /// </summary>
    float tmrDone = 5f;
    float tmrShowEndText = 15f;

	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnGUI()
    {
        GUI.skin = battleSkin;

        // The tint is saved before the black box is drawn and restored afterward, so the labels
        // keep their original color.
        tempTextColor = GUI.color;

        GUI.color = new Color(0f, 0f, 0f);
        GUI.Box(new Rect(0, 0, Screen.width, Screen.height), "");

        GUI.color = tempTextColor;

        if (timer <= tmrDone)
        {
            GUI.Label(new Rect(0, 0, Screen.width, Screen.height), "Losing contact with Cerulia ...", textOPStyle);

            if (Event.current.type == EventType.Repaint) timer += Time.deltaTime;	// once a frame: OnGUI runs for each GUI event
        }
        else if (timer <= tmrShowEndText)
        {
            // The rectangle is 400 by 600 with its left edge 200 left of center. Its top sits 350
            // above center, so the text block is centered across but placed above the middle.
            GUI.Label(new Rect(Screen.width / 2 - 200, Screen.height / 2 - 350, 400, 600), "To learn more about\n\n"
                + "SteamSaga\n\n" 
                + "talk to the friendly man running this booth,\n"
                + "or visit www.studio.example\n"
                + "or visit us on Facebook or Twitter.\n\n"
                + "Sign up to receive updates!\n\n" 
                + "SteamSaga is due out 31st October 2013!", textOPStyle);
            if (Event.current.type == EventType.Repaint) timer += Time.deltaTime;
        }
        else if (Application.isLoadingLevel == false)
        {
            // Once the timer passes the last threshold it stops advancing. This branch then runs
            // on every GUI event, and the loading check keeps it from requesting the load again.
            Application.LoadLevel("OP Text");
        }
    }
}
