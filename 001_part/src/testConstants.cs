/*
 * Holds the ad unit id strings read by the test scene; they are static and writable.
 */
using UnityEngine;

public class testConstants {

	public static string AD_UNIT_ID = "YOUR_AD_UNIT_ID";
	public static string INTERSTITIAL_AD_UNIT_ID = "YOUR_INTERSTITIAL_AD_UNIT_ID";

}
