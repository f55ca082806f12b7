/*
 * Runs the upgrade screen: after the base controller's setup, Start wires the back and purchase
 * buttons inside prefabGO, starts the UI music and registers both buttons for gamepad navigation.
 * Back returns to a scene chosen from stored player prefs, and purchase starts a Google or Amazon
 * billing request. Static RRXperiaController events, attached while enabled, move the highlight
 * between the two buttons.
 */
using UnityEngine;

public class UpgradeHandler : UIController {

	// Use this for initialization
	public override void Awake () 
	{
		// Set before base.Awake so they are already in place when it runs.
		prefab480 = "UPGRADE_480";
		prefab960 = "UPGRADE_960";
		prefab1024 = "UPGRADE_1024";
		
		base.Awake();
	}
	
	public override void Start () 
	{
		// base.Start runs before the lookups below, which read prefabGO; a missing path makes Find
		// return null and the .gameObject access throw.
		base.Start();
		
		GameObject btnBack = prefabGO.transform.Find("BUTTONS/BACK_ARROW").gameObject;
		GameObject btnUpgrade = prefabGO.transform.Find("BUTTONS/PURCHASE").gameObject;
		
		RRUIButton button;
		button = btnBack.GetComponent<RRUIButton>();
        button.scriptWithMethodToInvoke = this;
        button.methodToInvoke = "OnBack";
		
		button = btnUpgrade.GetComponent<RRUIButton>();
        button.scriptWithMethodToInvoke = this;
        button.methodToInvoke = "OnPurchase";

		UISoundController.GetInstance().PlayUIMusic();
		
		// Links the two buttons to each other as neighbours, each with the message OnItemSelect
		// sends for it.
		AddNavButton(btnBack, null, btnUpgrade, null, null, "OnBack");
        AddNavButton(btnUpgrade, btnBack, null, null, null, "OnPurchase");
		
		if(!CONST.IS_FULL_VERSION)
		{
			// Only in non-full builds, and only when the ad system instance exists, is
			// ShowBannerAd called with false.
			if(RRAdSystem.INSTANCE != null)
			{
				RRAdSystem.INSTANCE.ShowBannerAd (false);
			}
		}
	}
	
	private void OnBack() 
	{
        PlaySoundById(UISound.BACK_SOUND);
		// With no stored previous scene the default is the main menu; otherwise Career mode with
		// game state "quited" goes to level selection and everything else to session result.
		string prevScene = PlayerPrefs.GetString(CONST.KEY_PREV_SCENE, CONST.MAIN_MENU);
        if (prevScene == CONST.MAIN_MENU) {
			StartCoroutine(LoadLevelByName(CONST.MAIN_MENU));
		} 
		else 
		{
			string gameState = PlayerPrefs.GetString(CONST.KEY_GAME_STATE, "started");
			if (CONST.GAME_MODE == GameMode.Career && gameState == "quited") 
			{
				StartCoroutine(LoadLevelByName(CONST.LEVEL_SELECTION));
			} else {
				StartCoroutine(LoadLevelByName(CONST.SESSION_RESULT));
			}
		}
	}
	
	private void OnPurchase() 
	{
		PlaySoundById(UISound.CLICK_SOUND);
		PluginController.ActivatePopup = true;
		
		if ( CONST.IS_BILLING_SUPPORTED ) 
		{
			if ( CONST.ANDROID_MKT == 0 ) {
			    // A stored value of 1 for BUNDLE9 skips the store and reports success directly,
			    // with an empty second argument.
			    int isPurchased = PlayerPrefsExt.GetInt(CONST.BUNDLE9, 0);
				if ( isPurchased == 1 )
				{
			        PluginController.INSTANCE.purchaseSucceededEvent( CONST.BUNDLE9, string.Empty );
				} else {
			        GoogleIAB.purchaseProduct( CONST.BUNDLE9 );
				}
		    } else {
		        // Any non-zero market value uses Amazon's purchase request.
		        AmazonIAP.initiatePurchaseRequest( CONST.BUNDLE9 );
		    }
		} else {
			// With billing unsupported, no purchase starts; the IAP plugin is reinitialized
			// instead.
			PluginController.INSTANCE.ReInitializeIAP();
		}
	}

	void OnEnable()
	{
		RRXperiaController.xperiaNavigationChanged += OnChangeNavigation;
		RRXperiaController.xperiaPadOpened += OnGamePadOpen;
		RRXperiaController.xperiaPadClosed += OnGamePadClose;
		RRXperiaController.xperiaSelect += OnItemSelect;
		RRXperiaController.xperiaReturn += OnBack;
		RRXperiaController.xperiaDeviceBack += OnBack;
		
		if (RRXperiaController.KeypadVisible)
		{
			Invoke("OnGamePadOpen", 0.5f);
		}
	}
	
	void OnDisable()
	{
		RRXperiaController.xperiaNavigationChanged -= OnChangeNavigation;
		RRXperiaController.xperiaPadOpened -= OnGamePadOpen;
		RRXperiaController.xperiaPadClosed -= OnGamePadClose;
		RRXperiaController.xperiaSelect -= OnItemSelect;
		RRXperiaController.xperiaReturn -= OnBack;
		RRXperiaController.xperiaDeviceBack -= OnBack;
	}
	
	private void purchaseSucceededEvent(string productId)
	{
	}
    
    private void OnPurchaseInfoDone()
	{
		// Same scene routing as OnBack, without the back sound.
		string prevScene = PlayerPrefs.GetString(CONST.KEY_PREV_SCENE, CONST.MAIN_MENU);
        if (prevScene == CONST.MAIN_MENU) {
			StartCoroutine(LoadLevelByName(CONST.MAIN_MENU));
		} 
		else 
		{
			string gameState = PlayerPrefs.GetString(CONST.KEY_GAME_STATE, "started");
			if (CONST.GAME_MODE == GameMode.Career && gameState == "quited") 
			{
				StartCoroutine(LoadLevelByName(CONST.LEVEL_SELECTION));
			} else {
				StartCoroutine(LoadLevelByName(CONST.SESSION_RESULT));
			}
		}
	}
	
	private void OnGamePadOpen()
	{
		if (navButtonList.Count > 0 && ! PopUpController.GetInstance().IsPopupActive())
		{
			// Starts from the entry at navIndex rather than searching for a visible button.
			currentNav = (UIButtonNavigation) navButtonList[navIndex];
			currentNav.owner.SendMessage("SetControlState", ControlState.OVER);
		}
	}
	
	private void OnGamePadClose()
	{
		if (navButtonList.Count > 0 && ! PopUpController.GetInstance().IsPopupActive())
		{
			// Only clears the highlight; currentNav is kept for later select and direction events.
			currentNav.owner.SendMessage("SetControlState", ControlState.NORMAL);
		}
	}
	
	private void OnItemSelect()
	{
		print ("OnItemSelect -> currentNav.callBack");
		
		if ( ! PopUpController.GetInstance().IsPopupActive() )
		{
			// Relies on currentNav having been set by OnGamePadOpen.
			SendMessage(currentNav.callBack);
		}
	}

	private void OnChangeNavigation(XperiaNavDirection direction)
	{
		if (navButtonList.Count > 0 && ! PopUpController.GetInstance().IsPopupActive())
		{
			UIButtonNavigation nav = GetNavigationObject(currentNav.owner, direction);
		
			if (nav != null)
			{
				currentNav.owner.SendMessage("SetControlState", ControlState.NORMAL);
		    	currentNav = nav;
	 			currentNav.owner.SendMessage("SetControlState", ControlState.OVER);
			}
			else
			{
				print ("OnChangeNavigation -> " + direction + " no Nav!");
			}
		}
	}
}
