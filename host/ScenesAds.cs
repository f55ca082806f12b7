// The ad test screens' scenes: the AdServe menu with the AdServe event listener, the seven AdServe test
// screens it loads (AdServeDemoDMC1 holds AdServeDMC1UI ...; they use the ad system the menu made), and
// one scene for each Amazon test screen (AmazonAdDemoDMC1 holds AmazonAdUIDMC1 ...), which nothing loads
// by name.
using System;
using UnityEngine;

public static partial class Scenes
{
	static partial void RegisterAds()
	{
		Engine.Scenes["AdServeDemo"] = delegate
		{
			new GameObject("AdServeUIManager", typeof(AdServeUIManager));
			new GameObject("AdServeEventListener", typeof(AdServeEventListener));
		};
		foreach (string app in new[] { "DMC1", "DMC2", "SP1", "SP2", "HK", "DMSO", "TestApp" })
			AdScreen("AdServeDemo" + app, Type.GetType("AdServe" + app + "UI, Game", true));
		foreach (string app in new[] { "DMC1", "DMC2", "HK", "RenreNor", "TestApp" })
			AdScreen("AmazonAdDemo" + app, Type.GetType("AmazonAdUI" + app + ", Game", true));
	}

	static void AdScreen(string scene, Type screen)
	{
		Engine.Scenes[scene] = delegate { new GameObject(screen.Name, screen); };
	}
}
