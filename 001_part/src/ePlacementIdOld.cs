/*
 * Keys of the placement ids, publisher ids and app keys the older ad system is given.
 */
public enum ePlacementIdOld
{
	AdMobBannerId,
	AdMobInterstitialId,
	AdMobPublisherId,
	AmazonPublisherId,
	AdServeInterstitial,
	AdSize_300x50,
	AdSize_320x50,
	AdSize_320x250,
	AdSize_Tablet_320x50,
	AdSize_Tablet_320x250,
	AdSize_Tablet_468x60,
	AdSize_Tablet_728x90
}
