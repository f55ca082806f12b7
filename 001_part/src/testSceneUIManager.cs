/*
 * Test scene UI that drives the mediation layer through static RRAdNetworkMediation calls and
 * simulated ads through an ad system component. Start fills two placement-id dictionaries keyed by
 * different enums. It adds RRAndroidAdSystem and RRAndroidAdSystemOld components to this game
 * object and initializes each with its own dictionary. OnGUI then reads ids from the newer
 * dictionary by key on each click. Which buttons are drawn depends on IsTablet, which is queried
 * again on every GUI pass. Update forwards the Android back key to the mediation layer.
 */
using System.Collections.Generic;
using Prime31;
using UnityEngine;


public class testSceneUIManager : MonoBehaviourGUI
{
	/// <summary>
	/// Used here only by the older system's Initialize in Start.
	/// </summary>
	private static string REQUEST_URL = "http://ads.example/ads/md.request.php";
	private RRAdSystem adSystem;
	private RRAdSystemOld oldAdSystem;
	private Dictionary <ePlacementIdOld, string> oldSdPlacementIds = new Dictionary <ePlacementIdOld, string> ();
	/// <summary>
	/// Every key that OnGUI indexes must be added in Start, or the lookup throws
	/// KeyNotFoundException on click.
	/// </summary>
	private Dictionary <ePlacementId, string> adPlacementIds = new Dictionary <ePlacementId, string> ();

	// Use this for initialization
	public void Start ()
	{
		adPlacementIds.Add (ePlacementId.AdSize_320x50, "YOUR_ADMOB_AD_UNIT_ID_320x50");
		adPlacementIds.Add (ePlacementId.AdSize_Tablet_320x50, "YOUR_ADMOB_AD_UNIT_ID_TABLET_320x50");
		adPlacementIds.Add (ePlacementId.AdSize_Tablet_468x60, "YOUR_ADMOB_AD_UNIT_ID_TABLET_468x60");
		adPlacementIds.Add (ePlacementId.AdSize_Tablet_728x90, "YOUR_ADMOB_AD_UNIT_ID_TABLET_728x90");
		adPlacementIds.Add (ePlacementId.AdSize_320x250, "YOUR_ADMOB_AD_UNIT_ID_320x250");
		adPlacementIds.Add (ePlacementId.AdSize_Tablet_320x250, "YOUR_ADMOB_AD_UNIT_ID_TABLET_320x250");
		adPlacementIds.Add (ePlacementId.AdMobInterstitialId, "YOUR_ADMOB_INTERSTITIAL_UNIT_ID");
		adPlacementIds.Add (ePlacementId.AdSzie_Tablet_1024x768, "YOUR_ADMOB_AD_UNIT_ID_TABLET_1024x768");

		// AddComponent attaches the system to this game object; the field's declared type
		// RRAdSystem accepts the RRAndroidAdSystem instance.
		adSystem = gameObject.AddComponent <RRAndroidAdSystem> ();
		adSystem.InitServerInfo ("http://ads.example/ads/md.admob_status.php?pub=skateparty2_lite_android");
		adSystem.Initialize ("YOUR_ADMOB_PUBLISHER_ID", adPlacementIds);

		// The older dictionary has its own enum keys and ids, and it is handed only to the older
		// system.
		oldSdPlacementIds.Add (ePlacementIdOld.AdMobBannerId, "YOUR_ADMOB_BANNER_UNIT_ID");
		oldSdPlacementIds.Add (ePlacementIdOld.AdMobInterstitialId, "YOUR_ADMOB_INTERSTITIAL_UNIT_ID");
		oldSdPlacementIds.Add (ePlacementIdOld.AdMobPublisherId, "YOUR_ADMOB_PUBLISHER_ID");
		oldSdPlacementIds.Add (ePlacementIdOld.AmazonPublisherId, "YOUR_AMAZON_APP_KEY");
		oldSdPlacementIds.Add (ePlacementIdOld.AdServeInterstitial, "YOUR_ADSERVE_INTERSTITIAL_ID");
		oldSdPlacementIds.Add (ePlacementIdOld.AdSize_300x50, "YOUR_ADSERVE_ID_300x50");
		oldSdPlacementIds.Add (ePlacementIdOld.AdSize_320x250, "YOUR_ADSERVE_ID_320x250");
		oldSdPlacementIds.Add (ePlacementIdOld.AdSize_320x50, "YOUR_ADSERVE_ID_320x50");
		oldSdPlacementIds.Add (ePlacementIdOld.AdSize_Tablet_320x250, "YOUR_ADSERVE_ID_TABLET_320x250");
		oldSdPlacementIds.Add (ePlacementIdOld.AdSize_Tablet_320x50, "YOUR_ADSERVE_ID_TABLET_320x50");
		oldSdPlacementIds.Add (ePlacementIdOld.AdSize_Tablet_468x60, "YOUR_ADSERVE_ID_TABLET_468x60");
		oldSdPlacementIds.Add (ePlacementIdOld.AdSize_Tablet_728x90, "YOUR_ADSERVE_ID_TABLET_728x90");

		oldAdSystem = gameObject.AddComponent <RRAndroidAdSystemOld> ();
		oldAdSystem.Initialize (REQUEST_URL, oldSdPlacementIds);
	}


	private void Update ()
	{
		// The platform test comes first, so the key is read only on Android; GetKeyUp is true in
		// just the frame of release, so one press makes one call.
		if (Application.platform == RuntimePlatform.Android && Input.GetKeyUp (KeyCode.Escape)) {
			RRAdNetworkMediation.backButtonPressed ();
			return;
		}
	}

	void OnGUI ()
	{
		beginColumn ();
		// Registers a fixed list of device ids with the mediation layer only when clicked, not at
		// startup.
		if (GUILayout.Button ("Set Test Devices")) {
			RRAdNetworkMediation.setTestDevices (new string[] {"TEST_DEVICE_ID_1" //htc one 
															  , "TEST_DEVICE_ID_2"
															  , "TEST_DEVICE_ID_3"
															  , "TEST_DEVICE_ID_4"
				, "TEST_DEVICE_ID_5"
															  , "TEST_DEVICE_ID_6" //google nexus 7 
															  , "TEST_DEVICE_ID_7"
															  , "TEST_DEVICE_ID_8" //skateparty test phone
											});
		}
		// Tablets get four banner buttons and phones two; each pairs a placement key with a size
		// and a screen position.
		if (IsTablet ()) {

			if (GUILayout.Button ("Create 320x50 Banner")) {
				RRAdNetworkMediation.createBanner (adPlacementIds [ePlacementId.AdSize_Tablet_320x50], eGoogleMobileAdsSize.BANNER, eGoogleMobileAdPlacement.eTopLeft);
			}
			if (GUILayout.Button ("Create 468x60 Banner")) {
				RRAdNetworkMediation.createBanner (adPlacementIds [ePlacementId.AdSize_Tablet_468x60], eGoogleMobileAdsSize.FULL_BANNER, eGoogleMobileAdPlacement.eTopLeft);
			}
			if (GUILayout.Button ("Create 728x90 Banner")) {
				RRAdNetworkMediation.createBanner (adPlacementIds [ePlacementId.AdSize_Tablet_728x90], eGoogleMobileAdsSize.LEADERBOARD, eGoogleMobileAdPlacement.eTopLeft);
			}
			if (GUILayout.Button ("Create 300x250 Banner")) {
				// Unlike the other banner calls, this one passes an extra int argument of 1.
				RRAdNetworkMediation.createBanner (adPlacementIds [ePlacementId.AdSize_Tablet_320x250], eGoogleMobileAdsSize.MEDIUM_RECTANGLE, eGoogleMobileAdPlacement.eCenter,1);
			}
		} else {
			if (GUILayout.Button ("Create 320x50 Banner")) {
				RRAdNetworkMediation.createBanner (adPlacementIds [ePlacementId.AdSize_320x50], eGoogleMobileAdsSize.BANNER, eGoogleMobileAdPlacement.eTopLeft);
			}
			if (GUILayout.Button ("Create 300x250 Banner")) {
				RRAdNetworkMediation.createBanner (adPlacementIds [ePlacementId.AdSize_320x250], eGoogleMobileAdsSize.MEDIUM_RECTANGLE, eGoogleMobileAdPlacement.eCenter, 1);
			}
		}
		
		if (GUILayout.Button ("Destroy Banner")) {
			RRAdNetworkMediation.destroyBanner ();
		}
		// Passing true begins another column for the buttons that follow.
		endColumn (true);

		// Only one of the two Request Interstitial buttons is drawn per pass: tablets use the
		// 1024x768 key, phones the plain interstitial key.
		if (IsTablet()) {
			if (GUILayout.Button ("Request Interstitial")) { //get some big ass ads
				RRAdNetworkMediation.requestInterstital (adPlacementIds [ePlacementId.AdSzie_Tablet_1024x768]);
			}
		} 
		else {
			if (GUILayout.Button ("Request Interstitial")) {
				RRAdNetworkMediation.requestInterstital (adPlacementIds [ePlacementId.AdMobInterstitialId]);
			}
		}

		if (GUILayout.Button ("Is Interstitial Ready?")) {
			// Only logs the result; it does not gate the Display button, which can be pressed at
			// any time.
			bool ready = RRAdNetworkMediation.isInterstitalReady ();
			Debug.Log (UnityConstants.LOG_TAG + "is interstitial ready? " + ready);
		}
		if (GUILayout.Button ("Display Interstitial")) {
			RRAdNetworkMediation.displayInterstital ();
		}

		// These buttons act on the component instance rather than on the static mediation calls.
		if (GUILayout.Button ("Simulate Banner")) {
			adSystem.ShowBannerAd (false);
		}
		if (GUILayout.Button ("Stop Banner")) {
			adSystem.HideBannerAd ();
		}
		if (GUILayout.Button ("Simulate Interestitial")) {
			adSystem.RequestFullScreenAd (false);
		}

		if (GUILayout.Button ("Display Interestitial(Simulation)")) {
			adSystem.DisplayFullScreenAd ();
		}
		endColumn ();
	}

	/// <summary>
	/// Returns true when the mediation layer reports a large or extra-large device; any other size
	/// counts as a phone.
	/// </summary>
	private bool IsTablet ()
	{
		if (RRAdNetworkMediation.isLargeDevice () || RRAdNetworkMediation.isXLargeDevice ()) {
			return true;
		} else {
			return false;
		}
	}

}
