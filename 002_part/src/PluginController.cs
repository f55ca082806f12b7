using System;
using UnityEngine;

/// <summary>
/// The plug-ins the main menu starts: the licence check (when CONST.CHECK_LICENSE is on) and in-app
/// billing. A bought product is applied to the game and announced by purchaseDone; a finished restore
/// by restorationDone. ActivatePopup makes the result show in a popup.
/// </summary>
public class PluginController
{
	public static PluginController INSTANCE = new PluginController();
	
	public static bool ActivatePopup = false;
	
	public static event Action<string> purchaseDone;
	public static event Action restorationDone;
	
	private PluginController()
	{
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.restoreTransactionsFinishedEvent += restoreTransactionsFinishedEvent;
	}
	
	public void Initalize()
	{
		if (CONST.CHECK_LICENSE)
		{
			LicenseChecker.INSTANCE.CheckLicense();
		}
		
		ReInitializeIAP();
	}
	
	public void ReInitializeIAP()
	{
		if (CONST.ANDROID_MKT == AndroidMarket.GooglePlay)
		{
			GoogleIAB.init(CONST.PUBLIC_KEY);
		}
	}
	
	public void RestoreIAB()
	{
		if (CONST.IS_BILLING_SUPPORTED)
		{
			GoogleIAB.restoreTransactions();
		}
	}
	
	void billingSupportedEvent()
	{
		CONST.IS_BILLING_SUPPORTED = true;
		
		if (CONST.IAB_RESTORE_ENABLE)
		{
			RestoreIAB();
		}
	}
	
	/// <summary>
	/// Applies a bought product to the game; the screens also call it to apply again a product
	/// already owned.
	/// </summary>
	public void purchaseSucceededEvent(string productId, string receipt)
	{
		PlayerProfile profile = PlayerProfileManager.GetInstance().GetCurrentProfile();
		string[] consumables = { CONST.BUNDLE1, CONST.BUNDLE2, CONST.BUNDLE3, CONST.BUNDLE4 };
		int[] points = { 200, 500, 800, 1150 };
		string message = null;
		
		int index = Array.IndexOf(consumables, productId);
		if (index >= 0)
		{
			profile.ExpPoint += points[index];
			message = EN_LANG.EXPERIENCE_POINTS.Replace("XXX", points[index].ToString());
		}
		else if (productId == CONST.BUNDLE5)
		{
			profile.UnlockLevel(4, true);
			message = EN_LANG.UNLOCKED_INDOOR_SKATEPARK_LOCATION;
		}
		else if (productId == CONST.BUNDLE6)
		{
			profile.UnlockLevel(5, true);
			message = EN_LANG.UNLOCKED_OCEAN_SIDE_VERT_RAMP_LOCATION;
		}
		else if (productId == CONST.BUNDLE7)
		{
			PlayerPrefs.SetInt(CONST.KEY_UNLIMITED_PTS, CONST.UNLIMITED_PTS_KEY);
			profile.ExpPoint = profile.ExpPoint;
			message = EN_LANG.UNLIMITED_XP_POINTS;
		}
		else if (productId == CONST.BUNDLE8)
		{
			profile.UnlockAllRegularLevel();
			message = EN_LANG.UNLOCKED_ALL_REGULAR_LOCATION;
		}
		else if (productId == CONST.BUNDLE9)
		{
			CONST.AppTypeLite = AppType.Paid;
			message = EN_LANG.LITE_TO_FULL;
		}
		
		if (message == null)
		{
			return;
		}
		
		if (index < 0)
		{
			PlayerPrefsExt.SetInt(productId, 1);
		}
		
		if (ActivatePopup)
		{
			PopUpController.GetInstance().ShowSmallInfoPopup(message, EN_LANG.SUCCESSFUL_TEXT, null, null);
		}
		
		if (purchaseDone != null)
		{
			purchaseDone(productId);
		}
	}
	
	void purchaseFailedEvent(string error)
	{
		if (ActivatePopup)
		{
			PopUpController.GetInstance().ShowSmallInfoPopup(EN_LANG.IN_APP_ERROR, EN_LANG.FAILED_TEXT, null, null);
		}
	}
	
	void restoreTransactionsFinishedEvent()
	{
		if (restorationDone != null)
		{
			restorationDone();
		}
	}
}
