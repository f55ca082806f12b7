/*
 * Shows banner, medium-rectangle and interstitial ads on Android. Each request goes to AdServe
 * first, then falls back to AdMob and then Amazon when a provider reports a failure. Start
 * subscribes to events from all three providers, and from then on the event handlers drive the
 * flow. They read and rewrite the shared currentType, currentPlacement and m_useFallBack fields to
 * decide the next provider and size. Initialize stores the placement-id dictionary that every show
 * path indexes, so it has to run before any ad is requested. Update and OnApplicationPause tear
 * banners down while paused and bring them back on resume.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class RRAndroidAdSystemOld : RRAdSystemOld
{	
	/// <summary>
	/// One-time init flags for each provider. otherNetworkAd also sets the AdMob and Amazon flags
	/// when it initializes that provider with a supplied publisher id, so InitAdMob and InitAmazon
	/// will not re-init with the default ids.
	/// </summary>
	private bool m_serveInitialized = false;
	private bool m_adMobInitialized = false;
	private bool m_amazonInitialized = false;
	/// <summary>
	/// Kind of ad last requested (banner or interstitial); the failure handlers branch on it to
	/// choose the fallback.
	/// </summary>
	private eAdTypeOld currentType;
	/// <summary>
	/// Placement last requested, also used as the size key across all three providers; failure
	/// handlers rewrite it as they step down to smaller sizes.
	/// </summary>
	private ePlacementIdOld currentPlacement;
	private AdServeAndroidAd currentBannerType;
	
	/// <summary>
	/// True once AdServe failed and the request moved to AdMob/Amazon with device-chosen sizes.
	/// ShowBannerAd and RequestFullScreenAd reset it, and ReportClick skips reporting while it is
	/// set.
	/// </summary>
	private bool m_useFallBack = false;
	/// <summary>
	/// Values parsed from the comma-separated info string in otherNetworkAd and reused by later
	/// AdMob/Amazon calls and click reports.
	/// </summary>
	private string m_nativeAdProvider 	= string.Empty;
	private string m_nativeReportId 	= string.Empty;
	private string m_nativePubId 		= string.Empty;
	private string m_nativeClickURL 	= string.Empty;
	private string m_nativeAdUnitId		= string.Empty;
	private string m_eCPM 				= string.Empty;
	
	/// <summary>
	/// Set when any provider reports a loaded banner and cleared by HideBannerAd; ShowBannerAd does
	/// nothing while it is set.
	/// </summary>
	private bool m_anyBannerShowing = false;
	/// <summary>
	/// Frames counted by Update while paused with a banner still marked showing.
	/// </summary>
	private int	resetCounter = 0;
	
	//- Call Backs --
	public static event Action onInterstitialReceivedEvent;
	public static event Action onInterstitialClosedEvent;
	
	// constructor
	public RRAndroidAdSystemOld () {}
	
	//--------------------------------------------------------------------------------
	void Awake()
	{
		// Registers this component as the shared instance before any Start runs.
		RRAdSystemOld.INSTANCE = this;
	}
	
	/// <summary>
	/// Initializes ad providers listeners.
	/// </summary>
	void Start()
	{
		//- Set as Persistant -----------------------------------
		DontDestroyOnLoad(this.gameObject);
		//- Adjust Ad System ------------------------------------
		AdServeAndroidManager.adClickedEvent 			+= adClicked;
		// AdServe banner and interstitial events; AdServe is the first provider tried for every
		// request.
		AdServeAndroidManager.adClosedEvent 			+= adClosed;
		AdServeAndroidManager.adShownEvent 				+= adShown;
		AdServeAndroidManager.adLoadSucceededEvent 	+= adLoadSucceeded;
		AdServeAndroidManager.failedToReceiveAdEvent 	+= failedToReceiveAd;
		AdServeAndroidManager.adOtherAdNetworkEvent 	+= otherNetworkAd;
		//- AdMob ------------------------------------------------
		AdMobAndroidManager.dismissingScreenEvent 				+= dismissingScreenEvent;
		AdMobAndroidManager.failedToReceiveAdEvent 				+= failedToReceiveAdEvent;
		AdMobAndroidManager.leavingApplicationEvent 				+= leavingApplicationEvent;
		AdMobAndroidManager.presentingScreenEvent 				+= presentingScreenEvent;
		AdMobAndroidManager.receivedAdEvent 					+= receivedAdEvent;
		// AdMob banner and interstitial events arrive separately, so the two kinds of failure have
		// their own handlers.
		AdMobAndroidManager.interstitialDismissingScreenEvent 	+= interstitialDismissingScreenEvent;
		AdMobAndroidManager.interstitialFailedToReceiveAdEvent 	+= interstitialFailedToReceiveAdEvent;
		AdMobAndroidManager.interstitialLeavingApplicationEvent 	+= interstitialLeavingApplicationEvent;
		AdMobAndroidManager.interstitialPresentingScreenEvent 	+= interstitialPresentingScreenEvent;
		AdMobAndroidManager.interstitialReceivedAdEvent 			+= interstitialReceivedAdEvent;
		//- Amazon ------------------------------------------------
		RRAmazonAdManager.adCollapsedEvent 					+= adCollapsed;
		RRAmazonAdManager.adExpandedEvent 					+= adExpanded;
		RRAmazonAdManager.adFailedEvent 					+= adFailed;
		// Binds the string overload of adLoadSucceeded, not the AdServe no-argument one.
		RRAmazonAdManager.adLoadSucceededEvent 				+= adLoadSucceeded;
	}
	
	/// <summary>
	/// Initialize the specified adServeRequestURL and adPlacementIds.
	/// </summary>
	/// <param name="adServeRequestURL">
	/// A <see cref="System.String"/>
	/// </param>
	/// <param name="adPlacementIds">
	/// A <see cref="Dictionary<ePlacementIdOld, System.String>"/>
	/// </param>
	public override void Initialize(string adServeRequestURL, Dictionary<ePlacementIdOld, string> adPlacementIds)
	{
		m_requestURL = adServeRequestURL;		
		// Stored before InitAdServe because the show methods index this dictionary by placement.
		m_adPlacementIds = adPlacementIds;
		InitAdServe ();
	}

	/// <summary>
	/// Shows the banner ad.
	/// </summary>
	public override void ShowBannerAd(bool skipLBBanner = false)
	{
		if(FullVersion)
			return;
		
		// Only requests when nothing is loaded. HideBannerAd first destroys banners on all three
		// providers and sets m_isPaused, so the unpause must follow it or CanShowAd would block
		// the AdMob/Amazon fallbacks.
		if(!m_anyBannerShowing)
		{
			HideBannerAd ();
			m_isPaused = false;
			m_useFallBack = false;
			m_skipLBBanner = skipLBBanner;
			currentType = eAdTypeOld.BannerType;
			ShowAdServeBannerAd ();
		}
	}
	
	/// <summary>
	/// Hides the banner ad.
	/// </summary>
	public override void HideBannerAd ()
	{
		Debug.Log("--->>>>HideBannerAd");
		m_isPaused = true;
		m_anyBannerShowing = false;
		
		DestroyAdServe ();
		DestroyAdMob ();
		DestroyAmazon ();
	}
	
	/// <summary>
	/// Requests the full screen ad, or the medium rectangle when forced.
	/// </summary>
	public override void RequestFullScreenAd(bool forceMedium = false)
	{
		if(FullVersion)
			return;
		
		// Each new full-screen request starts again from AdServe with no fallback.
		m_useFallBack = false;
		currentType = eAdTypeOld.InterstitialType;
		
		if(forceMedium)
			ShowAdServeMediumAd();
		else
		{
			ShowAdServeInterstitial();
		}
	}
	
	/// <summary>
	/// Displays the interstitial.
	/// </summary>
	public override bool DisplayFullScreenAd()
	{
		// Set before the checks so that, if the ad is not loaded yet, adLoadSucceeded or
		// interstitialReceivedAdEvent displays it when it arrives. Returns true only when an ad is
		// shown right now; any other placement returns false.
		m_fullscreenActive = true;
		
		if(currentPlacement == ePlacementIdOld.AdServeInterstitial)
		{
			if(AdServeAndroid.intrestitialIsLoaded())
			{
				AdServeAndroid.displayInterstital();
				return true;
			}
			return false;
		}
		else if(currentPlacement == ePlacementIdOld.AdMobInterstitialId)
		{
			if(AdMobAndroid.isInterstitalReady()) 
			{
				AdMobAndroid.displayInterstital();
				return true;
			}
			return false;
		}
		return false;
	}
	
	/// <summary>
	/// Hides the interstitial.
	/// </summary>
	public override void HideFullScreenAd()
	{
		m_fullscreenActive = false;
	}
	
	/// <summary>
	/// Determines whether this instance is tablet.
	/// </summary>
	/// <returns>
	/// <c>true</c> if this instance is tablet; otherwise, <c>false</c>.
	/// </returns>
	protected override bool IsTablet()
	{
		return AdServeAndroid.isTablet();
	}
	
	/// <summary>
	/// Returns is we can display an ad based on various properties, such as pausing and full version
	/// </summary>
	private bool CanShowAd()
	{
		// Pausing comes from HideBannerAd and is undone by the show calls.
		return !m_isFullVersion && !m_isPaused;
	}
	
	//------------------------------------------------------------------
	//--	AdServe 
	//------------------------------------------------------------------

	/// <summary>
	/// Initializes AdServe.
	/// </summary>
	private void InitAdServe()
	{
		// The guard makes repeat calls from the show methods no-ops.
		if(!m_serveInitialized)
		{
			m_serveInitialized = true;
			AdServeAndroid.init(string.Empty, m_requestURL);	
		}
	}
	
	/// <summary>
	/// Shows the ad serve banner ad.
	/// </summary>
	private void ShowAdServeBannerAd ()
	{
		if(FullVersion)
			return;
		
		// Tablets get 728x90 unless the caller asked to skip it, in which case they get 468x60;
		// phones get 320x50.
		if(IsTablet())
		{
			if(m_skipLBBanner)
			{
				currentPlacement = ePlacementIdOld.AdSize_Tablet_468x60;
				currentBannerType = AdServeAndroidAd.tablet468x60;
			}
			else
			{
				currentPlacement = ePlacementIdOld.AdSize_Tablet_728x90;
				currentBannerType = AdServeAndroidAd.tablet728x90;
			}
				
		}
		else
		{
			currentPlacement = ePlacementIdOld.AdSize_320x50;
			currentBannerType = AdServeAndroidAd.phone320x50;
		}

		// Needed here because createBanner below uses the placement id chosen above.
		InitAdServe();
		AdServeAndroid.createBanner (m_adPlacementIds[currentPlacement], currentBannerType, AdServeAdPlacement.TopLeft);			
	}
	
	/// <summary>
	/// Shows an ad serve 300x250
	/// </summary>
	private void ShowAdServeMediumAd ()
	{
		if(FullVersion)
			return;
		
		m_isPaused = false;
		// The placement key differs by device, but the AdServe ad type is tablet300x250 in both
		// branches.
		if(IsTablet())
		{
			currentPlacement = ePlacementIdOld.AdSize_Tablet_320x250;
			currentBannerType = AdServeAndroidAd.tablet300x250;
		}
		else
		{
			currentPlacement = ePlacementIdOld.AdSize_320x250;
			currentBannerType = AdServeAndroidAd.tablet300x250;
		}
		
		InitAdServe();
		AdServeAndroid.createBanner (m_adPlacementIds[currentPlacement], currentBannerType, AdServeAdPlacement.TopLeft);
	}

	
	/// <summary>
	/// Shows an ad serve interstitial ad.
	/// </summary>
	private void ShowAdServeInterstitial ()
	{
		if(FullVersion)
			return;
		
		InitAdServe();
		
		// Makes DisplayFullScreenAd and adLoadSucceeded treat the result as an AdServe
		// interstitial.
		currentPlacement = ePlacementIdOld.AdServeInterstitial;
		AdServeAndroid.requestInterstital(m_adPlacementIds[currentPlacement], m_requestURL);		
	}

		
	/// <summary>
	/// Destroys the ad serve.
	/// </summary>
	private void DestroyAdServe ()
	{
		AdServeAndroid.destroyBanner();
	}
	
	//---	start of AdServe Event Handlers	-------------
	void adClicked()
	{
		Debug.Log ("adClicked");	
	}
	
	void adClosed()
	{
		Debug.Log ("adClosed");	
		// AdServe's close is forwarded as the interstitial-closed callback.
		if(onInterstitialClosedEvent != null)
			onInterstitialClosedEvent();
	}

	void adShown()
	{
		Debug.Log ("adShown");	
	}
	
	void adLoadSucceeded()
	{
		Debug.Log ("adLoadSucceeded");
		// Any non-interstitial placement counts as a loaded banner, medium rectangles included.
		if(currentPlacement != ePlacementIdOld.AdServeInterstitial)
			m_anyBannerShowing = true;
		
		if(currentPlacement == ePlacementIdOld.AdServeInterstitial && m_fullscreenActive)
		{
			// Displays now if DisplayFullScreenAd was already called before the ad arrived.
			AdServeAndroid.displayInterstital();
		}
		
		if(currentPlacement == ePlacementIdOld.AdServeInterstitial && onInterstitialReceivedEvent != null)
			onInterstitialReceivedEvent();
	}

	void failedToReceiveAd()
	{
		Debug.Log ("failedToReceiveAd");
		
		// Assumes the request goes to fallback, then undoes that for sizes that can step down. For
		// example, a tablet banner at 728x90 fails and 468x60 is created; that fails and 320x50 is
		// created; that fails and the banner goes to AdMob.
		m_useFallBack = true;
		
		if(currentType == eAdTypeOld.BannerType)
		{
			if(currentPlacement == ePlacementIdOld.AdSize_Tablet_728x90)
			{
				m_useFallBack = false;
				currentPlacement = ePlacementIdOld.AdSize_Tablet_468x60;
				currentBannerType = AdServeAndroidAd.tablet468x60;
				AdServeAndroid.createBanner (m_adPlacementIds[currentPlacement], currentBannerType, AdServeAdPlacement.TopLeft);
			}
			else if(currentPlacement == ePlacementIdOld.AdSize_Tablet_468x60)
			{
				m_useFallBack = false;
				currentPlacement = ePlacementIdOld.AdSize_320x50;
				currentBannerType = AdServeAndroidAd.phone320x50;
				AdServeAndroid.createBanner (m_adPlacementIds[currentPlacement], currentBannerType, AdServeAdPlacement.TopLeft);
			}
		}
		
		if(m_useFallBack)
		{
			if(currentType == eAdTypeOld.BannerType)
			{
				ShowAdMobBanner(m_adPlacementIds[ePlacementIdOld.AdMobBannerId]);
			}
			else if(currentPlacement == ePlacementIdOld.AdSize_320x250 || currentPlacement == ePlacementIdOld.AdSize_Tablet_320x250)
			{
				ShowAdMobMedium(m_adPlacementIds[ePlacementIdOld.AdMobBannerId]);
			}
			else
			{
				ShowAdMobInterstitial(m_adPlacementIds[ePlacementIdOld.AdMobInterstitialId]);
			}
		}
	}
	
	/// <summary>
	/// Field layout by index: 0 provider, 1 publisher id, 3 report id, 4 click URL, 5 ad unit id, 6
	/// eCPM (read only for Amazon); index 2 is not read. Missing trailing fields stay empty.
	/// </summary>
	void otherNetworkAd(string info)
	{
		Debug.Log ("otherNetworkAd : "+info);
		string[] values	= info.Split(',');
		// Cleared so values from a previous redirect are not reused; the provider is overwritten
		// just below.
		m_nativePubId = m_nativeReportId = m_nativeClickURL = m_nativeAdUnitId = m_eCPM = string.Empty;
		
		if(values.Length > 0)
			m_nativeAdProvider = values[0];		
			                                   
		if(values.Length > 1)
			m_nativePubId = values[1];
		
		if(values.Length > 3)
			m_nativeReportId = values[3];
				
		if(values.Length > 4)
			m_nativeClickURL = values[4];
		
		if(values.Length > 5)
			m_nativeAdUnitId = values[5];
		
		// Only the exact string "admob" selects AdMob; every other provider value takes the Amazon
		// path.
		if(m_nativeAdProvider == "admob")
		{
			if(m_nativePubId != string.Empty)
			{
				m_adMobInitialized = true;
				AdMobAndroid.init(m_nativePubId);
			}
			
			if(currentType == eAdTypeOld.InterstitialType)
			{
				// An empty ad unit id falls back to the configured AdMob interstitial id.
				if(m_nativeAdUnitId == string.Empty)
					m_nativeAdUnitId = m_adPlacementIds[ePlacementIdOld.AdMobInterstitialId];
				
				ShowAdMobInterstitial(m_nativeAdUnitId);
			}
			else
			{
				// Same default for banners, using the configured AdMob banner id.
				if(m_nativeAdUnitId == string.Empty)
					m_nativeAdUnitId = m_adPlacementIds[ePlacementIdOld.AdMobBannerId];
	
				ShowAdMobBanner(m_nativeAdUnitId);
			}
			
		}
		else // Its Amazon
		{
			if(m_nativePubId != string.Empty)
			{
				m_amazonInitialized = true;
				RRAmazonAd.setPubliserKey(m_nativePubId);
			}
			
			if(values.Length > 6)
				m_eCPM = values[6];
			
			if(currentType == eAdTypeOld.InterstitialType)
			{
				// Reports the report id in the second argument, the same form the failure handlers
				// use, then restarts the full-screen request from AdServe.
				AdServeAndroid.setNativeReportId(string.Empty, m_nativeReportId);
				RequestFullScreenAd();
			}
			else
			{
				// m_useFallBack is false here unless a failure set it, so the banner size follows
				// currentPlacement.
				ShowAmazonBanner();
			}
		}
	}

	//---	end of AdServe Event Handlers	-------------
	
	
	
	//------------------------------------------------------------------
	//--	AdMob 
	//------------------------------------------------------------------
		
	/// <summary>
	/// Initializes AdMob.
	/// </summary>
	private void InitAdMob()
	{
		if(!m_adMobInitialized)
		{
			m_adMobInitialized = true;
			// Uses the configured publisher id; skipped if otherNetworkAd already initialized
			// AdMob.
			AdMobAndroid.init(m_adPlacementIds[ePlacementIdOld.AdMobPublisherId]);
		}
	}
	
	/// <summary>
	/// Shows the ad mob banner.
	/// </summary>
	private void ShowAdMobBanner(string adUnitId)
	{
		// Also blocked while paused, unlike the medium and interstitial paths.
		if(!CanShowAd()) 
			return;
		
		InitAdMob();	
		
		// In fallback the size is chosen from the device as in ShowAdServeBannerAd. Otherwise
		// currentPlacement is mapped: 320x50 keys give a phone banner, and both tablet banner keys
		// give 468x60. Other placements create nothing.
		if(m_useFallBack)
		{
			if(IsTablet())
			{
				if(m_skipLBBanner)
				{
					currentPlacement = ePlacementIdOld.AdSize_Tablet_468x60;
					AdMobAndroid.createBanner(adUnitId, AdMobAndroidAd.tablet468x60, AdMobAdPlacement.TopLeft);	
				}
				else
				{
					currentPlacement = ePlacementIdOld.AdSize_Tablet_728x90;
					AdMobAndroid.createBanner(adUnitId, AdMobAndroidAd.tablet728x90, AdMobAdPlacement.TopLeft);
				}
			}
			else
			{
				currentPlacement = ePlacementIdOld.AdSize_320x50;
				AdMobAndroid.createBanner(adUnitId, AdMobAndroidAd.phone320x50, AdMobAdPlacement.TopLeft);
			}
		}
		else
		{
			switch(currentPlacement)
			{
				case ePlacementIdOld.AdSize_320x50:
				case ePlacementIdOld.AdSize_Tablet_320x50:
					AdMobAndroid.createBanner(adUnitId, AdMobAndroidAd.phone320x50, AdMobAdPlacement.TopLeft);
					break;
				case ePlacementIdOld.AdSize_Tablet_468x60:
				case ePlacementIdOld.AdSize_Tablet_728x90:
					AdMobAndroid.createBanner(adUnitId, AdMobAndroidAd.tablet468x60, AdMobAdPlacement.TopLeft);
					break;
			}
		}
	}
	
	/// <summary>
	/// Requests the medium rectangle.
	/// </summary>
	private void ShowAdMobMedium(string adUnitId)
	{
		if(FullVersion)
			return;
		
		InitAdMob();
		
		// Set to the tablet medium key on every device; failedToReceiveAdEvent relies on it to
		// route a medium failure to Amazon.
		currentPlacement = ePlacementIdOld.AdSize_Tablet_320x250;
		AdMobAndroid.createBanner(adUnitId, AdMobAndroidAd.tablet300x250, AdMobAdPlacement.TopLeft);
	}
	
	/// <summary>
	/// Shows the ad mob interstitial.
	/// </summary>
	private void ShowAdMobInterstitial(string adUnitId)
	{
		if(FullVersion)
			return;
		
		InitAdMob();
		
		// Makes DisplayFullScreenAd use AdMob's ready check and display call.
		currentPlacement = ePlacementIdOld.AdMobInterstitialId;
		AdMobAndroid.requestInterstital(adUnitId);
	}
	
	/// <summary>
	/// Destroys the banner.
	/// </summary>
	private void DestroyAdMob()
	{
		AdMobAndroid.destroyBanner();
	}

	//-- AdMob Event Handlers ----------------------
	void dismissingScreenEvent()
	{
		Debug.Log("dismissingScreenEvent");
	}
	
	void failedToReceiveAdEvent( string error )
	{
		Debug.Log("failedToReceiveAdEvent: "+error);
		// Reports the failure with the report id in the second argument.
		AdServeAndroid.setNativeReportId(string.Empty, m_nativeReportId);
		
		// Branches are checked in order. A fallback banner goes to Amazon; a 468x60 retries on
		// AdServe; a medium goes to Amazon medium; anything else retries AdServe at 320x50.
		if(m_useFallBack && currentPlacement != ePlacementIdOld.AdSize_Tablet_320x250)
		{
			ShowAmazonBanner();
		}
		else if(currentPlacement == ePlacementIdOld.AdSize_Tablet_468x60)
		{
			currentBannerType = AdServeAndroidAd.tablet468x60;
			AdServeAndroid.createBanner (m_adPlacementIds[currentPlacement], currentBannerType, AdServeAdPlacement.TopLeft);
		}
		else if(currentPlacement == ePlacementIdOld.AdSize_Tablet_320x250)
		{
			ShowAmazonMedium();
		}
		else
		{
			currentPlacement = ePlacementIdOld.AdSize_320x50;
			currentBannerType = AdServeAndroidAd.phone320x50;
			AdServeAndroid.createBanner (m_adPlacementIds[currentPlacement], currentBannerType, AdServeAdPlacement.TopLeft);
		}
	}
	
	void leavingApplicationEvent()
	{
		Debug.Log("leavingApplicationEvent");
		
		// Reports the stored click URL when AdMob sends the user out of the app.
		StartCoroutine( ReportClick(m_nativeClickURL) );
	}
	
	void presentingScreenEvent()
	{
		Debug.Log("presentingScreenEvent");
	}
	
	void receivedAdEvent()
	{
		Debug.Log("receivedAdEvent");
		m_anyBannerShowing = true;
		
		// Success reports the report id in the first argument.
		AdServeAndroid.setNativeReportId(m_nativeReportId, string.Empty);
	}

	void interstitialDismissingScreenEvent()
	{
		Debug.Log("interstitialDismissingScreenEvent");

		if(onInterstitialClosedEvent != null)
			onInterstitialClosedEvent();
	}
	
	void interstitialFailedToReceiveAdEvent( string error )
	{
		Debug.Log("interstitialFailedToReceiveAdEvent: "+error);
		// Outside fallback, the request restarts on AdServe; in fallback the failure ends the
		// attempt.
		if(!m_useFallBack)
		{
			RequestFullScreenAd();	
		}
	}
	
	void interstitialLeavingApplicationEvent()
	{
		Debug.Log("interstitialLeavingApplicationEvent");
		StartCoroutine( ReportClick(m_nativeClickURL) );
	}
	
	void interstitialPresentingScreenEvent()
	{
		Debug.Log("interstitialPresentingScreenEvent");
	}
	
	void interstitialReceivedAdEvent()
	{
		Debug.Log("interstitialReceivedAdEvent");
		AdServeAndroid.setNativeReportId(m_nativeReportId, string.Empty);
		
		// Displays at once if a display was already requested.
		if(m_fullscreenActive)
		AdMobAndroid.displayInterstital();
		
		if(onInterstitialReceivedEvent != null)
			onInterstitialReceivedEvent();
	}


	//------------------------------------------------------------------
	//--	Amazon 
	//------------------------------------------------------------------
	
	
	/// <summary>
	/// Initializes Amazon.
	/// </summary>
	private void InitAmazon()
	{
		if(!m_amazonInitialized)
		{
			m_amazonInitialized = true;
			// Skipped if otherNetworkAd already set the publisher key.
			RRAmazonAd.init(m_adPlacementIds[ePlacementIdOld.AmazonPublisherId], false);
		}
	}
	
	/// <summary>
	/// Shows the amazon banner.
	/// </summary>
	private void ShowAmazonBanner()
	{
		if(!CanShowAd()) 
			return;
		
		InitAmazon ();
		
		// Same size choice as ShowAdMobBanner; Amazon's 600x90 stands in for 468x60.
		if(m_useFallBack)
		{
			if(IsTablet())
			{
				if(m_skipLBBanner)
				{
					currentPlacement = ePlacementIdOld.AdSize_Tablet_468x60;
					RRAmazonAd.createBanner(eAmazonAdSize.SIZE_600x90, eAmazonAdPlacement.TopLeft, false, m_eCPM);
				}
				else
				{
					currentPlacement = ePlacementIdOld.AdSize_Tablet_728x90;
					RRAmazonAd.createBanner(eAmazonAdSize.SIZE_728x90, eAmazonAdPlacement.TopLeft, false, m_eCPM);
				}
			}
			else
			{
				currentPlacement = ePlacementIdOld.AdSize_320x50;
				RRAmazonAd.createBanner(eAmazonAdSize.SIZE_320x50, eAmazonAdPlacement.TopLeft, false, m_eCPM);
			}
		}
		else
		{
			switch(currentPlacement)
			{
				case ePlacementIdOld.AdSize_320x50:
					RRAmazonAd.createBanner(eAmazonAdSize.SIZE_320x50, eAmazonAdPlacement.TopLeft, false, m_eCPM);
					break;
				case ePlacementIdOld.AdSize_Tablet_468x60:
					RRAmazonAd.createBanner(eAmazonAdSize.SIZE_600x90, eAmazonAdPlacement.TopLeft, false, m_eCPM);
					break;
				case ePlacementIdOld.AdSize_Tablet_728x90:
					RRAmazonAd.createBanner(eAmazonAdSize.SIZE_728x90, eAmazonAdPlacement.TopLeft, false, m_eCPM);
					break;
			}
		}
	}
	
	/// <summary>
	/// Requests the medium rectangle.
	/// </summary>
	private void ShowAmazonMedium()
	{
		if(FullVersion)
			return;
		
		InitAmazon();
		
		// Set to the phone medium key whatever the device.
		currentPlacement = ePlacementIdOld.AdSize_320x250;
		RRAmazonAd.createBanner(eAmazonAdSize.SIZE_300x250, eAmazonAdPlacement.TopLeft, false, m_eCPM);	
	}
	
	/// <summary>
	/// Destroys the banner.
	/// </summary>
	private void DestroyAmazon()
	{
		RRAmazonAd.destroyBanner();
	}
	
	//---	start of Amazon Event Handlers	-------------
	void adCollapsed()
	{
		Debug.Log ("adClicked");	
		// A collapse is treated as a click and reported.
		StartCoroutine( ReportClick(m_nativeClickURL) );
	}
	
	void adExpanded()
	{
		Debug.Log ("adClosed");	
	}
	
	void adFailed(string error)
	{
		Debug.Log(error);
		
		// A 728x90 failure steps down once to 600x90 with no eCPM. Any other failure is reported;
		// outside fallback it retries on AdServe (interstitial, tablet 468x60, or phone 320x50),
		// and in fallback it stops.
		if(currentPlacement == ePlacementIdOld.AdSize_Tablet_728x90)
		{
			currentPlacement = ePlacementIdOld.AdSize_Tablet_468x60;
			RRAmazonAd.createBanner(eAmazonAdSize.SIZE_600x90, eAmazonAdPlacement.TopLeft, false, string.Empty);
		}
		else
		{
			AdServeAndroid.setNativeReportId(string.Empty, m_nativeReportId);
			if(!m_useFallBack)
			{
				if(currentType == eAdTypeOld.InterstitialType)
				{
					RequestFullScreenAd();
				}
				else
				{
					if(currentPlacement == ePlacementIdOld.AdSize_Tablet_468x60)
					{
						currentPlacement = ePlacementIdOld.AdSize_Tablet_468x60;
						currentBannerType = AdServeAndroidAd.tablet468x60;
						AdServeAndroid.createBanner (m_adPlacementIds[currentPlacement], currentBannerType, AdServeAdPlacement.TopLeft);
					}
					else
					{
						currentPlacement = ePlacementIdOld.AdSize_320x50;
						currentBannerType = AdServeAndroidAd.phone320x50;
						AdServeAndroid.createBanner (m_adPlacementIds[currentPlacement], currentBannerType, AdServeAdPlacement.TopLeft);
					}	
				}
			}
		}
	}
	
	void adLoadSucceeded(string info)
	{
		Debug.Log(info);
		m_anyBannerShowing = true;
		// Amazon success marks a banner showing and reports as a success.
		AdServeAndroid.setNativeReportId(m_nativeReportId, string.Empty);
	}

	//---	end of Amazon Event Handlers	-------------

	private IEnumerator ReportClick( string url )
	{
		// Only reports when not in fallback; either way the coroutine ends with a final yield.
		if(!m_useFallBack)
		{
			WWW report = new WWW(url);
		
			yield return report;
			
			if (report.error != null)
				Debug.Log( "Report Error: " + report.error +" URL: "+url);
			else
				Debug.Log( "Reported at: " + url);
		}
		yield return 0;
	}

	void Update ()
	{
		// Catches a banner that loaded after HideBannerAd. After two such frames it hides again,
		// which clears m_anyBannerShowing and stops the count. The counter is not reset when the
		// condition is false, so the frames need not be consecutive.
		if(m_isPaused && m_anyBannerShowing)
		{
			resetCounter++;
			if(resetCounter == 2)
			{
				resetCounter = 0;
				Debug.Log("Update Force Cleanup!");
				HideBannerAd();	
			}
		}
	}
	
	/// <summary>
	/// Remembers whether a banner was up when the app paused, so resume can restore it.
	/// </summary>
	private bool m_adWasActive = false;
	void OnApplicationPause(bool paused)
	{
		if(paused)
		{
			m_adWasActive = m_anyBannerShowing;
			// Backgrounding always tears down banners.
			HideBannerAd ();
		}
		else if(m_adWasActive)
		{
			m_adWasActive = false;
			// Restores with the last skip-leaderboard choice; after HideBannerAd
			// m_anyBannerShowing is false, so ShowBannerAd will request again.
			ShowBannerAd(m_skipLBBanner);
		}
	}
}
