/*
 * Keys of the ad unit ids the mediation ad system is given; Initialize wants all eight.
 */
public enum ePlacementId
{
	AdSize_320x50,
	AdSize_Tablet_320x50,
	AdSize_Tablet_468x60,
	AdSize_Tablet_728x90,
	AdSize_320x250,
	AdSize_Tablet_320x250,
	AdMobInterstitialId,
	AdSzie_Tablet_1024x768
}
