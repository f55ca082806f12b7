/*
 * Turns incoming plugin callbacks into static C# events that any script can subscribe to. The
 * public instance methods are the entry points for those callbacks. Each one raises its matching
 * event only when that event has subscribers, because invoking a null event throws. init forwards
 * the ad unit id to the static wrapper, so both classes go through the same Java object.
 */
using System;
using UnityEngine;
using Prime31;

public class RRAdNetworkMediationManager : AbstractManager {
	static public event Action adClosedEvent;
	static public event Action<string> adFailedEvent;
	static public event Action adLoadSucceededEvent;
	static public event Action adOpenedEvent;
	static public event Action adLeftApplicationEvent;
	static public event Action interstitialReceivedAdEvent;
	static public event Action interstitialDismissingScreenEvent;
	static public event Action<string> interstitialFailedToReceiveAdEvent;
	static public event Action interstitialLeavingApplicationEvent;
	static public event Action interstitialPresentingScreenEvent;

	/// <summary>
	/// Runs once before the type is first used, handing the type to the base class's initialize.
	/// </summary>
	static RRAdNetworkMediationManager() {
		initialize( typeof( RRAdNetworkMediationManager ) );
	}
	
	
	public void init(string adUnitId) {
        	Debug.Log(UnityConstants.LOG_TAG + "unity initialize RRAdNetworkMediationManager!"); 

		RRAdNetworkMediation.init(adUnitId);
	}
    
    public void onAdClosed() {
		if (adClosedEvent != null)
        	adClosedEvent();
		
	}
	
	public void onAdFailedToLoad(string error) {
	       if (adFailedEvent != null)
			adFailedEvent(error);
		
	}
	
	public void onAdLeftApplication() {
		 if (adLeftApplicationEvent != null)
			adLeftApplicationEvent();
		
	}
	
	public void onAdOpened() {
		if (adOpenedEvent != null)
			adOpenedEvent();

	}
	
	public void onAdLoaded() {
	
        Debug.Log(UnityConstants.LOG_TAG + "onAdLoaded in unity"); 
		if (adLoadSucceededEvent != null)
			adLoadSucceededEvent();
	}
	
	
	/// <summary>
	/// The string parameter is not read; the interstitial callbacks keep a one-string signature
	/// even when they carry no data.
	/// </summary>
	public void interstitialDismissingScreen(string empty) {
		if (interstitialDismissingScreenEvent != null)
			interstitialDismissingScreenEvent();
	}
	
	/// <summary>
	/// Unlike the other interstitial callbacks, this one forwards its string to subscribers.
	/// </summary>
	public void interstitialFailedToReceiveAd(string error) {
		if (interstitialFailedToReceiveAdEvent != null)
			interstitialFailedToReceiveAdEvent(error);
	}
	
	public void interstitialLeavingApplication(string empty) {
		if (interstitialLeavingApplicationEvent != null)
			interstitialLeavingApplicationEvent();
	}
	
	public void interstitialPresentingScreen(string empty) {
		if (interstitialPresentingScreenEvent != null)
			interstitialPresentingScreenEvent();
	}

	public void interstitialReceivedAd(string empty) {
		if (interstitialReceivedAdEvent != null)
			interstitialReceivedAdEvent();
	}

	
}
