/*
 * Draws centred pictures by slot number, which DrawTexture switches on or off. Update times slots
 * 2 to 4 and switches each off once it has been shown for bannerSeconds. Slot 3 also draws two
 * lines of banner text, and slot 0 is never drawn.
 */
using UnityEngine;

public class TextureText : MonoBehaviour {

	// 1: artifact, 2: victory, 3: battle banner, 4: defeat, 5 to 8: gear text pages
	public Texture2D[] textures = new Texture2D[9];
	public GUIStyle bannerStyle;
	public float bannerSeconds = 5.0f;				// 2 to 4 go away by themselves

	private bool[] drawOn = new bool[9];
	private float[] shownFor = new float[9];
	private string bannerText1 = string.Empty;
	private string bannerText2 = string.Empty;

	// Update is called once per frame
	void Update () {
		// Only slots 2 to 4 time out; the others stay on until DrawTexture switches them off.
		for(int i = 2; i <= 4; i++)
		{
			if(drawOn[i])
			{
				shownFor[i] += Time.deltaTime;
				if(shownFor[i] >= bannerSeconds)
					drawOn[i] = false;
			}
		}
	}

	void OnGUI () {
		for(int i = 1; i < drawOn.Length; i++)
		{
			if(drawOn[i])
			{
				if(i < textures.Length && textures[i] != null)
					GUI.DrawTexture(new Rect((Screen.width - textures[i].width)/2, (Screen.height - textures[i].height)/2, textures[i].width, textures[i].height), textures[i]);
				if(i == 3)
				{
					// what kind of battle, and against whom
					GUI.Label(new Rect(0, Screen.height/2 - 40, Screen.width, 40), bannerText2, bannerStyle);
					GUI.Label(new Rect(0, Screen.height/2, Screen.width, 40), bannerText1, bannerStyle);
				}
			}
		}
	}

	public void DrawTexture(int which, bool on, string text1, string text2)
	{
		if(which < 1 || which >= drawOn.Length)
			return;
		drawOn[which] = on;
		// Resetting the timer gives a banner shown again its full time.
		shownFor[which] = 0;
		if(which == 3)
		{
			bannerText1 = text1;
			bannerText2 = text2;
		}
	}
}
