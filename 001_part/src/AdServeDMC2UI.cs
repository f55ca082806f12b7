using Prime31;
using System.Collections.Generic;
using UnityEngine;


public class AdServeDMC2UI : MonoBehaviourGUI
{
	private static string REQUEST_URL = "http://ads.example/ads/md.request.php";
	private RRAdSystemOld adSystem;
	private Dictionary <ePlacementIdOld, string> adPlacementIds = new Dictionary <ePlacementIdOld, string> ();

	void Start ()
	{
		adPlacementIds.Add (ePlacementIdOld.AdMobBannerId, "YOUR_ADMOB_BANNER_UNIT_ID");
		adPlacementIds.Add (ePlacementIdOld.AdMobInterstitialId, "YOUR_ADMOB_INTERSTITIAL_UNIT_ID");
		adPlacementIds.Add (ePlacementIdOld.AdMobPublisherId, "YOUR_ADMOB_PUBLISHER_ID");
		adPlacementIds.Add (ePlacementIdOld.AmazonPublisherId, "YOUR_AMAZON_APP_KEY");
		adPlacementIds.Add (ePlacementIdOld.AdServeInterstitial, "YOUR_ADSERVE_INTERSTITIAL_ID");
		
		adPlacementIds.Add (ePlacementIdOld.AdSize_300x50, "YOUR_ADSERVE_ID_320x50");
		adPlacementIds.Add (ePlacementIdOld.AdSize_320x250, "YOUR_ADSERVE_ID_320x250");
		adPlacementIds.Add (ePlacementIdOld.AdSize_320x50, "YOUR_ADSERVE_ID_320x50");
		adPlacementIds.Add (ePlacementIdOld.AdSize_Tablet_320x250, "YOUR_ADSERVE_ID_TABLET_320x250");
		adPlacementIds.Add (ePlacementIdOld.AdSize_Tablet_320x50, "YOUR_ADSERVE_ID_TABLET_320x50");
		adPlacementIds.Add (ePlacementIdOld.AdSize_Tablet_468x60, "YOUR_ADSERVE_ID_TABLET_468x60");
		adPlacementIds.Add (ePlacementIdOld.AdSize_Tablet_728x90, "YOUR_ADSERVE_ID_TABLET_728x90");
		
		adSystem = RRAdSystemOld.INSTANCE;
		adSystem.Initialize (REQUEST_URL, adPlacementIds);
		AdServeAndroid.init (adPlacementIds [ePlacementIdOld.AdSize_320x50], REQUEST_URL); //weird hack i'm adding to initialize the banner stuff in android
	}


	void OnGUI ()
	{
		beginColumn ();
		
		//requeset ad simulations
		if (GUILayout.Button ("Simulate Banner")) {
			AdServeAndroidManager.eventFireEnabled = true;
			adSystem.ShowBannerAd (false);
		}
		if (GUILayout.Button ("Request Full Screen")) {
			AdServeAndroidManager.eventFireEnabled = true;
			adSystem.RequestFullScreenAd (false);
		}
		if (GUILayout.Button ("Show Full Screen")) {
			AdServeAndroidManager.eventFireEnabled = true;
			adSystem.DisplayFullScreenAd ();
		}
		if (GUILayout.Button ("Destroy Full Screen")) {
			AdServeAndroidManager.eventFireEnabled = true;
			adSystem.HideFullScreenAd ();
		}
		
		
		//stop simulation banner
		if (GUILayout.Button ("Stop Banner Simulation")) {
			adSystem.HideBannerAd ();
		}
		
		//load back level
		if (GUILayout.Button ("Back"))
			Application.LoadLevel ("AdServeDemo");
		
		endColumn (true);
		
		//request load for native banners
		if (GUILayout.Button ("320x50")) {
			AdServeAndroidManager.eventFireEnabled = false; //to make sure we don't get multiple events we disabled the event error on the simulation classes
			AdServeAndroid.createBanner (adPlacementIds [ePlacementIdOld.AdSize_320x50], AdServeAndroidAd.phone320x50, AdServeAdPlacement.TopLeft);
		}
		if (GUILayout.Button ("Phone_320x250")) {
			AdServeAndroidManager.eventFireEnabled = false; //to make sure we don't get multiple events we disabled the event error on the simulation classes
			AdServeAndroid.createBanner (adPlacementIds [ePlacementIdOld.AdSize_320x250], AdServeAndroidAd.tablet300x250, AdServeAdPlacement.Centered);
		}
		if (AdServeAndroid.isTablet ()) {
			if (GUILayout.Button ("Tablet_320x250")) {
				AdServeAndroidManager.eventFireEnabled = false; //to make sure we don't get multiple events we disabled the event error on the simulation classes
				AdServeAndroid.createBanner (adPlacementIds [ePlacementIdOld.AdSize_Tablet_320x250], AdServeAndroidAd.tablet300x250, AdServeAdPlacement.Centered);
			}
			
			if (GUILayout.Button ("468x60")) {
				AdServeAndroidManager.eventFireEnabled = false; //to make sure we don't get multiple events we disabled the event error on the simulation classes
				AdServeAndroid.createBanner (adPlacementIds [ePlacementIdOld.AdSize_Tablet_468x60], AdServeAndroidAd.tablet468x60, AdServeAdPlacement.TopLeft);
			}
			if (GUILayout.Button ("728x90")) {
				AdServeAndroidManager.eventFireEnabled = false; //to make sure we don't get multiple events we disabled the event error on the simulation classes
				AdServeAndroid.createBanner (adPlacementIds [ePlacementIdOld.AdSize_Tablet_728x90], AdServeAndroidAd.tablet728x90, AdServeAdPlacement.TopLeft);
			}
		}
		
		if (GUILayout.Button ("Full Screen")) {
			AdServeAndroidManager.eventFireEnabled = false; //to make sure we don't get multiple events we disabled the event error on the simulation classes
			AdServeAndroid.requestInterstital (adPlacementIds [ePlacementIdOld.AdServeInterstitial], REQUEST_URL);
		}
		
		if (GUILayout.Button ("Destroy Banner")) {
			AdServeAndroid.destroyBanner ();
		}
		endColumn ();
	}

	void OnDisable ()
	{
		AdServeAndroid.destroyBanner ();
	}
}
