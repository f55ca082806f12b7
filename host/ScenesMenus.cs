// The menu scenes: the intro (with the objects kept for the whole run: UI sounds, the pad, the loading
// screen shown until the main menu is up), the main menu (where the licence check starts) and the dummy
// scene that shows the loading screen while it loads the scene named in KEY_CURRENT_SCENE. The setting
// CHECK_LICENSE=on turns on the game's licence switch (CONST.CHECK_LICENSE, off as declared).
using UnityEngine;

public static partial class Scenes
{
	static partial void RegisterMenus()
	{
		Engine.Scenes["RR_Intro"] = BuildIntro;
		Engine.Scenes["main_menu"] = BuildMainMenu;
		Engine.Scenes["dummy_scene"] = BuildDummyScene;
	}

	static void BuildIntro()
	{
		new GameObject("UISoundController", typeof(UISoundController));
		new GameObject("RRXperiaController", typeof(RRXperiaController));
		new GameObject("UIManager", typeof(RRUIManager));
		new GameObject("LoadingScreen", typeof(LoadingScreenHandler));
		new GameObject("RRIntroController", typeof(RRIntroController));
	}

	static void BuildMainMenu()
	{
		CONST.CHECK_LICENSE = Settings.Get("CHECK_LICENSE", "off") == "on";
		new GameObject("UIManager", typeof(RRUIManager));
		new GameObject("LicenseChecker", typeof(LicenseChecker));
		new GameObject("MainMenu", typeof(MainMenuHandler));
	}

	static void BuildDummyScene()
	{
		new GameObject("LoadingScreen", typeof(LoadingScreenHandler));
		new GameObject("DummyLoader", typeof(DummyLoader));
	}
}
