/*
 * Declares the abstract contract for the older ad system. It mirrors RRAdSystem, but placements
 * are keyed by ePlacementIdOld and setup takes an ad-serve request URL. RRAndroidAdSystem forwards
 * to its static INSTANCE when the server selects the old system or a new-system ad fails.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class RRAdSystemOld : MonoBehaviour
{
	protected bool m_isFullVersion;

	protected bool m_isPaused;

	protected bool m_isBannerShowing;

	protected bool m_skipLBBanner;

	protected Dictionary<ePlacementIdOld, string> m_adPlacementIds;

	protected string m_requestURL = string.Empty;

	protected bool m_fullscreenActive;

	public static RRAdSystemOld INSTANCE = null;

	public bool FullVersion
	{
		get
		{
			return m_isFullVersion;
		}
		set
		{
			m_isFullVersion = value;
		}
	}

	public abstract void Initialize(string adServeRequestURL, Dictionary<ePlacementIdOld, string> adPlacementIds);

	public abstract void ShowBannerAd(bool skipLBBanner = false);

	public abstract void HideBannerAd();

	public abstract void RequestFullScreenAd(bool forceMedium = false);

	public abstract bool DisplayFullScreenAd();

	public abstract void HideFullScreenAd();

	protected abstract bool IsTablet();
}
