/*
 * Runs a test screen that shows ads by two routes. Start fills a placement-id table keyed by
 * ePlacementIdOld. It passes that table with the request endpoint to the shared
 * RRAdSystemOld.INSTANCE, then initializes the AdServeAndroid plugin with the 320x50 id. OnGUI
 * draws two button groups: the first calls the shared ad system after setting the static
 * AdServeAndroidManager.eventFireEnabled flag to true, and the second calls AdServeAndroid
 * directly with that flag false. OnDisable calls destroyBanner.
 */
using System.Collections.Generic;
using UnityEngine;
using Prime31;

public class AdServeDMSOUI : MonoBehaviourGUI
{
    private RRAdSystemOld adSystem;
    /// <summary>
    /// Every key OnGUI reads is added in Start, so its indexer lookups cannot miss; Add would throw
    /// on a repeated key, but Unity calls Start only once per instance.
    /// </summary>
    private Dictionary<ePlacementIdOld, string> adPlacementIds = new Dictionary<ePlacementIdOld, string>();
    private static string REQUEST_URL = "http://ads.example/ads/md.request.php";
    void Start()
    {
        adPlacementIds.Add(ePlacementIdOld.AdMobBannerId, "YOUR_ADMOB_BANNER_ID");
        adPlacementIds.Add(ePlacementIdOld.AdMobInterstitialId, "YOUR_ADMOB_INTERSTITIAL_ID");
        adPlacementIds.Add(ePlacementIdOld.AdMobPublisherId, "YOUR_ADMOB_PUBLISHER_ID");
        adPlacementIds.Add(ePlacementIdOld.AmazonPublisherId, "YOUR_AMAZON_PUBLISHER_ID");
        adPlacementIds.Add(ePlacementIdOld.AdServeInterstitial, "YOUR_ADSERVE_INTERSTITIAL_ID");
        adPlacementIds.Add(ePlacementIdOld.AdSize_300x50, "YOUR_ADSERVE_300x50_ID");
        adPlacementIds.Add(ePlacementIdOld.AdSize_320x250, "YOUR_ADSERVE_320x250_ID");
        adPlacementIds.Add(ePlacementIdOld.AdSize_320x50, "YOUR_ADSERVE_320x50_ID");
        adPlacementIds.Add(ePlacementIdOld.AdSize_Tablet_320x250, "YOUR_ADSERVE_TABLET_320x250_ID");
        adPlacementIds.Add(ePlacementIdOld.AdSize_Tablet_320x50, "YOUR_ADSERVE_TABLET_320x50_ID");
        adPlacementIds.Add(ePlacementIdOld.AdSize_Tablet_468x60, "YOUR_ADSERVE_TABLET_468x60_ID");
        adPlacementIds.Add(ePlacementIdOld.AdSize_Tablet_728x90, "YOUR_ADSERVE_TABLET_728x90_ID");
        adSystem = RRAdSystemOld.INSTANCE;
        adSystem.Initialize(REQUEST_URL, adPlacementIds);
        // Must follow the Add calls, because the indexer throws if the 320x50 key is absent.
        AdServeAndroid.init(adPlacementIds[ePlacementIdOld.AdSize_320x50], REQUEST_URL);
    }

    void OnGUI()
    {
        beginColumn();
        // GUILayout.Button returns true only on the pass that handles the click, so each press
        // acts once even though OnGUI runs several times per frame.
        if (GUILayout.Button("Simulate Banner"))
        {
            AdServeAndroidManager.eventFireEnabled = true;
            adSystem.ShowBannerAd(false);
        }
        if (GUILayout.Button("Request Full Screen"))
        {
            AdServeAndroidManager.eventFireEnabled = true;
            adSystem.RequestFullScreenAd(false);
        }
        if (GUILayout.Button("Show Full Screen"))
        {
            AdServeAndroidManager.eventFireEnabled = true;
            adSystem.DisplayFullScreenAd();
        }
        if (GUILayout.Button("Destroy Full Screen"))
        {
            AdServeAndroidManager.eventFireEnabled = true;
            adSystem.HideFullScreenAd();
        }
        // Unlike the other buttons in its group, this one leaves eventFireEnabled as it was.
        if (GUILayout.Button("Stop Banner Simulation"))
        {
            adSystem.HideBannerAd();
        }
        if (GUILayout.Button("Back"))
        {
            Application.LoadLevel("AdServeDemo");
        }
        endColumn(true);

        if (GUILayout.Button("320x50"))
        {
            AdServeAndroidManager.eventFireEnabled = false;
            AdServeAndroid.createBanner(adPlacementIds[ePlacementIdOld.AdSize_320x50], AdServeAndroidAd.phone320x50, AdServeAdPlacement.TopLeft);
        }
        if (GUILayout.Button("Phone_320x250"))
        {
            AdServeAndroidManager.eventFireEnabled = false;
            AdServeAndroid.createBanner(adPlacementIds[ePlacementIdOld.AdSize_320x250], AdServeAndroidAd.tablet300x250, AdServeAdPlacement.Centered);
        }

        // Asked on every OnGUI pass; GUILayout needs the same controls in a frame's layout and
        // repaint passes, so the answer must hold steady between them.
        if (AdServeAndroid.isTablet())
        {
            if (GUILayout.Button("Tablet_320x250"))
            {
                AdServeAndroidManager.eventFireEnabled = false;
                AdServeAndroid.createBanner(adPlacementIds[ePlacementIdOld.AdSize_Tablet_320x250], AdServeAndroidAd.tablet300x250, AdServeAdPlacement.Centered);
            }

            if (GUILayout.Button("468x60"))
            {
                AdServeAndroidManager.eventFireEnabled = false;
                AdServeAndroid.createBanner(adPlacementIds[ePlacementIdOld.AdSize_Tablet_468x60], AdServeAndroidAd.tablet468x60, AdServeAdPlacement.TopLeft);
            }

            if (GUILayout.Button("728x90"))
            {
                AdServeAndroidManager.eventFireEnabled = false;
                AdServeAndroid.createBanner(adPlacementIds[ePlacementIdOld.AdSize_Tablet_728x90], AdServeAndroidAd.tablet728x90, AdServeAdPlacement.TopLeft);
            }
        }

        if (GUILayout.Button("Full Screen"))
        {
            AdServeAndroidManager.eventFireEnabled = false;
            AdServeAndroid.requestInterstital(adPlacementIds[ePlacementIdOld.AdServeInterstitial], REQUEST_URL);
        }
        if (GUILayout.Button("Destroy Banner"))
        {
            AdServeAndroid.destroyBanner();
        }
        endColumn();
    }

    /// <summary>
    /// Also runs when Back loads another scene and this object is destroyed; destroyBanner is
    /// called whether or not a banner was created here.
    /// </summary>
    void OnDisable()
    {
        AdServeAndroid.destroyBanner();
    }
}
