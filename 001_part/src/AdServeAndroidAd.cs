/*
 * Banner sizes of the AdServe plugin, sent to Java as the number.
 */
public enum AdServeAndroidAd
{
	phone320x50 = 0,
	tablet300x250 = 1,
	tablet468x60 = 2,
	tablet728x90 = 3
}
