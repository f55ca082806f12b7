/*
 * Checks the boot scene's handling of the expansion file: fetched after a wait when absent,
 * skipped when present, and the downloader texture that a pause and resume bring up.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
	[Fact]
	public void WaitsForTheExpansionFileThenLoadsTheIntro()
	{
		Program.Start();
		Run("wait 1");
		Assert.Equal(Scenes.Boot, Application.loadedLevelName);
		Assert.Null(GooglePlayDownloader.GetMainOBBPath(GooglePlayDownloader.GetExpansionFilePath()));
		Run("wait 1.5");
		Assert.NotNull(GooglePlayDownloader.GetMainOBBPath(GooglePlayDownloader.GetExpansionFilePath()));
		Assert.True(Logged("RR_Intro") || Logged("Localytics: StartingGame"));
	}

	[Fact]
	public void GoesStraightOnWhenTheFileIsPresent()
	{
		string folder = GooglePlayDownloader.GetExpansionFilePath();
		// Written into the OBB_PATH folder GameTest set, so the boot finds the file at once.
		File.WriteAllText(Path.Combine(folder, GooglePlayDownloader.MainFileName), "x");
		Program.Start();
		Assert.False(Logged("fetching"));
		Assert.True(Logged("RR_Intro") || Application.loadedLevelName == "RR_Intro");
	}

	[Fact]
	public void ResumeAfterAPauseFillsTheScreenWithTheDownloaderTexture()
	{
		Program.Start();
		GameObject downloader = GameObject.Find("downloader");
		Assert.Null(downloader);
		Run("pause", "resume");
		GUITexture texture = Find<GUITexture>("downloader");
		Assert.NotNull(texture);
		// An inset starting at minus half the screen size and spanning the full size centres the
		// texture over the whole screen.
		Assert.Equal(new Rect(-Screen.width / 2, -Screen.height / 2, Screen.width, Screen.height), texture.pixelInset);
	}
}
