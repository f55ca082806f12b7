/*
 * Drives the ad demo screens and the older ad system's fallback chain through host commands, then
 * checks what the ad plug-ins expose (MAdServe.Current, AdMobAndroid.State,
 * Android.RRAmazonAd.Current) and the engine log. DEVICE_SIZE picks phone or tablet, ADS_FAIL
 * lists, comma-separated, the networks a test expects to fail, and DEVICE_IMEI feeds the device
 * identifier. Plug-ins, managers and their static events outlive a test, so the constructor runs
 * ResetAds before any scene loads and Dispose clears the settings again.
 */
using System;
using System.Linq;
using System.Reflection;
using Android;
using UnityEngine;
using Xunit;

public class AdTests : GameTest, IDisposable
{
	/// <summary>
	/// The managers whose static delegate fields ResetAds empties and which it then initialises
	/// again; RRAndroidAdSystemOld only has its delegates emptied.
	/// </summary>
	static readonly Type[] Managers = { typeof(AdServeAndroidManager), typeof(AdMobAndroidManager), typeof(RRAmazonAdManager), typeof(RRAdNetworkMediationManager) };
	/// <summary>
	/// Every setting a test here may set; Clear removes each, so one test's failures or device size
	/// never reach the next.
	/// </summary>
	static readonly string[] AdSettings = { "ADS_FAIL", "DEVICE_SIZE", "DEVICE_IMEI" };

	// The plug-ins and their managers live as long as the app: a test starts them afresh.
	public AdTests() { ResetAds(); }

	/// <summary>
	/// The order matters: settings are removed first, then every non-public static field of
	/// delegate type, which includes the backing field of a field-like static event, is set to null
	/// so handlers added by an earlier test's objects or lambdas stop firing, and only after that
	/// are the managers initialised.
	/// </summary>
	internal static void ResetAds()
	{
		Clear();
		AdPlugin.ResetAll();
		// A static flag that survives between tests, so it is put back to true before each one.
		AdServeAndroidManager.eventFireEnabled = true;
		foreach (Type t in Managers.Concat(new[] { typeof(RRAndroidAdSystemOld) }))
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.NonPublic).Where(f => typeof(Delegate).IsAssignableFrom(f.FieldType)))
				f.SetValue(null, null);
		foreach (Type t in Managers) AbstractManager.initialize(t);
	}

	/// <summary>
	/// new hides GameTest.Dispose, and because AdTests names IDisposable again, the interface map
	/// points at this method: the runner's Dispose clears the ad settings and then runs the base
	/// clean-up.
	/// </summary>
	public new void Dispose()
	{
		Clear();
		base.Dispose();
	}

	static void Clear() { foreach (string s in AdSettings) Environment.SetEnvironmentVariable(s, null); }
	static void Set(string name, string value) { Environment.SetEnvironmentVariable(name, value); }
	/// <summary>
	/// Counts log lines equal to the text, unlike Logged, which matches any line containing it; an
	/// exact count of 1 is how a test shows a step happened once and not again.
	/// </summary>
	static int Count(string line) { return Engine.Log.Count(l => l == line); }

	[Fact]
	public void TheMenuOpensEachTestScreenAndEachReturnsToIt()
	{
		// Each app name is both a menu button and the suffix of the scene it loads, e.g. DMC1
		// loads AdServeDemoDMC1.
		Run("scene AdServeDemo");
		foreach (string app in new[] { "DMC1", "DMC2", "SP1", "SP2", "HK", "DMSO", "TestApp" })
		{
			Run("click " + app);
			Assert.Equal("AdServeDemo" + app, Application.loadedLevelName);
			Assert.Contains("[Simulate Banner]", Program.Show());
			Run("click Back");
			Assert.Equal("AdServeDemo", Application.loadedLevelName);
		}
	}

	[Fact]
	public void AScreenShowsAndHidesABannerThroughTheOlderSystemAndTheListenerLogsIt()
	{
		// The plug-in records a banner as unit id, size and placement; stopping the simulation
		// sets it back to null.
		Run("scene AdServeDemo", "click SP1", "click Simulate Banner", "wait 0.1");
		Assert.Equal("YOUR_ADSERVE_320x50_ID 320x50 top-left", MAdServe.Current.Banner);
		Assert.Equal(2, Count("adLoadSucceeded"));
		Assert.DoesNotContain("[468x60]", Program.Show());
		Run("click Stop Banner Simulation", "wait 0.1");
		Assert.Null(MAdServe.Current.Banner);
	}

	[Fact]
	public void AScreenRequestsShowsAndHidesAFullScreenAd()
	{
		// Show is clicked before Request, yet the ad ends up showing once it loads; later a
		// request without a show only loads it, leaving adShown at 2, and the next show adds two
		// adShown lines, so 2 becomes 4.
		Run("scene AdServeDemo", "click DMC2", "click Show Full Screen", "click Request Full Screen", "wait 0.1");
		Assert.True(MAdServe.Current.InterstitialShowing);
		Assert.Equal(2, Count("adShown"));
		Run("click Destroy Full Screen", "click Request Full Screen", "wait 0.1");
		Assert.True(MAdServe.Current.InterstitialLoaded);
		Assert.Equal(2, Count("adShown"));
		Run("click Show Full Screen", "wait 0.1");
		Assert.False(MAdServe.Current.InterstitialLoaded);
		Assert.Equal(4, Count("adShown"));
	}

	[Fact]
	public void ATabletScreenCreatesEachNativeBannerSizeWithoutEvents()
	{
		Set("DEVICE_SIZE", "tablet");
		Run("scene AdServeDemo", "click HK");
		// Button label and the banner it should create: both 320x250 buttons create a 300x250
		// centred banner, each with its own unit id.
		string[][] sizes =
		{
			new[] { "320x50", "YOUR_ADSERVE_320x50_ID 320x50 top-left" },
			new[] { "Phone_320x250", "YOUR_ADSERVE_320x250_ID 300x250 centered" },
			new[] { "Tablet_320x250", "YOUR_ADSERVE_TABLET_320x250_ID 300x250 centered" },
			new[] { "468x60", "YOUR_ADSERVE_TABLET_468x60_ID 468x60 top-left" },
			new[] { "728x90", "YOUR_ADSERVE_TABLET_728x90_ID 728x90 top-left" },
		};
		foreach (string[] s in sizes)
		{
			Run("click " + s[0]);
			Assert.Equal(s[1], MAdServe.Current.Banner);
		}
		Run("click Full Screen", "wait 0.1");
		Assert.True(MAdServe.Current.InterstitialLoaded);
		// The full-screen ad loaded, yet no adLoadSucceeded line appears: this screen's ads raise
		// no events.
		Assert.Equal(0, Count("adLoadSucceeded"));
		Run("click Destroy Banner");
		Assert.Null(MAdServe.Current.Banner);
	}

	[Fact]
	public void AnAmazonScreenInitialisesInTestModeCreatesEachSizeAndShowsAnInterstitial()
	{
		Run("scene AmazonAdDemoTestApp", "click Initialize");
		Assert.Equal("YOUR_AMAZON_APP_KEY", Android.RRAmazonAd.Current.Key);
		Assert.True(Android.RRAmazonAd.Current.TestMode);
		foreach (string size in new[] { "300x50", "320x50", "300x250", "600x90", "728x90", "1024x50" })
		{
			Run("click Create " + size + " Banner");
			Assert.Equal(size + (size == "300x250" ? " centered" : " top-left"), Android.RRAmazonAd.Current.Banner);
		}
		Run("click Destroy Banner");
		Assert.Null(Android.RRAmazonAd.Current.Banner);
		Run("click Reuest Intrestitial", "click Display Intrestitial");
		Assert.True(Android.RRAmazonAd.Current.InterstitialShowing);
		Run("click Back");
		Assert.Equal("AdServeDemo", Application.loadedLevelName);
	}

	[Fact]
	public void AnAmazonInterstitialThatOpensRaisesTheOpenEvent()
	{
		int opened = 0;
		// A static event emptied by ResetAds before this test, so the count reflects only this
		// display.
		RRAmazonAdManager.interstitialOpenEvent += () => opened++;
		Run("scene AmazonAdDemoTestApp", "click Initialize", "click Reuest Intrestitial", "click Display Intrestitial", "wait 0.05");
		Assert.Equal(1, opened);
	}

	[Fact]
	public void DeviceIdentifierComesFromTheDeviceInfoPlugin()
	{
		Set("DEVICE_IMEI", "490154203237518");
		Assert.Equal("490154203237518", Utils.GetUUID());
	}

	// ---- the older ad system's fallbacks ----

	[Fact]
	public void WhenAdServeFailsTheBannerComesFromAdMob()
	{
		Set("ADS_FAIL", "adserve");
		// With AdServe failing, the banner lands on AdMob as phone320x50 at TopLeft, and
		// receivedAdEvent is logged exactly once.
		Run("scene AdServeDemo", "click DMC1", "click Simulate Banner", "wait 0.1");
		Assert.Null(MAdServe.Current.Banner);
		Assert.Equal("phone320x50 TopLeft", AdMobAndroid.State.Banner);
		Assert.Equal(1, Count("receivedAdEvent"));
	}

	[Fact]
	public void OnATabletAdServeStepsDownEachSizeBeforeAdMobGetsTheLeaderboard()
	{
		Set("DEVICE_SIZE", "tablet");
		Set("ADS_FAIL", "adserve");
		// On a tablet AdServe is tried at 728x90, then 468x60, then 320x50, each logging a
		// failure, before AdMob receives the 728x90 tablet leaderboard.
		Run("scene AdServeDemo", "click DMC1", "click Simulate Banner", "wait 0.1");
		Assert.True(Logged("no banner for YOUR_ADSERVE_ID_TABLET_728x90 728x90"));
		Assert.True(Logged("no banner for YOUR_ADSERVE_ID_TABLET_468x60 468x60"));
		Assert.True(Logged("no banner for YOUR_ADSERVE_ID_320x50 320x50"));
		Assert.Equal("tablet728x90 TopLeft", AdMobAndroid.State.Banner);
	}

	[Fact]
	public void WhenAdServeAndAdMobFailTheBannerComesFromAmazon()
	{
		Set("ADS_FAIL", "adserve,admob");
		Run("scene AdServeDemo", "click DMC1", "click Simulate Banner", "wait 0.1");
		Assert.Equal("YOUR_AMAZON_APP_KEY", Android.RRAmazonAd.Current.Key);
		Assert.False(Android.RRAmazonAd.Current.TestMode);
		Assert.Equal("320x50 top-left", Android.RRAmazonAd.Current.Banner);
	}

	[Fact]
	public void WhenAllFailOnATabletAmazonRetriesOnceSmallerThenStops()
	{
		Set("DEVICE_SIZE", "tablet");
		Set("ADS_FAIL", "adserve,admob,amazon");
		// After Amazon's 728x90 and one smaller 600x90 try, nothing restarts the chain: within
		// half a second AdServe's first size is asked for exactly once and no Amazon banner
		// remains.
		Run("scene AdServeDemo", "click DMC1", "click Simulate Banner", "wait 0.5");
		Assert.Equal(1, Count("amazon plug-in: no banner for 728x90 top-left"));
		Assert.Equal(1, Count("amazon plug-in: no banner for 600x90 top-left"));
		Assert.Equal(1, Count("adserve plug-in: no banner for YOUR_ADSERVE_ID_TABLET_728x90 728x90 top-left"));
		Assert.Null(Android.RRAmazonAd.Current.Banner);
	}

	[Theory]
	[InlineData("adserve", "admob plug-in: banner tablet300x250 TopLeft")]
	[InlineData("adserve,admob", "amazon plug-in: banner 300x250 top-left")]
	public void AMediumRectangleAfterABannerFallsBackToMediumRectangles(string failing, string medium)
	{
		Set("ADS_FAIL", failing);
		Run("scene AdServeDemo", "click DMC1", "click Simulate Banner", "wait 0.1");
		// The medium-rectangle request goes straight to the older system's instance once the
		// banner chain has settled; the logged line shows which network served the 300x250.
		RRAdSystemOld.INSTANCE.RequestFullScreenAd(true);
		Run("wait 0.2");
		Assert.True(Logged(medium));
	}

	[Fact]
	public void AnAdMobDelegationWithoutAUnitIdTakesTheDefaultForItsOwnKindOfAd()
	{
		Run("scene AdServeDemo", "click DMC1", "click Simulate Banner", "wait 0.1");
		// Sent once while the banner is up and once after a full-screen request, each time naming
		// AdMob with no unit id; the second hand-over must load AdMob's default interstitial unit.
		UnityPlayer.UnitySendMessage("AdServeAndroidManager", "adOtherAdNetwork", "admob");
		Run("wait 0.05", "click Request Full Screen", "wait 0.05");
		UnityPlayer.UnitySendMessage("AdServeAndroidManager", "adOtherAdNetwork", "admob");
		Run("wait 0.05");
		Assert.True(Logged("admob plug-in: interstitial loaded for YOUR_ADMOB_INTERSTITIAL_UNIT_ID"));
	}

	[Fact]
	public void WhenAdServeHasNoFullScreenAdAdMobsIsShown()
	{
		Set("ADS_FAIL", "adserve");
		Run("scene AdServeDemo", "click TestApp", "click Request Full Screen", "wait 0.1");
		Assert.True(AdMobAndroid.State.InterstitialLoaded);
		Run("click Show Full Screen");
		Assert.True(AdMobAndroid.State.InterstitialShowing);
	}

	[Fact]
	public void WhenAdServeAndAdMobHaveNoFullScreenAdTheRequestEnds()
	{
		Set("ADS_FAIL", "adserve,admob");
		// Each network is asked once and a single no-fill failure ends the request; half a second
		// leaves room for any repeat to show up in the counts.
		Run("scene AdServeDemo", "click TestApp", "click Request Full Screen", "wait 0.5");
		Assert.Equal(1, Count("adserve plug-in: no interstitial for YOUR_ADSERVE_INTERSTITIAL_ID"));
		Assert.Equal(1, Count("admob plug-in: no interstitial for YOUR_ADMOB_INTERSTITIAL_ID"));
		Assert.Equal(1, Count("interstitialFailedToReceiveAdEvent: no fill"));
	}

	// ---- RRAmazonAdController (no scene holds it: a test makes one) ----

	static RRAmazonAdController AmazonController()
	{
		// Constructed with the component, then a few frames run before the test calls it.
		GameObject go = new GameObject("RRAmazonAdController", typeof(RRAmazonAdController));
		Run("wait 0.05");
		return go.GetComponent<RRAmazonAdController>();
	}

	[Theory]
	[InlineData("phone", "320x50 above-gui")]
	[InlineData("tablet", "728x90 above-gui")]
	public void TheAmazonControllerShowsABannerSizedForTheDevice(string device, string banner)
	{
		Set("DEVICE_SIZE", device);
		AmazonController().ShowAd();
		Run("wait 0.05");
		Assert.Equal(banner, Android.RRAmazonAd.Current.Banner);
		Assert.Equal("YOUR_AMAZON_APP_KEY", Android.RRAmazonAd.Current.Key);
	}

	[Theory]
	[InlineData("phone", "320x50", "300x50")]
	[InlineData("tablet", "728x90", "600x90")]
	public void TheAmazonControllerRetriesAFailedBannerOnceSmaller(string device, string size, string smaller)
	{
		Set("DEVICE_SIZE", device);
		Set("ADS_FAIL", "amazon");
		AmazonController().ShowAd();
		Run("wait 0.2");
		// One failure at each size: the first retries one step smaller (320x50 to 300x50, 728x90
		// to 600x90), and the smaller failure is not retried.
		Assert.Equal(1, Count("amazon plug-in: no banner for " + size + " above-gui"));
		Assert.Equal(1, Count("amazon plug-in: no banner for " + smaller + " above-gui"));
	}

	[Fact]
	public void TheAmazonControllerShowsAFullScreenAdWithItsBackdrop()
	{
		AmazonController().ShowFullScreenAd();
		// The backdrop appears only after frames have run, not within the ShowFullScreenAd call
		// itself.
		Assert.Null(GameObject.Find("AMAZON_AD_BG(Clone)"));
		Run("wait 0.05");
		Assert.Equal("480x320 interstitial", Android.RRAmazonAd.Current.Banner);
		Assert.NotNull(Find<AmazonFullScreenBG>("AMAZON_AD_BG(Clone)"));
		Run("tap BTN_CLOSE", "wait 0.05");
		Assert.Null(GameObject.Find("AMAZON_AD_BG(Clone)"));
	}

	[Fact]
	public void TheAmazonControllerShowsAFullScreenAdWithItsBackdropAfterTheBannerWasHidden()
	{
		RRAmazonAdController controller = AmazonController();
		controller.ShowAd();
		Run("wait 0.05");
		controller.HideAd();
		controller.ShowFullScreenAd();
		Run("wait 0.1");
		Assert.Equal("480x320 interstitial", Android.RRAmazonAd.Current.Banner);
		Assert.NotNull(GameObject.Find("AMAZON_AD_BG(Clone)"));
	}

	[Fact]
	public void TheAmazonControllerRemovesABannerThatLoadsAfterHideAd()
	{
		RRAmazonAdController controller = AmazonController();
		controller.ShowAd();
		// Hidden before the banner has loaded; the late banner is then removed, and the log shows
		// the cleanup path ran.
		controller.HideAd();
		Run("wait 0.1");
		Assert.Null(Android.RRAmazonAd.Current.Banner);
		Assert.True(Logged("Update Force Cleanup!"));
	}
}
