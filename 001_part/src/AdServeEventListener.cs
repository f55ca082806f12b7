/*
 * Logs ad lifecycle callbacks: Start subscribes one method to each of six static
 * AdServeAndroidManager events, and each handler writes its event name to the Unity log.
 */
using UnityEngine;
using Prime31;

public class AdServeEventListener : MonoBehaviour
{
	void Start()
	{
		// Listen to all impression-related events
		AdServeAndroidManager.adClickedEvent += adClicked;
		AdServeAndroidManager.adClosedEvent += adClosed;
		AdServeAndroidManager.adShownEvent += adShown;

		AdServeAndroidManager.adLoadSucceededEvent += adLoadSucceeded;
		AdServeAndroidManager.failedToReceiveAdEvent += failedToReceiveAd;
		// Events raised before this Start runs are not logged; this handler alone receives a
		// string, which is appended to its message.
		AdServeAndroidManager.adOtherAdNetworkEvent += otherNetworkAd;
	}

	void adClicked()
	{
		Debug.Log( "adClicked" );
	}
	
	void adClosed()
	{
		Debug.Log( "adClosed" );
	}

	void adShown()
	{
		Debug.Log( "adShown" );
	}

	void adLoadSucceeded()
	{
		Debug.Log( "adLoadSucceeded" );
	}
	
	void failedToReceiveAd()
	{
		Debug.Log( "failedToReceiveAd" );
	}

	void otherNetworkAd(string info)
	{
		Debug.Log( "otherNetworkAd : " + info );
	}
}
