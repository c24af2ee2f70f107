using System.Linq;
using UnityEngine;

// "OpenEnvironment" (and its older name "SteamSaga_Test"): chapter 1, run by SceneDirector. The party wakes at the
// start (inside initConverseSphere), crosses the planes "1Plane" and "2Plane" toward the Gear (the artifact, inside
// gearSphere with the ArtifactTrigger), the river runs along the west side, the wolves' ambush is fought around
// MarkerBattlePosition1 (inside wolflingConverseSphere). Without a VarHolder the director plays the fighter.
public static class Scene_OpenEnvironment
{
	public static void Build ()
	{
		Common.GlobalAudio ();
		Vector3 start = new Vector3 (0f, 0f, 0f);
		GameObject[] party = Common.Party (start);
		GameObject[] emoticons = Common.Emoticons (party);
		Common.FollowCamera (start);
		Common.SidebarText ();
		Common.MenuInfo ();
		Common.TextureTools ();

		Vector3 battleAt = new Vector3 (2f, 0f, 44f);
		Common.Make ("MarkerBattlePosition1").transform.position = battleAt;
		Common.BattleRig (battleAt);
		GameObject[] wolves = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			wolves[i] = Common.Body ("Wolf" + (i + 1), "eWolf" + (i + 1), battleAt + new Vector3 (3f * i - 3f, 0f, 4f));
			wolves[i].AddComponent<NPCClientSide> ();
		}
		// the turn order shows each battler's icon
		Common.BattleIcons (party.Concat (wolves));
		foreach (string name in new string[] { "MemoryEnvironment", "ordinaryman", "ordinaryman 2" }) {
			GameObject go = Common.Make (name);
			go.transform.position = new Vector3 (0f, 0f, -80f);
			go.AddComponent<MeshRenderer> ();
		}

		GameObject gear = Common.Make ("Gear");
		gear.transform.position = new Vector3 (2f, 0.5f, 38f);
		gear.AddComponent<MeshRenderer> ();
		GameObject gearSphere = Trigger ("gearSphere", gear.transform.position, new Vector3 (3f, 3f, 3f));
		gearSphere.AddComponent<ArtifactTrigger> ();
		GameObject initSphere = Trigger ("initConverseSphere", start + new Vector3 (2f, 0f, 0f), new Vector3 (14f, 4f, 14f));
		initSphere.AddComponent<LeavesConverseScript> ();
		GameObject wolflingSphere = Trigger ("wolflingConverseSphere", battleAt, new Vector3 (16f, 4f, 16f));
		wolflingSphere.AddComponent<LeavesConverseScript2> ();
		Trigger ("Plane1", new Vector3 (0f, 0f, 14f), new Vector3 (60f, 4f, 0.5f), "1Plane").AddComponent<PlaneTrigger> ();
		Trigger ("Plane2", new Vector3 (0f, 0f, 28f), new Vector3 (60f, 4f, 0.5f), "2Plane").AddComponent<PlaneTrigger> ();
		GameObject river = Common.Make ("River");
		river.transform.position = new Vector3 (-20f, 0f, 20f);
		river.AddComponent<BoxCollider> ().size = new Vector3 (4f, 1f, 80f);
		river.AddComponent<RiverTrigger> ();

		GameObject testData = Common.Make ("VarHolder2");
		testData.AddComponent<TestDataStorage> ();

		GameObject go2 = Common.Make ("SceneDirector");
		SceneDirector director = Common.Filled (go2.AddComponent<SceneDirector> ());
		director.Fighter = party[0];
		director.Healer = party[1];
		director.Thief = party[2];
		director.Bard = party[3];
		director.FighterEmoticon = emoticons[0];
		director.HealerEmoticon = emoticons[1];
		director.ThiefEmoticon = emoticons[2];
		director.BardEmoticon = emoticons[3];
		director.Wolf1 = wolves[0];
		director.Wolf2 = wolves[1];
		director.Wolf3 = wolves[2];
		director.Gear = gear;
		director.gearSphere = gearSphere;
		director.initConverseSphere = initSphere;
		director.wolflingConverseSphere = wolflingSphere;
		director.testData = testData;
		go2.AddComponent<GetSave> ();
	}

	// a trigger volume (on layer 2, Ignore Raycast, so that mouse clicks pass through it)
	static GameObject Trigger (string name, Vector3 position, Vector3 size, string tag = null)
	{
		GameObject go = Common.Make (name, tag);
		go.layer = 2;
		go.transform.position = position;
		BoxCollider box = go.AddComponent<BoxCollider> ();
		box.size = size;
		box.isTrigger = true;
		return go;
	}
}
