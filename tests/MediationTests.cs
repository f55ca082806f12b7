/*
 * Drives the AdMediationDemo, AdServeDemo and intro scenes through scripted steps, then checks
 * what the mediation plug-in, the older MAdServe system and the log hold afterwards. Before each
 * test the ads are reset and WWW_REDIRECT points at a loopback status server, whose listener is
 * created once in the static fields on a port from FreePort. The server tests change AD_STATUS,
 * then pause and resume the scene so the ad system reads its status again. To make that read fail,
 * they point the redirect at a port where nothing listens.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Android;
using UnityEngine;
using Xunit;

// The mediation test screen (AdMediationDemo) and the mediation ad system behind it, with the ad-status
// server stand-in on a loopback port.
public class MediationTests : GameTest, IDisposable
{
	/// <summary>
	/// These are the environment variables the tests set; Dispose clears each one so a failing or
	/// old-system setting cannot carry into the next test.
	/// </summary>
	static readonly string[] Settings = { "ADS_FAIL", "DEVICE_SIZE", "AD_STATUS", "WWW_REDIRECT" };
	/// <summary>
	/// Static initialisers run in textual order, so the port is chosen before the listener that
	/// uses it; both are shared by every test of the class.
	/// </summary>
	static readonly int ServerPort = FreePort();
	static readonly HttpListener StatusServer = Server.Start(ServerPort);

	/// <summary>
	/// Runs before each test: the ads are reset first, then status requests go to the shared
	/// server, which a test may later repoint at another port.
	/// </summary>
	public MediationTests()
	{
		AdTests.ResetAds();
		Redirect(ServerPort);
	}

	/// <summary>
	/// Because the class lists IDisposable itself, the interface maps to this method even though
	/// new hides the base Dispose, so the variables are cleared and then the base clean-up runs.
	/// </summary>
	public new void Dispose()
	{
		foreach (string s in Settings) Environment.SetEnvironmentVariable(s, null);
		base.Dispose();
	}

	static void Set(string name, string value) { Environment.SetEnvironmentVariable(name, value); }
	static void Redirect(int port) { Set("WWW_REDIRECT", "http://127.0.0.1:" + port); }
	static RRAdSystem AdSystem { get { return RRAdSystem.INSTANCE; } }

	/// <summary>
	/// Each case lists its banners as button=expected-state pairs separated by semicolons; a phone
	/// offers two sizes, a tablet four.
	/// </summary>
	[Theory]
	[InlineData("phone", "320x50 Banner=YOUR_ADMOB_AD_UNIT_ID_320x50 320x50 top-left;300x250 Banner=YOUR_ADMOB_AD_UNIT_ID_320x250 300x250 centered with backdrop")]
	[InlineData("tablet", "320x50 Banner=YOUR_ADMOB_AD_UNIT_ID_TABLET_320x50 320x50 top-left;468x60 Banner=YOUR_ADMOB_AD_UNIT_ID_TABLET_468x60 468x60 top-left;"
		+ "728x90 Banner=YOUR_ADMOB_AD_UNIT_ID_TABLET_728x90 728x90 top-left;300x250 Banner=YOUR_ADMOB_AD_UNIT_ID_TABLET_320x250 300x250 centered with backdrop")]
	public void TheTestScreenInitialisesTheScreensBannersAndInterstitial(string device, string banners)
	{
		Set("DEVICE_SIZE", device);
		Run("scene AdMediationDemo", "wait 0.1", "click Set Test Devices");
		Assert.True(Logged("mediation plug-in: init YOUR_AD_UNIT_ID"));
		Assert.Equal(8, Android.RRAdNetworkMediation.Current.TestDevices.Length);
		// Targeting is set on the global-namespace class and read back from the Android plug-in,
		// so the values must pass through; the birthday comes back as day/month/year.
		global::RRAdNetworkMediation.setTagForChildDirectedTreatment(true);
		global::RRAdNetworkMediation.setBirthday(31, 12, 2001);
		global::RRAdNetworkMediation.setGender(eGenderType.Female);
		Assert.True(Android.RRAdNetworkMediation.Current.ChildDirected);
		Assert.Equal("31/12/2001", Android.RRAdNetworkMediation.Current.Birthday);
		Assert.Equal((int)eGenderType.Female, Android.RRAdNetworkMediation.Current.Gender);
		// Splitting on ';' and then '=' gives pairs such as {"320x50 Banner",
		// "YOUR_ADMOB_AD_UNIT_ID_320x50 320x50 top-left"}: the first part names the Create button,
		// the second is the banner the plug-in must then hold.
		foreach (string[] b in banners.Split(';').Select(b => b.Split('=')))
		{
			Run("click Create " + b[0], "wait 0.05");
			Assert.Equal(b[1], Android.RRAdNetworkMediation.Current.Banner);
			Run("click Destroy Banner");
			Assert.Null(Android.RRAdNetworkMediation.Current.Banner);
		}
		// The interstitial is requested, queried and displayed in one run; Escape must then
		// dismiss it and fire the dismissing event.
		Run("click Request Interstitial", "wait 0.05", "click Is Interstitial Ready?", "click Display Interstitial", "wait 0.05");
		Assert.True(Logged("is interstitial ready? True"));
		Assert.True(Android.RRAdNetworkMediation.Current.InterstitialShowing);
		Run("key Escape", "wait 0.05");
		Assert.False(Android.RRAdNetworkMediation.Current.InterstitialShowing);
		Assert.True(Logged("interstitialDismissingScreenEvent"));
	}

	[Fact]
	public void TheListenerLogsEveryEventUntilTheScreenIsLeft()
	{
		string t = UnityConstants.LOG_TAG;
		// Each pair is a message name sent to the manager object and the log line its listener
		// should write; the first five lines carry the log tag, the interstitial ones do not.
		string[][] events =
		{
			new[] { "onAdClosed", t + "adClosed" }, new[] { "onAdFailedToLoad", t + "no fill" }, new[] { "onAdLeftApplication", t + "ad Left Application" },
			new[] { "onAdOpened", t + "adClicked" }, new[] { "onAdLoaded", t + "ad Loaded Successfully" },
			new[] { "interstitialDismissingScreen", "interstitialDismissingScreenEvent" },
			new[] { "interstitialFailedToReceiveAd", "interstitialFailedToReceiveAdEvent: no fill" },
			new[] { "interstitialLeavingApplication", "interstitialLeavingApplicationEvent" },
			new[] { "interstitialPresentingScreen", "interstitialPresentingScreenEvent" }, new[] { "interstitialReceivedAd", "interstitialReceivedAdEvent" },
		};
		Run("scene AdMediationDemo", "wait 0.05");
		// Every message carries "no fill" as its argument, and only the two failure events echo
		// it.
		foreach (string[] e in events) UnityPlayer.UnitySendMessage("RRAdNetworkMediationManager", e[0], "no fill");
		Run("wait 0.05");
		foreach (string[] e in events) Assert.Contains(e[1], Engine.Log);
		Assert.Equal(2, Engine.Log.Count(l => l == "interstitialFailedToReceiveAdEvent: no fill")); // the ad system logs it too
		Run("scene AdServeDemo");
		// Only log lines written after AdServeDemo is loaded are searched, so an adClicked among
		// them would mean the listener still reacts once the screen is left.
		int lines = Engine.Log.Count;
		UnityPlayer.UnitySendMessage("RRAdNetworkMediationManager", "onAdOpened", "");
		Run("wait 0.05");
		Assert.DoesNotContain(t + "adClicked", Engine.Log.Skip(lines));
	}

	// ---- the ad system's status from the server, and its fallbacks ----

	[Fact]
	public void TheAdSystemFollowsTheServerStatusOnStartAndOnResume()
	{
		// The two-second wait lets the start-up status request reach the server; with AD_STATUS
		// unset, mediation shows the banner and MAdServe shows none.
		Run("scene AdMediationDemo", "wait 2", "click Simulate Banner", "wait 0.05");
		Assert.False(AdSystem.IsUsingOldSystem);
		Assert.Equal("YOUR_ADMOB_AD_UNIT_ID_320x50 320x50 top-left", Android.RRAdNetworkMediation.Current.Banner);
		Assert.Null(MAdServe.Current.Banner);
		Run("click Stop Banner", "pause");
		// The banner is stopped and the scene paused before AD_STATUS changes, so only the resume
		// can pick up the old status.
		Set("AD_STATUS", "old");
		Run("resume", "wait 2", "click Simulate Banner", "click Simulate Interestitial", "wait 0.05");
		Assert.True(AdSystem.IsUsingOldSystem);
		Assert.Null(Android.RRAdNetworkMediation.Current.Banner);
		Assert.Equal("YOUR_ADSERVE_ID_320x50 320x50 top-left", MAdServe.Current.Banner);
		Assert.True(MAdServe.Current.InterstitialLoaded);
		Run("click Display Interestitial(Simulation)");
		Assert.True(MAdServe.Current.InterstitialShowing);
	}

	[Fact]
	public void OnATabletAFailingMediationStepsDownEachSizeThenHandsTheBannerToTheOlderSystem()
	{
		Set("DEVICE_SIZE", "tablet");
		// With mediation failing on a tablet, the sizes are tried from 728x90 down to 320x50, and
		// then MAdServe gets the banner at the largest tablet size, 728x90.
		Set("ADS_FAIL", "mediation");
		Run("scene AdMediationDemo", "wait 2", "click Simulate Banner", "wait 2");
		foreach (string size in new[] { "TABLET_728x90 728x90", "TABLET_468x60 468x60", "TABLET_320x50 320x50" })
			Assert.True(Logged("mediation plug-in: no banner for YOUR_ADMOB_AD_UNIT_ID_" + size + " top-left"));
		Assert.Equal("YOUR_ADSERVE_ID_TABLET_728x90 728x90 top-left", MAdServe.Current.Banner);
	}

	[Fact]
	public void WithNoServerTheAdSystemKeepsTheStatusItHad()
	{
		// Nothing listens on this second free port, so the status request is refused, and the
		// status must stay on mediation.
		int closed = FreePort();
		Redirect(closed);
		Run("scene AdMediationDemo", "wait 2");
		Assert.True(Logged("Connection refused"));
		Assert.False(AdSystem.IsUsingOldSystem);
		// The old status is taken from the live server on one resume; a second resume against the
		// closed port must leave it in place.
		Set("AD_STATUS", "old");
		Redirect(ServerPort);
		Run("pause", "resume", "wait 2");
		Redirect(closed);
		Run("pause", "resume", "wait 2", "click Simulate Banner", "wait 0.05");
		Assert.True(AdSystem.IsUsingOldSystem);
		Assert.Equal("YOUR_ADSERVE_ID_320x50 320x50 top-left", MAdServe.Current.Banner);
	}

	// ---- the game's own banners, through the ad object the intro makes ----

	[Theory]
	[InlineData(AppType.Lite, "ID_AdSize_320x50 320x50 top-left")]
	[InlineData(AppType.Paid, null)]
	public void TheLiteGameShowsTheBannerOutOfTheMainMenuUntilARunStartsAndTheFullVersionAsksForNone(AppType app, string banner)
	{
		// The app type is stored before the intro runs; Lite gives a 320x50 banner on the options
		// screen, Paid gives none (null).
		PlayerPrefsExt.SetInt(CONST.KEY_APP_TYPE, (int)app);
		Run("scene RR_Intro", "wait 2", "tap OPTIONS", "wait 0.1");
		Assert.Equal(banner, Android.RRAdNetworkMediation.Current.Banner);
		// With LEVEL_1 set as the current scene, loading dummy_scene keeps the banner as it was;
		// only the UpArrow key afterwards clears it.
		PlayerPrefs.SetString(CONST.KEY_CURRENT_SCENE, CONST.LEVEL_1);
		Run("scene dummy_scene", "wait 0.5");
		Assert.Equal(banner, Android.RRAdNetworkMediation.Current.Banner);
		Run("key UpArrow", "wait 0.1");
		Assert.Null(Android.RRAdNetworkMediation.Current.Banner);
	}
}
