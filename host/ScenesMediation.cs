// The mediation ad system's test screen, which nothing loads by name: the plug-in's set-up (testSceneManager),
// the screen that makes both ad systems on its own object (testSceneUIManager) and the mediation event
// listener, each on its own object. The ad system asks the ad-status server (WWW_REDIRECT) on start.
using UnityEngine;

public static partial class Scenes
{
	static partial void RegisterMediation()
	{
		Engine.Scenes["AdMediationDemo"] = delegate
		{
			new GameObject("testSceneManager", typeof(testSceneManager));
			new GameObject("testSceneUIManager", typeof(testSceneUIManager));
			new GameObject("RRAdNetworkMediationEventListener", typeof(RRAdNetworkMediationEventListener));
		};
	}
}
