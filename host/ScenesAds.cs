// The ad test screens' scenes: the AdServe menu with the AdServe event listener, the seven AdServe test
// screens it loads (they use the ad system the menu made), and one scene for each Amazon test screen,
// which nothing loads by name.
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
		AdScreen("AdServeDemoDMC1", typeof(AdServeDMC1UI));
		AdScreen("AdServeDemoDMC2", typeof(AdServeDMC2UI));
		AdScreen("AdServeDemoSP1", typeof(AdServeSP1UI));
		AdScreen("AdServeDemoSP2", typeof(AdServeSP2UI));
		AdScreen("AdServeDemoHK", typeof(AdServeHKUI));
		AdScreen("AdServeDemoDMSO", typeof(AdServeDMSOUI));
		AdScreen("AdServeDemoTestApp", typeof(AdServeTestAppUI));
		AdScreen("AmazonAdDemoDMC1", typeof(AmazonAdUIDMC1));
		AdScreen("AmazonAdDemoDMC2", typeof(AmazonAdUIDMC2));
		AdScreen("AmazonAdDemoHK", typeof(AmazonAdUIHK));
		AdScreen("AmazonAdDemoRenreNor", typeof(AmazonAdUIRenreNor));
		AdScreen("AmazonAdDemoTestApp", typeof(AmazonAdUITestApp));
	}

	static void AdScreen(string scene, Type screen)
	{
		Engine.Scenes[scene] = delegate { new GameObject(screen.Name, screen); };
	}
}
