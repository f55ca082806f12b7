/*
 * Test screen for one app that initializes the plugin in test mode with the appId field, creates
 * banners of six sizes with an empty fourth argument, and removes the banner on request or before
 * returning to the menu.
 */
using UnityEngine;
using Prime31;

public class AmazonAdUIDMC2 : MonoBehaviourGUI
{
    public GUIText tabletText;
    public string appId = "YOUR_AMAZON_APP_KEY";
	void OnGUI()
	{
		beginColumn();
		
		// Mandatory Initilization
		
		
		
		if( GUILayout.Button( "Initialize" ) )
		{
            // Nothing stops banner buttons before Initialize; createBanner calls reach the plugin
            // whether or not setKey was sent.
            RRAmazonAd.init(appId, true);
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
			// Only this size is placed at BottomCenter; all others use TopLeft.
			RRAmazonAd.createBanner(eAmazonAdSize.SIZE_300x250, eAmazonAdPlacement.BottomCenter, false, string.Empty);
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
		
		
		if( GUILayout.Button( "Destroy Banner" ) )
		{	
			RRAmazonAd.destroyBanner();
		}
		if( GUILayout.Button( "Back" ) )
		{
			// LoadLevel only swaps the Unity scene, so the banner is destroyed first.
			RRAmazonAd.destroyBanner();
			Application.LoadLevel( "AdServeDemo" );
		}
		endColumn();
	}
	
}
