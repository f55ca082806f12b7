/*
 * Logs every banner and interstitial event that the mediation manager raises. OnEnable subscribes
 * to all of its static events, and OnDisable removes the same handlers. Because the events are
 * static, removal is what stops them from holding this component after it is disabled; a component
 * enabled again subscribes again.
 */
using UnityEngine;

public class RRAdNetworkMediationEventListener : MonoBehaviour {
	
	
	void OnEnable() {
		// Listen to all events for illustration purposes
		RRAdNetworkMediationManager.adClosedEvent += adClosed;
		RRAdNetworkMediationManager.adFailedEvent += adFailed;
		RRAdNetworkMediationManager.adLeftApplicationEvent += adLeftApplication;
		RRAdNetworkMediationManager.adLoadSucceededEvent += adLoadSucceeded;
		RRAdNetworkMediationManager.adOpenedEvent += adOpened;
		
		// Interstitial
		RRAdNetworkMediationManager.interstitialDismissingScreenEvent += interstitialDismissingScreenEvent;
		RRAdNetworkMediationManager.interstitialFailedToReceiveAdEvent += interstitialFailedToReceiveAdEvent;
		RRAdNetworkMediationManager.interstitialLeavingApplicationEvent += interstitialLeavingApplicationEvent;
		RRAdNetworkMediationManager.interstitialPresentingScreenEvent += interstitialPresentingScreenEvent;
		RRAdNetworkMediationManager.interstitialReceivedAdEvent += interstitialReceivedAdEvent;
	}
	
	
	void OnDisable() {
		// Remove all event handlers
		RRAdNetworkMediationManager.adClosedEvent -= adClosed;
		RRAdNetworkMediationManager.adFailedEvent -= adFailed;
		RRAdNetworkMediationManager.adLeftApplicationEvent -= adLeftApplication;
		RRAdNetworkMediationManager.adLoadSucceededEvent -= adLoadSucceeded;
		RRAdNetworkMediationManager.adOpenedEvent -= adOpened;
		
		// Interstitial
		RRAdNetworkMediationManager.interstitialDismissingScreenEvent -= interstitialDismissingScreenEvent;
		RRAdNetworkMediationManager.interstitialFailedToReceiveAdEvent -= interstitialFailedToReceiveAdEvent;
		RRAdNetworkMediationManager.interstitialLeavingApplicationEvent -= interstitialLeavingApplicationEvent;
		RRAdNetworkMediationManager.interstitialPresentingScreenEvent -= interstitialPresentingScreenEvent;
		RRAdNetworkMediationManager.interstitialReceivedAdEvent -= interstitialReceivedAdEvent;
	}
	
	
	void adOpened() {
		Debug.Log(UnityConstants.LOG_TAG + "adClicked"); 
	}

	void adLeftApplication() {
		Debug.Log(UnityConstants.LOG_TAG + "ad Left Application");
	}
	
	void adClosed() {
		Debug.Log(UnityConstants.LOG_TAG + "adClosed"); 
	}
	
	/// <summary>
	/// Only the error text follows the tag, with no event name.
	/// </summary>
	void adFailed(string error) {
		Debug.Log(UnityConstants.LOG_TAG + error); 
	}
	
	void adLoadSucceeded() {
		Debug.Log(UnityConstants.LOG_TAG + "ad Loaded Successfully");
	}
	
	#region Interstitial Events
	
	/// <summary>
	/// The interstitial handlers log without UnityConstants.LOG_TAG, so a filter on that tag misses
	/// them.
	/// </summary>
	void interstitialDismissingScreenEvent() {
		Debug.Log( "interstitialDismissingScreenEvent" );
	}
	
	
	void interstitialFailedToReceiveAdEvent( string error ) {
		Debug.Log( "interstitialFailedToReceiveAdEvent: " + error);
	}
	
	
	void interstitialLeavingApplicationEvent() {
		Debug.Log( "interstitialLeavingApplicationEvent" );
	}
	
	
	void interstitialPresentingScreenEvent() {
		Debug.Log( "interstitialPresentingScreenEvent" );
	}
	
	
	void interstitialReceivedAdEvent() {
		Debug.Log( "interstitialReceivedAdEvent" );
	}

	#endregion

	
}
