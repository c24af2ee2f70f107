using UnityEngine;

// "OP Text": the first scene, character creation by PlayerEntry (questions, class and gender, blink, "Loading_black").
public static class Scene_OPText
{
	public static void Build ()
	{
		Common.VarHolder ();
		Common.GlobalAudio ();
		PlayerEntry entry = Common.Make ("PlayerEntry").AddComponent<PlayerEntry> ();
		entry.textOPStyle = new GUIStyle ();
		entry.buttonOPStyle = new GUIStyle ();
		entry.buttonClickedStyle = new GUIStyle ();
		entry.opBGTexture = Common.Picture ("opBGTexture", 1680, 800);
		entry.opSplashTexture = Common.Picture ("opSplashTexture", 1680, 800);
		entry.eyelidUpper = Common.Picture ("eyelidUpper", 1680, 800);
		entry.eyelidLower = Common.Picture ("eyelidLower", 1680, 800);
	}
}
