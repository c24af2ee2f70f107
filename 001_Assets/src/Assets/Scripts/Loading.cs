/*
 * Covers the screen in black with a "Loading ..." label and asks Unity to load the SteamSaga_Test
 * scene.
 */
using UnityEngine;

public class Loading : MonoBehaviour {

    // skins

    public GUISkin battleSkin;
    public GUIStyle textOPStyle;

    Color tempTextColor = new Color();

	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnGUI()
    {
        GUI.skin = battleSkin;

        // The current tint is saved so the black box does not also tint the label drawn after it.
        tempTextColor = GUI.color;

        GUI.color = new Color(0f, 0f, 0f);
        GUI.Box(new Rect(0, 0, Screen.width, Screen.height), "");

        GUI.color = tempTextColor;

        GUI.Label(new Rect(0, 0, Screen.width, Screen.height), "Loading ...", textOPStyle);

        // OnGUI runs for several GUI events each frame, so the load is requested only while no
        // level load is already in progress.
        if (Application.isLoadingLevel == false)
        {
            Application.LoadLevel("SteamSaga_Test");
        }
    }
}
