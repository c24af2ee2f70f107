using UnityEngine;

// "Loading_exit": "Losing contact with Cerulia ...", the booth text, then back to "OP Text".
public static class Scene_LoadingExit
{
	public static void Build ()
	{
		Loading_Exit loading = Common.Make ("Loading_Exit").AddComponent<Loading_Exit> ();
		loading.textOPStyle = new GUIStyle ();
	}
}
