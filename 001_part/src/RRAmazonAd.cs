/*
 * Static wrapper that forwards ad commands from C# to a single Java plugin object obtained once
 * through JNI. The static constructor runs on first use of any member and fetches the plugin's
 * shared instance. Every public method checks the platform first, so in the editor or on other
 * platforms the calls do nothing and the device-size queries return false.
 */
using UnityEngine;

public class RRAmazonAd
{
	private static AndroidJavaObject _amazonAdPlugin;
	
	
	static RRAmazonAd()
	{
		Debug.Log("AmazonAd Initialized!");
		// don't do anything if not on Android
		if( Application.platform != RuntimePlatform.Android )
			return;
		
        // The Java class handle is disposed right after the instance call; only the returned
        // plugin object is kept for later calls.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.obrito.amazonad.RRAmazonAd"))
        { _amazonAdPlugin = jc.CallStatic<AndroidJavaObject>("instance");}
		if(_amazonAdPlugin!=null)
		{
			Debug.Log("_amazonAdPlugin Created! ");
		}

	}
	
	
	/// <summary>
	/// Passes the publisher key to the native ad plugin
	/// </summary>
    /// <param name="publisherId">Publisher identifier.</param>
    /// <param name="isTest">If set to <c>true</c> is test.</param>
	public static void init( string publisherId ,bool isTest = false)
	{
		// don't do anything if not on Android
		if( Application.platform != RuntimePlatform.Android )
			return;

        _amazonAdPlugin.Call("setKey", new object[] { publisherId, isTest });
	}

    /// <summary>
    /// Passes the publisher key to the native ad plugin with test mode off
    /// </summary>
    /// <param name="publisherId">Publisher identifier.</param>
	public static void setPubliserKey( string publisherId )
	{
        init(publisherId,false);
	}
	
	public static void createBanner(eAmazonAdSize type, eAmazonAdPlacement placement, bool autoRefresh = false,string cpValue = "" )
	{
		if( Application.platform != RuntimePlatform.Android )
			return;
        // Enum values are cast to int because they reach Java as plain numbers, so reordering
        // either enum changes what the plugin receives.
        _amazonAdPlugin.Call("createBanner", new object[] { (int)type, (int)placement, autoRefresh, cpValue });
	}
	
	public static void requestInterstital( )
	{
		if( Application.platform != RuntimePlatform.Android )
			return;
		
		_amazonAdPlugin.Call("requestInterstital");
	}
	
	
	public static void displayInterstitial(  )
	{
		if( Application.platform != RuntimePlatform.Android )
			return;

		
		_amazonAdPlugin.Call("displayInterstitial");
	}

	public static void destroyInterstitial()
	{
		if(Application.platform != RuntimePlatform.Android)
			return;

		_amazonAdPlugin.Call("destroyInterstitial");

	}

	public static void destroyBanner ()
	{
		// don't do anything if not on Android
		if( Application.platform != RuntimePlatform.Android )
			return;
		
		// The Java method called here is destroyAd, not destroyBanner.
		_amazonAdPlugin.Call("destroyAd");
	}

    public static bool isLargeDevice()
    {
        if (Application.platform != RuntimePlatform.Android) return false;
        return _amazonAdPlugin.Call<bool>("isLargeDevice");
    }

    public static bool isXLargeDevice()
    {
        if (Application.platform != RuntimePlatform.Android) return false;
        return _amazonAdPlugin.Call<bool>("isXLargeDevice");
    }
}
