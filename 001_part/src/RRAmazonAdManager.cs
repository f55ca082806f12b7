/*
 * Receives the native ad plugin's callbacks as Unity messages and republishes them as static C#
 * events that any script can subscribe to. Each handler checks for subscribers before raising its
 * event, since invoking an event with none attached would throw.
 */
using System;
using UnityEngine;
using Prime31;

public class RRAmazonAdManager : AbstractManager
{
    /// <summary>
    /// Runs once before first use and registers this type with AbstractManager, which sets up the
    /// component that native callbacks are delivered to.
    /// </summary>
    static RRAmazonAdManager()
    {
        AbstractManager.initialize(typeof(RRAmazonAdManager));
    }

    public static event Action adCollapsedEvent;
    public static event Action<string> adFailedEvent;
    public static event Action<string> adLoadSucceededEvent;
    public static event Action adExpandedEvent;

    public static event Action interstitialLoadEvent;
    public static event Action interstitialFailedEvent;
    public static event Action interstitialCloseEvent;
    public static event Action interstitialOpenEvent;
    public static event Action interstitialCollapsedEvent;

	/// <summary>
	/// The string argument is required by the message signature and is ignored here.
	/// </summary>
	public void onAdCollapsed(string empty)
	{
		if(adCollapsedEvent != null)
			adCollapsedEvent();
	}

    public void onAdFailedToLoad(string error)
    {
        if (adFailedEvent != null)
            adFailedEvent(error);
    }
    /// <summary>
    /// adInfo is passed through unchanged to subscribers.
    /// </summary>
    public void onAdLoaded(string adInfo)
    {
        if (adLoadSucceededEvent != null)
            adLoadSucceededEvent(adInfo);
    }
    public void onAdExpanded(string empty)
    {
        if (adExpandedEvent != null)
            adExpandedEvent();
    }
    public void onInterstitialLoaded()
    {
        if (interstitialLoadEvent != null)
            interstitialLoadEvent();
    }
    public void onInterstitialFailed()
    {
        if (interstitialFailedEvent != null)
            interstitialFailedEvent();
    }
    public void onInterstitialClosed()
    {
        if (interstitialCloseEvent != null)
            interstitialCloseEvent();
    }

    public void onInterstitialOpen()
    {
        if (interstitialOpenEvent != null)
            interstitialOpenEvent();
    }

    public void onInterstitialCollapsed()
    {
        if (interstitialCollapsedEvent != null)
            interstitialCollapsedEvent();
    }

}
