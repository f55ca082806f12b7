/*
 * Declares the abstract ad-system contract that a platform subclass fills in: banner show and
 * hide, full-screen request, display and hide, server status checks and tablet detection. The
 * static INSTANCE gives other code the live subclass. Protected flags hold the full-version,
 * pause, banner and old-system state that subclasses share.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class RRAdSystem : MonoBehaviour
{
	protected bool m_isFullVersion;

	protected bool m_isPaused;

	protected bool m_isBannerShowing;

	protected bool m_skipLBBanner;

	protected Dictionary<ePlacementId, string> m_adPlacementIds;

	protected bool m_useOldSyetem;

	/// <summary>
	/// Starts true, so full-screen ads stay off until a subclass clears this flag.
	/// </summary>
	protected bool m_fullScreenDisabled = true;

	protected string m_publisherId = string.Empty;

	protected string m_serverUrl = string.Empty;

	public static RRAdSystem INSTANCE = null;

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

	public bool IsUsingOldSystem
	{
		get
		{
			return m_useOldSyetem;
		}
	}

	public abstract void InitServerInfo(string url);

	public abstract void Initialize(string publisherid, Dictionary<ePlacementId, string> adPlacementIds);

	public abstract void ShowBannerAd(bool skipLBBanner = false);

	public abstract void HideBannerAd();

	public abstract void RequestFullScreenAd(bool forceMedum = false);

	public abstract bool DisplayFullScreenAd();

	public abstract void HideFullScreenAd();

	public abstract void CheckServerStat();

	protected abstract bool IsTablet();
}
