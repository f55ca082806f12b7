/*
 * Test screen for one app that, besides initializing in test mode and creating banners of six
 * sizes, can request and then display a full-screen interstitial. All buttons call RRAmazonAd
 * directly, and the screen subscribes to no RRAmazonAdManager events, so load results are not
 * shown here.
 */
using UnityEngine;
using Prime31;

public class AmazonAdUITestApp : MonoBehaviourGUI
{
    public GUIText tabletText;
    public string appId = "YOUR_AMAZON_APP_KEY";
	void OnGUI()
	{
		beginColumn();
		
		// Mandatory Initilization
		
		
		
		if( GUILayout.Button( "Initialize" ) )
		{
            RRAmazonAd.init(appId,true);
		}
		
		if( GUILayout.Button( "Create 300x50 Banner" ) )
		{
			RRAmazonAd.createBanner(eAmazonAdSize.SIZE_300x50, eAmazonAdPlacement.TopLeft, false, string.Empty );
		}
		
		if( GUILayout.Button( "Create 320x50 Banner" ) )
		{
            RRAmazonAd.createBanner(eAmazonAdSize.SIZE_320x50, eAmazonAdPlacement.TopLeft, false, string.Empty);
		}
		
		if( GUILayout.Button( "Create 300x250 Banner" ) )
		{
			// Only the 300x250 banner uses the Centered placement.
			RRAmazonAd.createBanner(eAmazonAdSize.SIZE_300x250, eAmazonAdPlacement.Centered, false, string.Empty );
		}
		
		if( GUILayout.Button( "Create 600x90 Banner" ) )
		{
			RRAmazonAd.createBanner(eAmazonAdSize.SIZE_600x90, eAmazonAdPlacement.TopLeft, false, string.Empty);
		}
		
		if( GUILayout.Button( "Create 728x90 Banner" ) )
		{
			RRAmazonAd.createBanner(eAmazonAdSize.SIZE_728x90, eAmazonAdPlacement.TopLeft, false, string.Empty);
		}

        if (GUILayout.Button("Create 1024x50 Banner"))
        {
            RRAmazonAd.createBanner(eAmazonAdSize.SIZE_1024x50, eAmazonAdPlacement.TopLeft, false, string.Empty);
        }
		endColumn( true );
		// Request and Display are separate presses; Display sends displayInterstitial whether or
		// not a load callback has arrived.
		if( GUILayout.Button( "Reuest Intrestitial" ) )
		{	
			RRAmazonAd.requestInterstital();
		}
		if( GUILayout.Button( "Display Intrestitial" ) )
		{	
			RRAmazonAd.displayInterstitial();
		}
		
		
		if( GUILayout.Button( "Destroy Banner" ) )
		{	
			RRAmazonAd.destroyBanner();
		}
		if( GUILayout.Button( "Back" ) )
		{
			// Back removes the banner but makes no destroyInterstitial call.
			RRAmazonAd.destroyBanner();
			Application.LoadLevel( "AdServeDemo" );
		}
		endColumn();
	}
}
