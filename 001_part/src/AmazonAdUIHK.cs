/*
 * Test screen for one app that initializes the plugin in test mode with the appId field and
 * creates banners of six sizes, all at TopLeft with autoRefresh off and an empty fourth argument;
 * the second column removes the banner or returns to the menu.
 */
using UnityEngine;
using Prime31;

public class AmazonAdUIHK : MonoBehaviourGUI
{
    public GUIText tabletText;
    public string appId = "YOUR_AMAZON_APP_KEY";
	void OnGUI()
	{
		beginColumn();
		
		// Mandatory Initilization
		
		
		
		if( GUILayout.Button( "Initialize" ) )
		{
            RRAmazonAd.init(appId, true);
		}
		
		if( GUILayout.Button( "Create 300x50 Banner" ) )
		{
			// GUILayout.Button is true only on the click event, so each press sends one
			// createBanner call even though OnGUI runs several times per frame.
			RRAmazonAd.createBanner(eAmazonAdSize.SIZE_300x50, eAmazonAdPlacement.TopLeft, false, string.Empty);
		}
		
		if( GUILayout.Button( "Create 320x50 Banner" ) )
		{
			RRAmazonAd.createBanner(eAmazonAdSize.SIZE_320x50, eAmazonAdPlacement.TopLeft, false, string.Empty );
		}
		
		if( GUILayout.Button( "Create 300x250 Banner" ) )
		{
			RRAmazonAd.createBanner(eAmazonAdSize.SIZE_300x250, eAmazonAdPlacement.TopLeft, false, string.Empty );
		}
		
		if( GUILayout.Button( "Create 600x90 Banner" ) )
		{
			RRAmazonAd.createBanner(eAmazonAdSize.SIZE_600x90, eAmazonAdPlacement.TopLeft, false, string.Empty );
		}
		
		if( GUILayout.Button( "Create 728x90 Banner" ) )
		{		
			RRAmazonAd.createBanner(eAmazonAdSize.SIZE_728x90, eAmazonAdPlacement.TopLeft , false, string.Empty);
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
			// Removes any banner before leaving, since loading a scene does not call destroyAd.
			RRAmazonAd.destroyBanner();
			Application.LoadLevel( "AdServeDemo" );
		}
		endColumn();
	}
}
