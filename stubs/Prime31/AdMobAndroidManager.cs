// Stand-in for Prime31's AdMobAndroidManager: turns the AdMob plug-in's answers (named after the events)
// into its static events.
using System;

public class AdMobAndroidManager : AbstractManager
{
	/// <summary>
	/// No method here raises this, leavingApplicationEvent, presentingScreenEvent or the
	/// interstitial dismissing and leaving events, which Prime31's manager fires from its Java
	/// callbacks.
	/// </summary>
	public static event Action dismissingScreenEvent;
	public static event Action leavingApplicationEvent;
	public static event Action presentingScreenEvent;
	public static event Action receivedAdEvent;
	public static event Action<string> failedToReceiveAdEvent;
	public static event Action interstitialDismissingScreenEvent;
	public static event Action interstitialLeavingApplicationEvent;
	public static event Action interstitialPresentingScreenEvent;
	public static event Action interstitialReceivedAdEvent;
	public static event Action<string> interstitialFailedToReceiveAdEvent;

	static AdMobAndroidManager() { initialize(typeof(AdMobAndroidManager)); }

	public void receivedAd(string empty) { if (receivedAdEvent != null) receivedAdEvent(); }
	public void failedToReceiveAd(string error) { if (failedToReceiveAdEvent != null) failedToReceiveAdEvent(error); }
	public void interstitialReceivedAd(string empty) { if (interstitialReceivedAdEvent != null) interstitialReceivedAdEvent(); }
	public void interstitialFailedToReceiveAd(string error) { if (interstitialFailedToReceiveAdEvent != null) interstitialFailedToReceiveAdEvent(error); }
	public void interstitialPresentingScreen(string empty) { if (interstitialPresentingScreenEvent != null) interstitialPresentingScreenEvent(); }
}
