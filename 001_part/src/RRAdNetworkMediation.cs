/*
 * Wraps a single Java plugin object so game code can drive banners, interstitials and targeting
 * through static calls. The static constructor looks the object up once and keeps it in a shared
 * field. Every method then checks the platform, returns early or a default value off Android, and
 * otherwise calls the Java method named by its string literal, with enums converted to ints. That
 * literal, including its spelling, must match the Java method name exactly. Renaming a C# method
 * is harmless, but changing the string breaks the call at runtime.
 */
using UnityEngine;

/// <summary>
/// Sent to the plugin as its int value (Male 0, Female 1, Other 2), so reordering members changes
/// what the Java side receives.
/// </summary>
public enum eGenderType {
	Male,
	Female,
	Other
}

/// <summary>
/// createBanner passes this as an int (eTopLeft 0 through eBottomRight 6), so member order is part
/// of the contract with the plugin.
/// </summary>
public enum eGoogleMobileAdPlacement {
	
	eTopLeft,
	eTopCenter,
	eTopRight,
	eCenter,
	eBottomLeft,
	eBottomCenter,
	eBottomRight
}

/// <summary>
/// Also sent by position, for example MEDIUM_RECTANGLE as 2, so new sizes must go at the end.
/// </summary>
public enum eGoogleMobileAdsSize {
	BANNER,				// Mobile Marketing Association (MMA) banner ad size (320x50 density-independent pixels).
	LARGE_BANNER,		// Large banner ad size (320x100 density-independent pixels).
	MEDIUM_RECTANGLE,	// IAB medium rectangle ad size (300x250 density-independent pixels).
	FULL_BANNER,		// IAB full-size banner ad size (468x60 density-independent pixels).
	LEADERBOARD,		// Leaderboard ad size (728x90 density-independent pixels).
	WIDE_SKYSCRAPER,	// Wide skyscraper ad size (160x600 density-independent pixels).
	SMART_BANNER		// Smart banner ad size.
}

public class RRAdNetworkMediation {
	/// <summary>
	/// Set only by the static constructor and only on Android; the methods below call it without a
	/// null check.
	/// </summary>
	private static AndroidJavaObject _adNetworkMediationPlugin;
	
	static RRAdNetworkMediation() {
         Debug.Log(UnityConstants.LOG_TAG + "AmazonAd Initialized!"); 
        // The log above runs on every platform, but off Android the field stays null, which is
        // harmless because every method returns before using it.
        if (Application.platform != RuntimePlatform.Android)
			return;
		
		// find the plugin instance
		using (var pluginClass = new AndroidJavaClass("com.obrito.adnetworkmediation.RRAdNetworkMediation"))
			_adNetworkMediationPlugin = pluginClass.CallStatic<AndroidJavaObject>("instance");

		// Only success is logged, so a null result from the Java instance lookup shows nothing
		// here.
		if (_adNetworkMediationPlugin != null)
			Debug.Log(UnityConstants.LOG_TAG + "_adNetworkMediationPlugin Created! ");
	}

	public static void init(string adUniId) {
        	if (Application.platform != RuntimePlatform.Android)
			return;

		_adNetworkMediationPlugin.Call("init", adUniId);
	}

     public static void setTagForChildDirectedTreatment(bool shouldTag) {
       	if (Application.platform != RuntimePlatform.Android)
			return;

		_adNetworkMediationPlugin.Call("setTagForChildDirectedTreatment", shouldTag);
     }

    public static void setTestDevices(string[] testDevices) {
		if( Application.platform != RuntimePlatform.Android )
			return;
		
     	// we can't just call our normal method with our string[] parameter. Instead, we need to make a call to a method using the JNI wrapper class.
		// First, we need to grab the method ID for the method we want to call. Note that this is VERY slow so you should cache them if making repeated calls!
		var methodID = AndroidJNI.GetMethodID( _adNetworkMediationPlugin.GetRawClass(), "setTestDevices", "([Ljava/lang/String;)V" );
		// The signature string describes a method that takes a Java String array and returns void.
		// CreateJNIArgArray turns the managed string[] into that array.
		AndroidJNI.CallVoidMethod( _adNetworkMediationPlugin.GetRawObject(), methodID, AndroidJNIHelper.CreateJNIArgArray( new object[] { testDevices } ) );
    }
    
     public static void setBirthday(int day, int month, int year) {
        if (Application.platform != RuntimePlatform.Android)
			return;
		
		Debug.Log(UnityConstants.LOG_TAG + "setBirthday invoked in unity");		
		// Sends three plain ints in day, month, year order with no range check, so something like
		// 31/2 reaches the plugin unchanged.
		_adNetworkMediationPlugin.Call("setBirthday", day,month,year);
	}
	   
     public static void setGender(eGenderType gender) {
        if (Application.platform != RuntimePlatform.Android)
			return;
		
		Debug.Log(UnityConstants.LOG_TAG + "setGender invoked in unity");		
		_adNetworkMediationPlugin.Call("setGender", (int)gender);
	}
	
	public static void createBanner(string adUnitId, eGoogleMobileAdsSize type, eGoogleMobileAdPlacement placement) {
		if (Application.platform != RuntimePlatform.Android)
			return;
		
		Debug.Log(UnityConstants.LOG_TAG + "createBanner invoked in unity");		
		// Has the same effect as the four-argument overload with addBackgroundSplash set to 0.
		_adNetworkMediationPlugin.Call("createBanner",adUnitId,(int)type,(int)placement,0);
	}

	public static void createBanner(string adUnitId, eGoogleMobileAdsSize type, eGoogleMobileAdPlacement placement,int addBackgroundSplash) {
		if (Application.platform != RuntimePlatform.Android)
			return;
		
		Debug.Log(UnityConstants.LOG_TAG + "createBanner invoked in unity");		
		_adNetworkMediationPlugin.Call("createBanner",adUnitId,(int)type,(int)placement,addBackgroundSplash);
	}

     public static void showInterstital() {
        if (Application.platform != RuntimePlatform.Android)
			return;	
		
		_adNetworkMediationPlugin.Call("showInterstital");
	}
	
	public static void destroyBanner() {
        if (Application.platform != RuntimePlatform.Android)
			return;
		
		_adNetworkMediationPlugin.Call("destroyBanner");
	}

	/// <summary>
	/// Returns false off Android, so callers can branch on it without their own platform check. The
	/// same holds for the next method.
	/// </summary>
	public static bool isLargeDevice() {
		if (Application.platform != RuntimePlatform.Android)
			return false;

		return _adNetworkMediationPlugin.Call<bool>("isLargeDevice");
	}

	public static bool isXLargeDevice() {
		if (Application.platform != RuntimePlatform.Android)
			return false;

		return _adNetworkMediationPlugin.Call<bool>("isXLargeDevice");
	}
	
	public static void hideBanner(bool shouldHide) {
		if (Application.platform != RuntimePlatform.Android)
			return;
		
		_adNetworkMediationPlugin.Call("hideBanner", shouldHide);
	}
	
	public static void refreshAd() {
		if (Application.platform != RuntimePlatform.Android)
			return;
		
		_adNetworkMediationPlugin.Call("refreshAd");
	}
	
	
	/// <summary>
	/// Off Android this yields 0, so layout code that offsets by the banner height shifts nothing.
	/// </summary>
	public static float getAdViewHeight() {
		if (Application.platform != RuntimePlatform.Android)
			return 0;

		return _adNetworkMediationPlugin.Call<float>("getAdViewHeight");
	}
	
	public static void requestInterstital(string interstitialUnitId) {
		if (Application.platform != RuntimePlatform.Android)
			return;
		
		_adNetworkMediationPlugin.Call("requestInterstital",interstitialUnitId);
	}
	
	/// <summary>
	/// Lets the caller check readiness after requestInterstital before calling displayInterstital.
	/// </summary>
	public static bool isInterstitalReady() {
		if (Application.platform != RuntimePlatform.Android)
			return false;

		return _adNetworkMediationPlugin.Call<bool>("isInterstitalReady");
	}
	
	public static void displayInterstital() {
		if (Application.platform != RuntimePlatform.Android)
			return;
		
		_adNetworkMediationPlugin.Call("displayInterstital");
	}
	
	public static void backButtonPressed() {
		if (Application.platform != RuntimePlatform.Android)
			return;
		
		_adNetworkMediationPlugin.Call("backButtonPressed");
	}
	

}
