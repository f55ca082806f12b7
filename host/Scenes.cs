// The scene table: for each scene name the scripts load, the root objects and components the unwritten
// scene would hold, with the fields the editor would have set. Each part adds its scenes in its own file.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>The scene the game starts in.</summary>
	public const string Boot = "boot";

	public static void RegisterAll()
	{
		Engine.Scenes.Clear();
		Engine.Scenes[Boot] = BuildBoot;
		RegisterMenus();
		RegisterAds();
		RegisterOptions();
		RegisterRooms();
		RegisterShop();
		RegisterScores();
		RegisterGame();
		RegisterMediation();
	}
	static partial void RegisterMenus();
	static partial void RegisterAds();
	static partial void RegisterOptions();
	static partial void RegisterRooms();
	static partial void RegisterShop();
	static partial void RegisterScores();
	static partial void RegisterGame();
	static partial void RegisterMediation();

	// Waits for the expansion file; its downloader object holds the texture shown on resume.
	static void BuildBoot()
	{
		GameObject downloader = new GameObject("downloader", typeof(GUITexture));
		GameObject boot = new GameObject("DownloadObbExample");
		boot.SetActive(false);
		boot.AddComponent<DownloadObbExample>().downloader = downloader;
		boot.SetActive(true);
	}
}
