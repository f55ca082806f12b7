/*
 * What the older ad system last requested. BannerType comes first: it is the state before any
 * request, so a failure then is handled as a banner's.
 */
public enum eAdTypeOld
{
	BannerType,
	InterstitialType
}
