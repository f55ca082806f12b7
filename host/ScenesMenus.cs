// The menu scenes: the intro (with the objects kept for the whole run: UI sounds, the pad, the loading
// screen shown until the main menu is up, the ad system), the main menu (where the licence check starts)
// and the dummy scene that shows the loading screen while it loads the scene named in KEY_CURRENT_SCENE.
// The setting CHECK_LICENSE=on turns on the game's licence switch (CONST.CHECK_LICENSE, off as declared).
using System;
using System.Collections.Generic;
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
		if (RRAdSystem.INSTANCE == null) BuildAdSystem();
	}

	// The game's ad object, made once and kept by the systems themselves: the ad system, which asks the
	// ad-status server, and the older system it hands calls to, set up as the mediation test screen sets them
	// up. The real ids are not in the code: each placement gets a placeholder named after it.
	static void BuildAdSystem()
	{
		GameObject ads = new GameObject("AdSystem");
		RRAdSystem adSystem = ads.AddComponent<RRAndroidAdSystem>();
		adSystem.InitServerInfo("http://ads.example/ads/md.admob_status.php?pub=LITE_GAME_PUB_ID");
		adSystem.Initialize("PUBLISHER_ID", PlaceholderIds<ePlacementId>());
		ads.AddComponent<RRAndroidAdSystemOld>().Initialize("http://ads.example/ads/md.request.php", PlaceholderIds<ePlacementIdOld>());
	}

	static Dictionary<T, string> PlaceholderIds<T>() where T : struct, Enum
	{
		Dictionary<T, string> ids = new Dictionary<T, string>();
		foreach (T placement in Enum.GetValues<T>()) ids[placement] = "ID_" + placement;
		return ids;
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
