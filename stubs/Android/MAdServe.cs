// Stand-in for the AdServe plug-in's Java side (com.veldaro.madserve.MAdServe): banners and interstitials
// as AdPlugin keeps them (network "adserve"), answering AdServeAndroidManager.
using UnityEngine;

namespace Android
{
	[JavaClass("com.veldaro.madserve.MAdServe")]
	public class MAdServe : AdPlugin
	{
		public static readonly MAdServe Current = new MAdServe();
		static readonly string[] Sizes = { "320x50", "300x250", "468x60", "728x90" };
		static readonly string[] Places = { "top-left", "centered" };
		public string PublisherId, RequestUrl;

		MAdServe() : base("adserve", "AdServeAndroidManager") { }

		public static MAdServe instance() { return Current; }

		public void setPublisherId(string pubId, string requestUrl)
		{
			PublisherId = pubId;
			RequestUrl = requestUrl;
		}

		public void createBanner(string placementId, int size, int placement)
		{
			RequestBanner(placementId, placementId + " " + Sizes[size] + " " + Places[placement], "adLoadSucceeded", "noAdFound");
		}

		public void destroyBanner() { DestroyBanner(); }

		public bool isTabletDevice() { return Large || XLarge; }

		public void requestInterstital(string id, string requestUrl) { RequestInterstitial(id, "adLoadSucceeded", "noAdFound"); }

		public bool interstitialIsLoaded() { return InterstitialLoaded; }

		public void displayInterstital() { ShowInterstitial("adShown"); }

		public void setReportId(string successId, string failedId) { Log("report success '" + successId + "' failed '" + failedId + "'"); }
	}
}
