// Stand-in for the mediation plug-in's Java side (com.obrito.adnetworkmediation.RRAdNetworkMediation):
// banners and interstitials as AdPlugin keeps them (network "mediation"), answering
// RRAdNetworkMediationManager. It keeps the targeting it is given; the back button closes a showing interstitial.
namespace Android
{
	[UnityEngine.JavaClass("com.obrito.adnetworkmediation.RRAdNetworkMediation")]
	public class RRAdNetworkMediation : AdPlugin
	{
		public static readonly RRAdNetworkMediation Current = new RRAdNetworkMediation();
		static readonly string[] Sizes = { "320x50", "320x100", "300x250", "468x60", "728x90", "160x600", "smart" };
		static readonly string[] Places = { "top-left", "top-center", "top-right", "centered", "bottom-left", "bottom-center", "bottom-right" };
		public string[] TestDevices;
		public bool ChildDirected;
		public string Birthday;
		public int Gender;

		RRAdNetworkMediation() : base("mediation", "RRAdNetworkMediationManager") { }

		public static RRAdNetworkMediation instance() { return Current; }

		public void init(string publisherId) { Log("init " + publisherId); }

		public void setTestDevices(string[] ids)
		{
			TestDevices = ids;
			Log("test devices " + string.Join(",", ids));
		}

		public void setTagForChildDirectedTreatment(bool shouldTag) { ChildDirected = shouldTag; Log("child-directed " + shouldTag); }

		public void setBirthday(int day, int month, int year) { Birthday = day + "/" + month + "/" + year; Log("birthday " + Birthday); }

		public void setGender(int gender) { Gender = gender; Log("gender " + gender); }

		public void createBanner(string adUnitId, int size, int placement, int splash)
		{
			RequestBanner(adUnitId, adUnitId + " " + Sizes[size] + " " + Places[placement] + (splash != 0 ? " with backdrop" : ""), "onAdLoaded", "onAdFailedToLoad");
		}

		public void destroyBanner() { DestroyBanner(); }

		public bool isLargeDevice() { return Large; }

		public bool isXLargeDevice() { return XLarge; }

		public void requestInterstital(string adUnitId) { RequestInterstitial(adUnitId, "interstitialReceivedAd", "interstitialFailedToReceiveAd"); }

		public bool isInterstitalReady() { return InterstitialLoaded; }

		public void displayInterstital() { ShowInterstitial("interstitialPresentingScreen"); }

		public void backButtonPressed()
		{
			Log("back button");
			if (!InterstitialShowing) return;
			InterstitialShowing = false;
			Answer("interstitialDismissingScreen");
		}
	}
}
