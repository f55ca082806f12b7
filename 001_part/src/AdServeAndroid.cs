/*
 * Forwards banner, interstitial and reporting calls to a Java ad plugin object on Android through
 * Unity's JNI bridge, calling each Java method by name. The static constructor runs once, before
 * the first use of the class. It looks up the Java class and stores the object returned by its
 * static instance method in a shared field. Every other method calls into that field. Each public
 * method returns early when not on Android, and the bool queries answer false there, so callers
 * can use them on any platform.
 */
using UnityEngine;

public class AdServeAndroid
{
    private static AndroidJavaObject _adservePlugin;

    static AdServeAndroid()
    {
        Debug.Log("AdServeAndroid Initialized!");

        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }

        // The using block disposes only the class handle after the lookup; the returned instance
        // stays in the static field.
        using(var pluginClass = new AndroidJavaClass("com.veldaro.madserve.MAdServe"))
        {
            _adservePlugin = pluginClass.CallStatic<AndroidJavaObject>("instance");
        }

        if (_adservePlugin != null)
        {
            Debug.Log("_adservePlugin Created! ");
        }
    }


    public static void init(string publisherId, string requestURL)
    {
        if (Application.platform != RuntimePlatform.Android){
            return;
        }
			
        // The Java method is named setPublisherId, not init, so a rename on either side must be
        // matched by hand.
        _adservePlugin.Call("setPublisherId", publisherId, requestURL);
    }

    public static void createBanner(string publisherId, AdServeAndroidAd type, AdServeAdPlacement placement)
    {
        if (Application.platform != RuntimePlatform.Android){
            return;
        }

        // Casting the enums to int means only their numeric values reach Java, so reordering
        // either enum changes what the plugin receives.
        _adservePlugin.Call("createBanner",publisherId, (int)type, (int)placement);
    }
    public static void destroyBanner()
    {
        if (Application.platform != RuntimePlatform.Android){
            return;
        }

        _adservePlugin.Call("destroyBanner");
    }

    public static bool isTablet(){
        if (Application.platform != RuntimePlatform.Android){
            return false;
        }

        // Call<bool> converts the Java boolean return into a C# bool.
        return _adservePlugin.Call<bool>("isTabletDevice");
    }

    public static void requestInterstital(string interstitialUnitId, string requestURL)
    {
        if (Application.platform != RuntimePlatform.Android){
            return;
        }
        _adservePlugin.Call("requestInterstital", interstitialUnitId, requestURL);
    }

    public static bool intrestitialIsLoaded()
    {
        if (Application.platform != RuntimePlatform.Android){
            return false;
        }

        return _adservePlugin.Call<bool>("interstitialIsLoaded");
    }

    public static void displayInterstital()
    {
        if (Application.platform != RuntimePlatform.Android){
            return;
        }
        _adservePlugin.Call("displayInterstital");
    }

    public static void setNativeReportId(string successId, string failedId)
    {
        if (Application.platform != RuntimePlatform.Android){
            return;
        }
        _adservePlugin.Call("setReportId", successId, failedId);
    }

}
