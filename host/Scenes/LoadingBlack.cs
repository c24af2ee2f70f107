using UnityEngine;

// "Loading_black": a black screen with "Loading ...", leaving for "SteamSaga_Test" on its first OnGUI.
public static class Scene_LoadingBlack
{
	public static void Build ()
	{
		Loading loading = Common.Make ("Loading").AddComponent<Loading> ();
		loading.textOPStyle = new GUIStyle ();
	}
}
