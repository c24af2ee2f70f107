using System;
using System.Collections.Generic;
using UnityEngine;

// The scenes the host can build, by the name the game loads them with. One builder per file in Scenes/.
public static class Scenes
{
	static readonly Dictionary<string, Action> Builders = new Dictionary<string, Action> {
		{ "MainMenu", Scene_MainMenu.Build },
		{ "OP Text", Scene_OPText.Build },
		{ "OP Text 2", Scene_OPText2.Build },
		{ "Loading_black", Scene_LoadingBlack.Build },
		{ "Loading_exit", Scene_LoadingExit.Build },
		{ "OpenEnvironment", Scene_OpenEnvironment.Build },
		{ "SteamSaga_Test", Scene_OpenEnvironment.Build },
		{ "ArtifactEvent", Scene_ArtifactEvent.Build },
		{ "Event4", Scene_Event4.Build },
		{ "Brigands", Scene_Brigands.Build },
	};

	public static IEnumerable<string> Names () { return Builders.Keys; }

	// builds the named scene; false (and a line saying why) when there is none
	public static bool Build (string name)
	{
		Action build;
		if (Builders.TryGetValue (name, out build)) {
			build ();
			return true;
		}
		if (name == "OverviewMode")
			Engine.Log ("OverviewMode has no script in this code: the run ends here.");
		else
			Engine.Log ("The scene \"" + name + "\" is not built by this host yet: the run ends here.");
		return false;
	}
}
