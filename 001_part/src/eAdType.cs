/*
 * What the mediation ad system last requested; None until the first request.
 */
public enum eAdType
{
	None,
	BannerType,
	InterstitialType
}
