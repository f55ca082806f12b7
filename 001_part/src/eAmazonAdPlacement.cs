/*
 * Where the Amazon ad plugin puts an ad, sent to Java as the number.
 */
public enum eAmazonAdPlacement
{
	TopLeft = 0,
	TopCenter = 1,
	BottomCenter = 2,
	Centered = 3,
	ABOVE_GUI = 4,
	INTERSTITIAL = 5
}
