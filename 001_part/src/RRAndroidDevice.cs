/*
 * Reads the device identifier from a native Android plugin whose singleton the static constructor
 * fetches once; other platforms skip loading and get an empty string.
 */
using UnityEngine;
public class RRAndroidDevice {

	private static AndroidJavaObject _deviceInfoPlugin;

	public RRAndroidDevice () {
	}

	static RRAndroidDevice () {
		Debug.Log("RRAndroidDevice Initialized!");
			
		if(Application.platform != RuntimePlatform.Android) {
			return;
		}
		// The class wrapper is disposed after use; only the returned instance is kept.
		using (var deviceInfo = new AndroidJavaClass("com.obrito.nativeimei.RRDeviceInfo")) {	
			_deviceInfoPlugin = deviceInfo.CallStatic<AndroidJavaObject>("instance");				
		}

		if(_deviceInfoPlugin != null) Debug.Log("RRAndroidDevice Created! ");

	}

	public static string getAndroidIMEI() {
		if(Application.platform != RuntimePlatform.Android) {
			return string.Empty;
		} else {
			return _deviceInfoPlugin.Call<string>("getDeviceIMEI");
		}
	}
	
}
