/*
 * Builds the scene's objects: four characters, each with an Animator, set 2 units apart along x
 * from the origin, and one "PlayerEntry" object that carries both PlayerEntry2 and PlayerWalking.
 * Both components are given the same four objects, so a change one makes to a character is seen by
 * the other. The shared VarHolder and audio objects are made before anything else.
 */
using UnityEngine;

// "OP Text 2": the newer character creation, PlayerEntry2 with PlayerWalking (sliding question panels,
// the chosen character walks in, fade, "OpenEnvironment").
public static class Scene_OPText2
{
	public static void Build ()
	{
		Common.VarHolder ();
		Common.GlobalAudio ();
		GameObject fighter = Character ("fighter", new Vector3 (0f, 0f, 0f));
		GameObject healer = Character ("Healer", new Vector3 (2f, 0f, 0f));
		GameObject thief = Character ("Thief", new Vector3 (4f, 0f, 0f));
		GameObject bard = Character ("Bard", new Vector3 (6f, 0f, 0f));
		GameObject go = Common.Make ("PlayerEntry");
		PlayerEntry2 entry = go.AddComponent<PlayerEntry2> ();
		entry.textOPStyle = new GUIStyle ();
		entry.buttonOPStyle = new GUIStyle ();
		entry.buttonClickedStyle = new GUIStyle ();
		entry.qArrow = Common.Picture ("qArrow", 64, 64);
		entry.backArrow = Common.Picture ("backArrow", 50, 50);
		entry.opBGTexture = Common.Picture ("opBGTexture", 1680, 800);
		entry.Fighter = fighter;
		entry.Healer = healer;
		entry.Thief = thief;
		entry.Bard = bard;
		PlayerWalking walking = go.AddComponent<PlayerWalking> ();
		walking.Fighter = fighter;
		walking.Healer = healer;
		walking.Thief = thief;
		walking.Bard = bard;
	}

	/// <summary>
	/// Each character gets a bare Animator with no controller assigned, at the given position.
	/// </summary>
	static GameObject Character (string name, Vector3 position)
	{
		GameObject go = Common.Make (name);
		go.transform.position = position;
		go.AddComponent<Animator> ();
		return go;
	}
}
