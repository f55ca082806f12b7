using System;

/// <summary>
/// The ad placements whose ids the ad system is given (the keys of its placement table).
/// </summary>
[Serializable]
public enum ePlacementId
{
	AdSize_320x50,
	AdSize_Tablet_320x50,
	AdSize_Tablet_468x60,
	AdSize_Tablet_728x90,
	AdSize_320x250,
	AdSize_Tablet_320x250,
	AdMobInterstitialId,
	AdSzie_Tablet_1024x768,
}
