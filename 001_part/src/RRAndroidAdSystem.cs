/*
 * Shows Android ads through RRAdNetworkMediation. The object registers as RRAdSystem.INSTANCE in
 * Awake and subscribes to mediation events in Start. Each request records currentPlacement, and
 * the failure handlers read it to step down to a smaller size or hand off to RRAdSystemOld. A
 * server config, fetched on start and on every resume, sets m_useOldSyetem; while it is set, the
 * public methods forward to RRAdSystemOld.INSTANCE. Initialize must succeed before ShowBannerAd
 * or RequestFullScreenAd's mediation path does anything, since the mediation paths index
 * m_adPlacementIds.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class RRAndroidAdSystem : RRAdSystem
{
	private eAdType currentAdType = eAdType.None;

	private ePlacementId currentPlacement;

	private eGoogleMobileAdsSize currentBannerType = eGoogleMobileAdsSize.SMART_BANNER;

	private bool m_adMobInitialized;

	/// <summary>
	/// Counts Update frames in which the banner is paused but still flagged as showing.
	/// </summary>
	private int resetCounter;

	private void Awake()
	{
		RRAdSystem.INSTANCE = this;
	}

	private void Start()
	{
		DontDestroyOnLoad(gameObject);
		RRAdNetworkMediationManager.adFailedEvent += adViewFailedToReceiveAdEvent;
		RRAdNetworkMediationManager.adLoadSucceededEvent += adViewDidReceiveAdEvent;
		RRAdNetworkMediationManager.interstitialFailedToReceiveAdEvent += interstitialFailedToReceiveAdEvent;
		RRAdNetworkMediationManager.interstitialReceivedAdEvent += interstitialDidReceiveAdEvent;
		// Fetches the server config once here; OnApplicationPause repeats the fetch on resume.
		CheckServerStat();
	}

	private void adViewDidReceiveAdEvent()
	{
		Debug.Log("adViewDidReceiveAdEvent");
		m_isBannerShowing = true;
	}

	private void adViewFailedToReceiveAdEvent(string error)
	{
		Debug.Log("adViewFailedToReceiveAdEvent: " + error);
		m_isBannerShowing = false;
		bool retrySmallerBanner = false;
		// Steps one size down per failure: a failed 728x90 retries at 468x60, and a failed 468x60
		// retries at 320x50. A failed 320x50 reaches the last branch and hands the banner to the
		// old system.
		if (currentPlacement == ePlacementId.AdSize_Tablet_468x60)
		{
			retrySmallerBanner = true;
			currentAdType = eAdType.BannerType;
			currentPlacement = ePlacementId.AdSize_Tablet_320x50;
			currentBannerType = eGoogleMobileAdsSize.BANNER;
		}
		else if (currentPlacement == ePlacementId.AdSize_Tablet_728x90)
		{
			retrySmallerBanner = true;
			currentAdType = eAdType.BannerType;
			currentPlacement = ePlacementId.AdSize_Tablet_468x60;
			currentBannerType = eGoogleMobileAdsSize.FULL_BANNER;
		}
		else if (currentPlacement == ePlacementId.AdSize_Tablet_320x250 || currentPlacement == ePlacementId.AdSize_320x250)
		{
			if (RRAdSystemOld.INSTANCE != null)
			{
				RRAdSystemOld.INSTANCE.RequestFullScreenAd();
			}
		}
		else if (RRAdSystemOld.INSTANCE != null)
		{
			RRAdSystemOld.INSTANCE.ShowBannerAd();
		}
		// The flag is set only when a smaller size exists; that size is then re-requested at
		// TopLeft with its own placement id.
		if (retrySmallerBanner)
		{
			RRAdNetworkMediation.createBanner(m_adPlacementIds[currentPlacement], currentBannerType, eGoogleMobileAdPlacement.eTopLeft);
		}
	}

	private void interstitialDidReceiveAdEvent()
	{
		Debug.Log("interstitialDidReceiveAdEvent");
		// Shows on load only between DisplayFullScreenAd, which clears m_fullScreenDisabled, and
		// HideFullScreenAd, which sets it again.
		if (!m_fullScreenDisabled)
		{
			RRAdNetworkMediation.displayInterstital();
		}
	}

	private void interstitialFailedToReceiveAdEvent(string error)
	{
		Debug.Log("interstitialFailedToReceiveAdEvent: " + error);
		// Only one fallback exists: the tablet 1024x768 placement retries with
		// AdMobInterstitialId, and a failure of any other placement ends here.
		if (currentPlacement == ePlacementId.AdSzie_Tablet_1024x768)
		{
			currentAdType = eAdType.InterstitialType;
			currentPlacement = ePlacementId.AdMobInterstitialId;
			RRAdNetworkMediation.requestInterstital(m_adPlacementIds[currentPlacement]);
		}
		else
		{
			Debug.Log("All Interstitial has failed!");
		}
	}

	public override void Initialize(string publisherid, Dictionary<ePlacementId, string> adPlacementIds)
	{
		// Exactly eight ids are required. Otherwise m_adMobInitialized stays false and
		// ShowBannerAd and RequestFullScreenAd's mediation path return early.
		if (adPlacementIds == null || adPlacementIds.Count != 8)
		{
			Debug.LogError("Placement ids are incomplete!!!");
			return;
		}
		m_adMobInitialized = true;
		m_publisherId = publisherid;
		m_adPlacementIds = adPlacementIds;
		RRAdNetworkMediation.init(m_publisherId);
	}

	public override void ShowBannerAd(bool skipLBBanner = false)
	{
		if (FullVersion || !m_adMobInitialized)
		{
			return;
		}
		// The old system is used only if the server chose it and an old instance exists; otherwise
		// the mediation path runs.
		if (m_useOldSyetem && RRAdSystemOld.INSTANCE != null)
		{
			RRAdSystemOld.INSTANCE.ShowBannerAd(skipLBBanner);
		}
		else
		{
			// Prevents a duplicate banner. The load-success event sets this flag, and failure or
			// HideBannerAd clears it.
			if (m_isBannerShowing)
			{
				return;
			}
			m_isPaused = false;
			if (IsTablet())
			{
				// Tablets get the 728x90 leaderboard unless skipLBBanner asks for the 468x60 size.
				if (skipLBBanner)
				{
					currentAdType = eAdType.BannerType;
					currentPlacement = ePlacementId.AdSize_Tablet_468x60;
					currentBannerType = eGoogleMobileAdsSize.FULL_BANNER;
				}
				else
				{
					currentAdType = eAdType.BannerType;
					currentPlacement = ePlacementId.AdSize_Tablet_728x90;
					currentBannerType = eGoogleMobileAdsSize.LEADERBOARD;
				}
			}
			else
			{
				currentAdType = eAdType.BannerType;
				currentPlacement = ePlacementId.AdSize_320x50;
				currentBannerType = eGoogleMobileAdsSize.BANNER;
			}
			RRAdNetworkMediation.createBanner(m_adPlacementIds[currentPlacement], currentBannerType, eGoogleMobileAdPlacement.eTopLeft);
		}
	}

	public override void HideBannerAd()
	{
		// Update reads m_isPaused to clean up a banner that loads after being hidden.
		m_isPaused = true;
		m_isBannerShowing = false;
		RRAdNetworkMediation.destroyBanner();
		// The old system's banner is hidden as well, whichever system showed one.
		if (RRAdSystemOld.INSTANCE != null)
		{
			RRAdSystemOld.INSTANCE.HideBannerAd();
		}
	}

	public override void RequestFullScreenAd(bool forceMedum = false)
	{
		if (FullVersion)
		{
			return;
		}
		if (m_useOldSyetem && RRAdSystemOld.INSTANCE != null)
		{
			RRAdSystemOld.INSTANCE.RequestFullScreenAd(forceMedum);
			return;
		}
		if (!m_adMobInitialized)
		{
			return;
		}
		// forceMedum shows a centered 300x250 banner instead of requesting an interstitial.
		if (forceMedum)
		{
			showMediumBanner();
			return;
		}
		currentAdType = eAdType.InterstitialType;
		currentPlacement = ePlacementId.AdMobInterstitialId;
		RRAdNetworkMediation.requestInterstital(m_adPlacementIds[currentPlacement]);
	}

	public override bool DisplayFullScreenAd()
	{
		if (m_useOldSyetem && RRAdSystemOld.INSTANCE != null)
		{
			return RRAdSystemOld.INSTANCE.DisplayFullScreenAd();
		}
		// If the interstitial is not ready yet, interstitialDidReceiveAdEvent shows it when it
		// loads. The method returns true only when an ad was shown right now.
		m_fullScreenDisabled = false;
		if (RRAdNetworkMediation.isInterstitalReady())
		{
			RRAdNetworkMediation.displayInterstital();
			return true;
		}
		return false;
	}

	public override void HideFullScreenAd()
	{
		// Set before forwarding, so an interstitial that loads afterwards is not displayed.
		m_fullScreenDisabled = true;
		if (m_useOldSyetem && RRAdSystemOld.INSTANCE != null)
		{
			RRAdSystemOld.INSTANCE.HideFullScreenAd();
		}
	}

	private void showMediumBanner()
	{
		m_isPaused = false;
		if (IsTablet())
		{
			currentAdType = eAdType.BannerType;
			currentPlacement = ePlacementId.AdSize_Tablet_320x250;
		}
		else
		{
			currentAdType = eAdType.BannerType;
			currentPlacement = ePlacementId.AdSize_320x250;
		}
		currentBannerType = eGoogleMobileAdsSize.MEDIUM_RECTANGLE;
		// Phone and tablet use the same 300x250 size but different placement ids. A failure routes
		// to the old system's full-screen request.
		RRAdNetworkMediation.createBanner(m_adPlacementIds[currentPlacement], currentBannerType, eGoogleMobileAdPlacement.eCenter, 1);
	}

	private bool CanShowAd()
	{
		return !m_isFullVersion && !m_isPaused;
	}

	protected override bool IsTablet()
	{
		// Large and extra-large screens both count as tablets.
		if (RRAdNetworkMediation.isLargeDevice() || RRAdNetworkMediation.isXLargeDevice())
		{
			return true;
		}
		return false;
	}

	public override void InitServerInfo(string url)
	{
		m_serverUrl = url;
	}

	private IEnumerator CheckServerConfig()
	{
		// An empty URL only logs, leaving m_useOldSyetem as it was.
		if (string.IsNullOrEmpty(m_serverUrl))
		{
			Debug.LogError("Server Config URL is empty!");
			yield return 0;
		}
		else
		{
			WWW www = new WWW(m_serverUrl);
			yield return www;
			if (www != null && !string.IsNullOrEmpty(www.text))
			{
				Debug.Log("Server response: " + www.text);
				// The response is read as {"status":{"admobmed":...}}; "0" selects the old system
				// and any other value selects mediation.
				Hashtable statusData = MiniJsonExtensions.hashtableFromJson(www.text);
				Hashtable configData = statusData["status"] as Hashtable;
				string admobmed = (string)configData["admobmed"];
				Debug.Log(admobmed);
				if (admobmed == "0")
				{
					m_useOldSyetem = true;
				}
				else
				{
					m_useOldSyetem = false;
				}
			}
			else
			{
				// An empty response leaves m_useOldSyetem unchanged.
				Debug.Log(www.error);
			}
		}
	}

	public override void CheckServerStat()
	{
		StartCoroutine(CheckServerConfig());
	}

	private void OnApplicationPause(bool pauseStatus)
	{
		// Runs on resume only, not when pausing.
		if (!pauseStatus)
		{
			CheckServerStat();
		}
	}

	private void Update()
	{
		// A banner that loads after HideBannerAd sets m_isBannerShowing while m_isPaused is still
		// true. On the second such frame, HideBannerAd runs again, destroying the banner and
		// clearing the flag.
		if (m_isPaused && m_isBannerShowing)
		{
			resetCounter++;
			if (resetCounter == 2)
			{
				resetCounter = 0;
				Debug.Log("Update Force Cleanup!");
				HideBannerAd();
			}
		}
	}
}
