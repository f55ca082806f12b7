/*
 * Ad sizes of the Amazon ad plugin, sent to Java as their numbers. The test screens and the older
 * ad system name the banners SIZE_..., RRAmazonAdController BANNER_... (the same numbers; its large
 * device fallback is SIZE_600x90); NONE is the controller's state with no ad and is never sent.
 */
public enum eAmazonAdSize
{
	NONE = -1,
	SIZE_300x50 = 0,
	SIZE_320x50 = 1,
	SIZE_300x250 = 2,
	SIZE_600x90 = 3,
	SIZE_728x90 = 4,
	SIZE_1024x50 = 5,
	INTERSTITIAL_480x320 = 6,
	INTERSTITIAL_320_480 = 7,
	BANNER_300x50 = SIZE_300x50,
	BANNER_320x50 = SIZE_320x50,
	BANNER_728x90 = SIZE_728x90
}
