// Stand-in for the Amazon ad plug-in's Java side (com.obrito.amazonad.RRAmazonAd): the app key and test
// mode it is given; banners and the interstitial as AdPlugin keeps them (network "amazon"; a request
// before a key is set fails), answering RRAmazonAdManager.
namespace Android
{
	[UnityEngine.JavaClass("com.obrito.amazonad.RRAmazonAd")]
	public class RRAmazonAd : AdPlugin
	{
		public static readonly RRAmazonAd Current = new RRAmazonAd();
		static readonly string[] Sizes = { "300x50", "320x50", "300x250", "600x90", "728x90", "1024x50", "480x320", "320x480" };
		static readonly string[] Places = { "top-left", "top-center", "bottom-center", "centered", "above-gui", "interstitial" };
		public string Key;
		public bool TestMode;

		RRAmazonAd() : base("amazon", "RRAmazonAdManager") { }

		public static RRAmazonAd instance() { return Current; }

		public void setKey(string key, bool isTest)
		{
			Key = key;
			TestMode = isTest;
			Log("key " + key + (isTest ? " (test mode)" : ""));
		}

		public void createBanner(int size, int placement, bool autoRefresh, string cpValue)
		{
			RequestBanner(Key, Sizes[size] + " " + Places[placement], "onAdLoaded", "onAdFailedToLoad", Sizes[size]);
		}

		public void requestInterstital() { RequestInterstitial(Key, "onInterstitialLoaded", "onInterstitialFailed"); }

		public void displayInterstitial() { ShowInterstitial("onInterstitialOpen"); }

		public void destroyInterstitial() { InterstitialLoaded = InterstitialShowing = false; }

		public void destroyAd() { DestroyBanner(); }

		public bool isLargeDevice() { return Large; }

		public bool isXLargeDevice() { return XLarge; }
	}
}
