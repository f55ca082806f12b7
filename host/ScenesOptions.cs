// The option screen's scene: the UI manager and the option screen (settings, profiles, partners, credits),
// which shows the how-to-play and trick-list prefabs over itself.
using UnityEngine;

public static partial class Scenes
{
	static partial void RegisterOptions()
	{
		Engine.Scenes["option_menu"] = delegate
		{
			new GameObject("UIManager", typeof(RRUIManager));
			new GameObject("OptionMenu", typeof(OptionMenuHandler));
		};
	}
}
