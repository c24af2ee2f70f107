using System;
using System.Collections.Generic;
using System.Reflection;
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

	// the party's names, NPC tags and emoticon names, in the order fighter, healer, thief, bard
	public static readonly string[] PartyNames = { "fighter", "Healer", "Thief", "Bard" };
	public static readonly string[] PartyTags = { "pFighter", "pHealer", "pThief", "pBard" };
	public static readonly string[] EmoticonNames = { "FighterEmoticon", "HealerEmoticon", "ThiefEmoticon", "BardEmoticon" };

	// the layer of the ground the battle grid and the mouse rays look for; trigger volumes sit on 2 (Ignore Raycast)
	public const int GroundLayer = 8;

	// the sizes of the pictures whose size places what is drawn with them (by field name; others are 64 x 64)
	static readonly Dictionary<string, Vector2> PictureSizes = new Dictionary<string, Vector2> {
		{ "dialogueNPCBubble1", new Vector2 (700f, 150f) }, { "dialogueNPCBubble2", new Vector2 (700f, 200f) },
		{ "dialogueNPCBubble3", new Vector2 (700f, 250f) }, { "dialogueNPCBubble4", new Vector2 (700f, 300f) },
		{ "dialoguePlayerBubble", new Vector2 (700f, 120f) }, { "dialogueBoxBG", new Vector2 (1600f, 333f) },
		{ "dialogueArrow", new Vector2 (32f, 32f) }, { "dialogueDiamond", new Vector2 (32f, 32f) },
		{ "eyelidUpper", new Vector2 (1680f, 800f) }, { "eyelidLower", new Vector2 (1680f, 800f) },
		{ "overviewBG", new Vector2 (2048f, 1536f) }, { "sidebarBox", new Vector2 (400f, 220f) },
	};

	// fills a component's empty picture, style and sound fields, and its particle prefabs, as the scene holds them
	public static T Filled<T> (T component) where T : Component
	{
		foreach (FieldInfo f in component.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance)) {
			if (f.GetValue (component) != null)
				continue;
			Vector2 size;
			if (!PictureSizes.TryGetValue (f.Name, out size))
				size = new Vector2 (64f, 64f);
			if (f.FieldType == typeof (Texture2D) || f.FieldType == typeof (Texture))
				f.SetValue (component, Picture (f.Name, (int)size.x, (int)size.y));
			else if (f.FieldType == typeof (GUIStyle))
				f.SetValue (component, new GUIStyle ());
			else if (f.FieldType == typeof (AudioClip))
				f.SetValue (component, Clip (f.Name));
			else if (f.FieldType == typeof (GameObject) && f.Name.EndsWith ("Particles"))
				f.SetValue (component, Particles (f.Name));
		}
		return component;
	}

	// a particle prefab: an inactive object the battle clones where a spell or blow lands (kept under "ParticlePrefabs")
	static GameObject Particles (string name)
	{
		GameObject holder = Kept ("ParticlePrefabs");
		if (holder == null) {
			holder = Make ("ParticlePrefabs");
			UnityEngine.Object.DontDestroyOnLoad (holder);
		}
		Transform kept = holder.transform.Find (name);
		if (kept != null)
			return kept.gameObject;
		GameObject go = Make (name);
		go.transform.parent = holder.transform;
		go.AddComponent<ParticleSystem> ();
		go.SetActive (false);
		return go;
	}

	// a body: capsule, rigidbody, animator and a rendered mesh child
	public static GameObject Body (string name, string tag, Vector3 position)
	{
		GameObject go = Make (name, tag);
		go.transform.position = position;
		CapsuleCollider capsule = go.AddComponent<CapsuleCollider> ();
		capsule.height = 1.8f;
		capsule.radius = 0.3f;
		capsule.center = new Vector3 (0f, 0.9f, 0f);
		go.AddComponent<Rigidbody> ().isKinematic = true;
		go.AddComponent<Animator> ();
		GameObject mesh = Make (name + "Mesh");
		mesh.transform.parent = go.transform;
		mesh.transform.localPosition = Vector3.zero;
		mesh.AddComponent<SkinnedMeshRenderer> ();
		return go;
	}

	// The party: "fighter", "Healer", "Thief", "Bard", tagged pFighter..pBard, standing in a row from "at" along x.
	// Each carries NPCClientSide and the player's components (switched off: the scene director switches on
	// the player's set and the NPCs' NPCClientSide). Kept across scene loads; a kept party is reused as it is.
	public static GameObject[] Party (Vector3 at)
	{
		GameObject[] party = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			party[i] = Kept (PartyNames[i]);
			if (party[i] != null)
				continue;
			GameObject go = Body (PartyNames[i], PartyTags[i], at + new Vector3 (1.5f * i, 0f, 0f));
			go.AddComponent<KeepMe> ();
			go.AddComponent<NPCClientSide> ().enabled = false;
			go.AddComponent<CollidePlayer> ().enabled = false;
			go.AddComponent<BotControlScript> ().enabled = false;
			go.AddComponent<NonUnityControls> ().enabled = false;
			DrawBattleIcons icons = Filled (go.AddComponent<DrawBattleIcons> ());
			icons.MouseMask = 1 << GroundLayer;
			icons.enabled = false;
			Filled (go.AddComponent<DrawDialogue> ()).enabled = false;
			go.AddComponent<SpellList> ().enabled = false;
			go.AddComponent<ItemList> ().enabled = false;
			go.AddComponent<KeepStill> ().enabled = false;
			BattleClass battle = Filled (go.AddComponent<BattleClass> ());
			battle.MouseMask = 1 << GroundLayer;
			battle.lyrmsk = ~(1 << 2);
			battle.enabled = false;
			party[i] = go;
		}
		return party;
	}

	// The four emoticons "FighterEmoticon".."BardEmoticon", each over its party member (and that member's myEmoticon). Kept.
	public static GameObject[] Emoticons (GameObject[] party)
	{
		GameObject[] icons = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			icons[i] = Kept (EmoticonNames[i]);
			if (icons[i] == null) {
				icons[i] = Make (EmoticonNames[i]);
				icons[i].AddComponent<KeepMe> ();
				icons[i].AddComponent<MeshRenderer> ();
				icons[i].AddComponent<BoxCollider> ().size = new Vector3 (0.6f, 0.6f, 0.6f);
				Filled (icons[i].AddComponent<EmoticonController> ()).myNPC = party[i];
			}
			icons[i].transform.position = party[i].transform.position + icons[i].GetComponent<EmoticonController> ().overHead;
			party[i].GetComponent<NPCClientSide> ().myEmoticon = icons[i];
		}
		return icons;
	}

	// the battlers' pictures in the turn order ("icon" and the name): on the NPC record, and on the player's one where it has it
	public static void BattleIcons (IEnumerable<GameObject> battlers)
	{
		foreach (GameObject battler in battlers) {
			Texture2D icon = Picture ("icon" + battler.name.Replace (" ", ""), 50, 50);
			battler.GetComponent<NPCClientSide> ().myIcon = icon;
			if (battler.GetComponent<CollidePlayer> () != null)
				battler.GetComponent<CollidePlayer> ().myIcon = icon;
		}
	}

	// "SidebarText" {ChangeText}: the party's remarks at the right of the screen. Kept.
	public static ChangeText SidebarText ()
	{
		GameObject go = Kept ("SidebarText");
		if (go == null) {
			go = Make ("SidebarText");
			go.AddComponent<KeepMe> ();
			Filled (go.AddComponent<ChangeText> ());
		}
		return go.GetComponent<ChangeText> ();
	}

	// "MenuInfo" {MenuInfo}: the party menu outside battles. Kept.
	public static MenuInfo MenuInfo ()
	{
		GameObject go = Kept ("MenuInfo");
		if (go == null) {
			go = Make ("MenuInfo");
			go.AddComponent<KeepMe> ();
			Filled (go.AddComponent<MenuInfo> ());
		}
		return go.GetComponent<MenuInfo> ();
	}

	// "TextureTools" {TextureText}: the artifact, victory, banner, defeat and gear-text pictures (1-8). Kept.
	public static TextureText TextureTools ()
	{
		GameObject go = Kept ("TextureTools");
		if (go == null) {
			go = Make ("TextureTools");
			go.AddComponent<KeepMe> ();
			TextureText text = Filled (go.AddComponent<TextureText> ());
			string[] names = { "", "artifact", "victory", "battleBanner", "defeat", "gearText1", "gearText2", "gearText3", "gearText4" };
			for (int i = 1; i < names.Length; i++)
				text.textures[i] = Picture (names[i], 600, 400);
		}
		return go.GetComponent<TextureText> ();
	}

	// "Main Camera" with the ThirdPersonCamera that follows the player, behind "at" looking at it. Kept.
	public static Camera FollowCamera (Vector3 at)
	{
		Camera cam = MainCamera (at + new Vector3 (0f, 6f, -8f), at + Vector3.up);
		if (cam.GetComponent<ThirdPersonCamera> () == null) {
			cam.gameObject.AddComponent<ThirdPersonCamera> ();
			cam.gameObject.AddComponent<KeepMe> ();
		}
		return cam;
	}

	// The battle's own objects around a battle position: "BattleCamContainer" (tag battleCamContainer) with
	// "BattleCamera1" (made after the main camera, so that FindWithTag("MainCamera") finds that one first), the battleCam2, battleGrid, battleSpotParty (a light) and battleSpotEnemy objects, and the
	// ground "Land" (on GroundLayer) under the 8 x 8 grid and 100 units around it.
	public static void BattleRig (Vector3 at)
	{
		GameObject container = Make ("BattleCamContainer", "battleCamContainer");
		container.transform.position = at + new Vector3 (0f, 2f, 0f);
		// the camera in use during a battle (the main camera is switched off then): clicks on the grid go through it
		GameObject cam1 = Make ("BattleCamera1", "MainCamera");
		cam1.transform.parent = container.transform;
		cam1.transform.localPosition = Vector3.zero;
		cam1.AddComponent<Camera> ();
		GameObject cam2 = Make ("BattleCamera2", "battleCam2");
		cam2.transform.position = at + new Vector3 (8f, 10f, 0f);
		cam2.AddComponent<Camera> ();
		Make ("BattleGrid", "battleGrid").transform.position = at + Vector3.up * 5f;
		GameObject spot = Make ("BattleSpotParty", "battleSpotParty");
		spot.transform.position = at + Vector3.up * 5f;
		spot.AddComponent<Light> ();
		Make ("BattleSpotEnemy", "battleSpotEnemy").transform.position = at + Vector3.up * 5f;
		GameObject land = Make ("Land");
		land.layer = GroundLayer;
		land.transform.position = at + Vector3.down * 0.5f;
		land.AddComponent<BoxCollider> ().size = new Vector3 (200f, 1f, 200f);
	}
}
