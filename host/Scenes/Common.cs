using System;
using UnityEngine;

// Objects that several scenes need, made the way the scene files would hold them.
// The carried ones (VarHolder, GlobalAudio) are reused when an earlier scene kept them.
public static class Common
{
	// GlobalSounds' slots, in the order of its PlaySounds switch
	public static readonly string[] SoundNames = {
		"sndSideBoxBlorp", "sndMysticalObj", "sndThiefyBorrow", "sndHealerHeal", "sndBardAttack",
		"sndSideBoxF", "sndSideBoxT", "sndSideBoxB", "sndSideBoxH", "sndOpening",
		"sndCharCreate", "sndScene1BG", "sndOverviewBG", "sndBattleBG"
	};

	// a blank placeholder picture
	public static Texture2D Picture (string name, int width, int height)
	{
		Texture2D t = new Texture2D (width, height);
		t.name = name;
		return t;
	}

	// a blank placeholder sound
	public static AudioClip Clip (string name)
	{
		AudioClip c = new AudioClip ();
		c.name = name;
		return c;
	}

	public static GameObject Make (string name, string tag = null)
	{
		GameObject go = new GameObject (name);
		if (tag != null)
			go.tag = tag;
		return go;
	}

	static GameObject Kept (string name)
	{
		foreach (GameObject go in Engine.AllObjects ())
			if (go.name == name && go.transform.parent == null)
				return go;
		return null;
	}

	// "VarHolder" {Persistence}: carries the chosen class and gender between scenes
	public static Persistence VarHolder ()
	{
		GameObject go = Kept ("VarHolder");
		if (go == null) {
			go = Make ("VarHolder");
			go.AddComponent<Persistence> ();
		}
		return go.GetComponent<Persistence> ();
	}

	// "GlobalAudio" {GlobalSounds with its 14 clips, KeepMe}
	public static GlobalSounds GlobalAudio ()
	{
		GameObject go = Kept ("GlobalAudio");
		if (go == null) {
			go = Make ("GlobalAudio");
			GlobalSounds sounds = go.AddComponent<GlobalSounds> ();
			sounds.shortSounds = new AudioClip[SoundNames.Length];
			for (int i = 0; i < SoundNames.Length; i++)
				sounds.shortSounds[i] = Clip (SoundNames[i]);
			go.AddComponent<KeepMe> ();
		}
		return go.GetComponent<GlobalSounds> ();
	}

	// "Main Camera" tagged MainCamera, at a position looking at a point
	public static Camera MainCamera (Vector3 position, Vector3 lookAt)
	{
		GameObject go = Kept ("Main Camera");
		if (go == null) {
			go = Make ("Main Camera", "MainCamera");
			go.AddComponent<Camera> ();
		}
		go.transform.position = position;
		go.transform.LookAt (lookAt);
		return go.GetComponent<Camera> ();
	}
}
