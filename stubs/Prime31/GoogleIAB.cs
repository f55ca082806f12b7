// Stand-in for Prime31's Google Play billing plug-in (GoogleIAB, GoogleIABManager's events): billing is
// supported, nothing was ever bought, and every purchase is refused (unless a test sets paid). Answers come
// on the next frame.
using System;
using UnityEngine;

public static class GoogleIAB
{
	public static void init(string publicKey) { Engine.NextFrame(GoogleIABManager.BillingSupported); }
	public static void restoreTransactions() { Engine.NextFrame(GoogleIABManager.RestoreFinished); }
	public static void purchaseProduct(string productId)
	{
		Engine.NextFrame(delegate
		{
			if (paid) GoogleIABManager.PurchaseSucceeded(productId);
			else GoogleIABManager.PurchaseFailed("purchase of " + productId + " not paid");
		});
	}
	/// <summary>Set only by the tests: the store then takes the payment and the purchase succeeds.</summary>
	public static bool paid;
}

public static class GoogleIABManager
{
	public static event Action billingSupportedEvent;
	public static event Action<string, string> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action restoreTransactionsFinishedEvent;

	internal static void BillingSupported() { if (billingSupportedEvent != null) billingSupportedEvent(); }
	internal static void RestoreFinished() { if (restoreTransactionsFinishedEvent != null) restoreTransactionsFinishedEvent(); }
	internal static void PurchaseFailed(string error)
	{
		Debug.Log("GoogleIAB: " + error);
		if (purchaseFailedEvent != null) purchaseFailedEvent(error);
	}
	internal static void PurchaseSucceeded(string productId)
	{
		Debug.Log("GoogleIAB: purchase of " + productId + " paid");
		if (purchaseSucceededEvent != null) purchaseSucceededEvent(productId, string.Empty);
	}
}
