/*
 * Test screen for one app: Initialize sends the appId to the plugin in test mode, the first column
 * creates banners of six sizes, and the second removes the banner or returns to the menu.
 */
using UnityEngine;
using Prime31;

public class AmazonAdUIDMC1 : MonoBehaviourGUI
{
    public GUIText tabletText;
    /// <summary>
    /// Serialized field; a value saved on the scene object overrides this default and is what
    /// Initialize sends.
    /// </summary>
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
			// Every banner on this screen passes 25000 as the fourth createBanner argument, with
			// autoRefresh off.
			RRAmazonAd.createBanner(eAmazonAdSize.SIZE_300x50, eAmazonAdPlacement.TopLeft,false,"25000");
		}
		
		if( GUILayout.Button( "Create 320x50 Banner" ) )
		{
            RRAmazonAd.createBanner(eAmazonAdSize.SIZE_320x50, eAmazonAdPlacement.TopLeft,false,"25000");
		}
		
		if( GUILayout.Button( "Create 300x250 Banner" ) )
		{
			RRAmazonAd.createBanner(eAmazonAdSize.SIZE_300x250, eAmazonAdPlacement.TopCenter,false,"25000");
		}
		
		if( GUILayout.Button( "Create 600x90 Banner" ) )
		{
			RRAmazonAd.createBanner(eAmazonAdSize.SIZE_600x90, eAmazonAdPlacement.TopLeft,false,"25000");
		}
		
		if( GUILayout.Button( "Create 728x90 Banner" ) )
		{
			RRAmazonAd.createBanner(eAmazonAdSize.SIZE_728x90, eAmazonAdPlacement.TopLeft, false,"25000");
		}

        if (GUILayout.Button("Create 1024x50 Banner"))
        {
            RRAmazonAd.createBanner(eAmazonAdSize.SIZE_1024x50, eAmazonAdPlacement.TopLeft, false, "25000");
        }
		endColumn( true );
		
		
		if( GUILayout.Button( "Destroy Banner" ) )
		{	
			RRAmazonAd.destroyBanner();
		}

		if( GUILayout.Button( "Back" ) )
		{
			RRAmazonAd.destroyBanner();
			Application.LoadLevel( "AdServeDemo" );
		}
		endColumn();
	}
	
}
