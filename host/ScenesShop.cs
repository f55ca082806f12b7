// The purchase screens' scenes: the skate shop (opened from the main menu and the rooms), the upgrade to
// the full version, and the track selection with the voice-over player its Continue speaks through.
using UnityEngine;

public static partial class Scenes
{
	static partial void RegisterShop()
	{
		Engine.Scenes["skate_shop"] = delegate { ShopScreen("SkateShop", typeof(SkateShopHandler)); };
		Engine.Scenes["upgrade"] = delegate { ShopScreen("Upgrade", typeof(UpgradeHandler)); };
		Engine.Scenes["track_selection"] = delegate
		{
			new GameObject("VoiceOver", typeof(AudioSource), typeof(SkatingVoiceOverHandler));
			ShopScreen("TrackSelection", typeof(TrackSelectionHandler));
		};
	}

	static void ShopScreen(string name, System.Type screen)
	{
		new GameObject("UIManager", typeof(RRUIManager));
		new GameObject(name, screen);
	}
}
