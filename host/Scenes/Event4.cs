using UnityEngine;

// "Event4": event 4 (SceneDirector5Script), unfinished in the game: the party is placed on the ground around
// MarkerEventPosition4, after two seconds the others' emoticons appear and each offers its talk; the party menu
// (MenuInfo) is open. Nothing ends it. The missing overview would load this scene: what chapter 1 carries over is
// made here (Carried) when the run starts in it.
public static class Scene_Event4
{
	public static void Build ()
	{
		Vector3 at = Vector3.zero;
		// the talks had before this event: those of chapter 1 and the artifact event (its last indices are 5, the Healer's 6,
		// and 6 for its last word: the Bard's, or the Fighter's when the Bard plays)
		GameObject[] party = Carried.Party (at, 6);
		(party[3].tag == "Player" ? party[0] : party[3]).GetComponent<NPCClientSide> ().MarkDialogs (6, true);
		// the marker faces the way the director places the party (its "back"), so that the camera behind the player sees them
		GameObject marker = Common.Make ("MarkerEventPosition4");
		marker.transform.position = at;
		marker.transform.rotation = Quaternion.LookRotation (Vector3.back);
		Common.Filled (Common.Make ("SceneDirector5").AddComponent<SceneDirector5Script> ());
	}
}
