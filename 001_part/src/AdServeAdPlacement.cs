/*
 * Where the AdServe plugin puts a banner, sent to Java as the number.
 */
public enum AdServeAdPlacement
{
	TopLeft = 0,
	Centered = 1
}
