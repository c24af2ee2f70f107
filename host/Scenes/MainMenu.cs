using UnityEngine;

// The title art: MainMenu draws its picture centred at two thirds of its size. Nothing leads on from it.
public static class Scene_MainMenu
{
	public static void Build ()
	{
		MainMenu menu = Common.Make ("MainMenu").AddComponent<MainMenu> ();
		menu.mainMenuBG = Common.Picture ("mainMenuBG", 1500, 900);
	}
}
