using System.Linq;
using UnityEngine;

// "Brigands": the brigand encounter (SceneDirector2Script with GetBattleOMAssets). The battle against "The Blank"
// and "Benny the Blank" starts at once at MarkerBattlePosition2; after the victory the camera settles behind the
// player, the overview art fades in and "OverviewMode" is loaded. The missing overview would load this scene: what
// chapter 1 carries over (the party, the two "ordinaryman" brigands it hid, VarHolder, emoticons, sidebar, menu,
// the battle's pictures) is made here when the run starts in it.
public static class Scene_Brigands
{
	public static void Build ()
	{
		Vector3 at = new Vector3 (20f, 0f, 40f);
		// chapter 1 keeps the brigands hidden in its scene; GetSave gives them their values with the party's
		GameObject[] brigands = { Common.Body ("ordinaryman", "ePlainMan1", at + new Vector3 (-3.75f, 0f, 3.75f)), Common.Body ("ordinaryman 2", "ePlainMan2", at + new Vector3 (5.25f, 0f, 3.75f)) };
		foreach (GameObject brigand in brigands)
			brigand.AddComponent<NPCClientSide> ().enabled = false;
		GameObject[] party = Carried.Party (at, 3);
		Common.TextureTools ();
		// the turn order shows each battler's icon
		Common.BattleIcons (party.Concat (brigands));

		Common.Make ("MarkerBattlePosition2").transform.position = at;
		GameObject director = Common.Make ("SceneDirector2");
		director.AddComponent<GetBattleOMAssets> ();
		Common.Filled (director.AddComponent<SceneDirector2Script> ());
	}
}
