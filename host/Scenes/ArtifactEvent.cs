using UnityEngine;

// "ArtifactEvent": the artifact and memory event (SceneDirector3Script, then SceneDirector4Script on the same
// object). The party stands at MarkerEventPosition2 with the artifact ahead (inside artifactSphere with the
// ArtifactTrigger); touching it shows its picture, the camera moves to MarkerMemoryPosition1 and the memory fades
// in; in the memory (MarkerMemEnvirons) Evadne walks up and talks with the player; back at MarkerEventPosition3 the
// party has its last words, the overview art fades in and "OverviewMode" is loaded. The missing overview would load
// this scene: what chapter 1 carries over is made here (Carried) when the run starts in it.
public static class Scene_ArtifactEvent
{
	public static void Build ()
	{
		Vector3 at = Vector3.zero;
		// the memory: behind the party in the same scene, hidden until the fade (chapter 1 hid it); Evadne is made
		// before the party so that GetSave gives her record with theirs ("dummy evadne": one conversation)
		Vector3 memory = at + new Vector3 (0f, 0f, -60f);
		Common.Make ("MarkerMemEnvirons").transform.position = memory;
		GameObject environment = Common.Make ("MemoryEnvironment");
		environment.transform.position = memory;
		environment.AddComponent<MeshRenderer> ().enabled = false;
		GameObject evadne = Common.Body ("Evadne", "dEvadne", memory + new Vector3 (0f, 0f, 8f));
		evadne.transform.rotation = Quaternion.LookRotation (Vector3.back);
		NPCClientSide evadneTalk = evadne.AddComponent<NPCClientSide> ();
		GameObject evadneIcon = Common.Make ("EvadneEmoticon");
		evadneIcon.AddComponent<MeshRenderer> ();
		evadneIcon.AddComponent<BoxCollider> ().size = new Vector3 (0.6f, 0.6f, 0.6f);
		Common.Filled (evadneIcon.AddComponent<EmoticonController> ()).myNPC = evadne;
		evadneTalk.myEmoticon = evadneIcon;

		// the talks had before this event: the director's first talks are index 3 (the Healer's 4)
		Carried.Party (at, 3);

		Common.Make ("MarkerEventPosition2").transform.position = at;
		Common.Make ("MarkerEventPosition3").transform.position = at + new Vector3 (0f, 0f, 2f);
		GameObject memoryCam = Common.Make ("MarkerMemoryPosition1");
		memoryCam.transform.position = at + new Vector3 (0f, 3f, 2f);
		memoryCam.transform.LookAt (at + new Vector3 (0f, 0.5f, 6f));
		GameObject artifact = Common.Make ("Artifact");
		artifact.transform.position = at + new Vector3 (0f, 0.5f, 6f);
		artifact.AddComponent<MeshRenderer> ();
		GameObject sphere = Common.Make ("artifactSphere");
		sphere.layer = 2;
		sphere.transform.position = artifact.transform.position;
		BoxCollider box = sphere.AddComponent<BoxCollider> ();
		box.size = new Vector3 (3f, 3f, 3f);
		box.isTrigger = true;
		sphere.AddComponent<ArtifactTrigger> ();

		GameObject director = Common.Make ("SceneDirector3");
		Common.Filled (director.AddComponent<SceneDirector3Script> ()).noiseBG = Common.Picture ("noiseBG", 2048, 1024);
		Common.Filled (director.AddComponent<SceneDirector4Script> ());
		Common.Filled (director.AddComponent<TextureText> ()).textures[1] = Common.Picture ("artifact", 600, 400);
	}
}

// What chapter 1 hands on to the scenes the missing overview loads, made when a run starts in such a scene (kept
// ones are reused as they are): VarHolder (class, camera), GlobalAudio, the follow camera, SidebarText, MenuInfo, the
// four emoticons, and the party as SceneDirector.Awake sets it up for the class (the fighter when no class was
// chosen): the player tagged "Player" with its components on and its record, the others' NPCClientSide on with
// GetSave's values, and the first talks marked as had.
public static class Carried
{
	static readonly string[] Classes = { "fighter", "healer", "thief", "bard" };

	// talksHad: how many of each party member's conversations were had (the Healer, or the Fighter when the
	// Healer plays, one more: the directors give that member the next index)
	public static GameObject[] Party (Vector3 at, int talksHad)
	{
		Persistence vars = Common.VarHolder ();
		Common.GlobalAudio ();
		Camera cam = Common.FollowCamera (at);
		vars.myCamera = cam.gameObject;
		Common.SidebarText ();
		Common.MenuInfo ();
		GameObject[] party = Common.Party (at + new Vector3 (0f, 0f, -3f));
		Common.Emoticons (party);
		// the player's battle components look up the battle objects when they start; its "Land" is the ground
		// the directors place the party on (their rays look down for it)
		Common.BattleRig (at);
		if (GameObject.FindWithTag ("Player") != null)
			return party;

		int chosen = System.Array.IndexOf (Classes, vars.myClass);
		if (chosen < 0)
			chosen = 0;
		GameObject player = party[chosen];
		player.tag = "Player";
		foreach (MonoBehaviour mb in new MonoBehaviour[] { player.GetComponent<CollidePlayer> (), player.GetComponent<BotControlScript> (), player.GetComponent<NonUnityControls> (), player.GetComponent<DrawBattleIcons> (), player.GetComponent<DrawDialogue> (), player.GetComponent<SpellList> (), player.GetComponent<ItemList> (), player.GetComponent<KeepStill> (), player.GetComponent<BattleClass> () })
			mb.enabled = true;
		player.GetComponent<CollidePlayer> ().playerInfo = PlayerInfo (chosen);
		foreach (GameObject member in party)
			if (member != player)
				member.GetComponent<NPCClientSide> ().enabled = true;
		Common.Make ("Saved").AddComponent<GetSave> ().InitSavedValues ();
		cam.GetComponent<ThirdPersonCamera> ().ChangeStandardPos (Classes[chosen]);
		player.GetComponent<BotControlScript> ().enabled = false;

		GameObject healerSlot = chosen == 1 ? party[0] : party[1];
		foreach (GameObject member in party) {
			if (member == player)
				continue;
			int[] had = member.GetComponent<NPCClientSide> ().charInfo.convsHad;
			for (int i = 0; i < talksHad + (member == healerSlot ? 1 : 0) && i < had.Length; i++)
				had[i] = 1;
		}
		return party;
	}

	// the player's record as SceneDirector.Awake makes it for each class
	static CharacterInfo PlayerInfo (int chosen)
	{
		int[][] stats = { new int[] { 75, 65, 40, 50, 40 }, new int[] { 50, 70, 55, 50, 70 }, new int[] { 50, 60, 70, 60, 40 }, new int[] { 45, 60, 70, 50, 40 } };
		string[][] weapons = { new string[] { "bare hands", "anchor" }, new string[] { "bare hands" }, new string[] { "bare hands", "hooks" }, new string[] { "bare hands", "hang" } };
		int[][] damage = { new int[] { 10, 25 }, new int[] { 10 }, new int[] { 10, 20 }, new int[] { 10, 20 } };
		int[][] range = { new int[] { 1, 2 }, new int[] { 1 }, new int[] { 1, 1 }, new int[] { 1, 1 } };
		string[][] spells = { new string[] { "Burden", "Strength" }, new string[] { "Small Heal", "Poison", "Antidote", "Sedate", "Resuscitate" }, new string[] { "Borrow", "Speed" }, new string[] { "Amplify", "Harmony", "Cumbustible Tango", "Radiant Operata" } };
		string[] initPoints = { "B1", "F1", "D1", "H1" };
		int[] s = stats[chosen];
		CharacterInfo info = new CharacterInfo ();
		info.ChangeName ("Player");
		info.ChangeTag ("Player");
		info.ChangeStrength (s[0]);
		info.ChangeDiscipline (s[1]);
		info.ChangeAgility (s[2]);
		info.ChangeSpeed (s[3]);
		info.ChangemStamina (s[4]);
		info.ChangeNmlStrength (s[0]);
		info.ChangeNmlDiscipline (s[1]);
		info.ChangeNmlAgility (s[2]);
		info.ChangeNmlSpeed (s[3]);
		info.ChangeNmlMStamina (s[4]);
		info.ChangeCurrentHP (chosen == 0 ? 100 : info.CalculateMaxHP ());
		info.ChangeMaxHP (info.CalculateMaxHP ());
		info.ChangeCurrentMP (info.CalculateMaxMP ());
		info.ChangeMaxMP (info.CalculateMaxMP ());
		info.ChangeMaxResist (info.CalculateMaxResist ());
		info.ChangeMaxMovePoints (2);
		info.ChangeCurrentMovePoints (2);
		info.ChangeBattleInitPoint (initPoints[chosen]);
		if (chosen >= 2)
			info.ChangeInParty (true);
		string[] effects = new string[weapons[chosen].Length];
		for (int i = 0; i < effects.Length; i++)
			effects[i] = "none";
		info.WeaponsArray (weapons[chosen].Length, weapons[chosen], damage[chosen], range[chosen], effects);
		info.SetEquippedWeapon (weapons[chosen].Length - 1);
		info.availableSpells.AddRange (spells[chosen]);
		info.availableItems.AddRange (new string[] { "Healing Potion", "Healing Potion", "Antidote Potion", "Antidote Potion" });
		return info;
	}
}
