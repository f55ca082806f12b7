// Stand-in for Prime31's AdMob plug-in (C# wrapper and Java side in one): keeps the banner and
// interstitial it is told (setting ADS_FAIL=admob makes its requests fail) and answers
// AdMobAndroidManager on the next frame.
using Android;

public enum AdMobAndroidAd { phone320x50, tablet300x250, tablet468x60, tablet728x90 }

public enum AdMobAdPlacement { TopLeft }

public static class AdMobAndroid
{
	/// <summary>The plug-in's banner and interstitial state.</summary>
	public static readonly AdPlugin State = new AdPlugin("admob", "AdMobAndroidManager");

	public static void init(string publisherId) { State.Log("init " + publisherId); }

	public static void createBanner(string adUnitId, AdMobAndroidAd type, AdMobAdPlacement placement)
	{
		State.RequestBanner(adUnitId, type + " " + placement, "receivedAd", "failedToReceiveAd");
	}

	public static void destroyBanner() { State.DestroyBanner(); }

	public static void requestInterstital(string adUnitId) { State.RequestInterstitial(adUnitId, "interstitialReceivedAd", "interstitialFailedToReceiveAd"); }

	public static bool isInterstitalReady() { return State.InterstitialLoaded; }

	public static void displayInterstital() { State.ShowInterstitial("interstitialPresentingScreen"); }
}
