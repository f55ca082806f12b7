// Stand-in for Prime31's Amazon in-app purchasing plug-in (AmazonIAP): like the Google billing stand-in,
// nothing is paid, so every purchase request is refused. The answer comes on the next frame.
using UnityEngine;

public static class AmazonIAP
{
	public static void initiatePurchaseRequest(string sku)
	{
		Engine.NextFrame(delegate { Debug.Log("AmazonIAP: purchase of " + sku + " not paid"); });
	}
}
