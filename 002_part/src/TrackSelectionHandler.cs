/*
 * Runs the track-selection screen: Start finds named children of the prefab, wires each button to
 * a method of this class by name, builds gamepad navigation links, slides the panels in and shows
 * the profile's current level. The field levelIndex is shared by NextLevel, PrevLevel, ShowLevel,
 * OnHowUnlock, OnPurchase and OnViewList, while ShowLevel sets isLocked, which OnContinue and
 * OnHighScore check before leaving the screen. Input arrives three ways: on-screen buttons,
 * horizontal swipes read in Update, and RRXperiaController events subscribed in OnEnable. Opening
 * the achievement list swaps the return and back handlers from OnBack to OnAchievementClose until
 * the list is closed. OnContinue sets static score thresholds and a trick type for the chosen
 * level before loading its scene.
 */
using UnityEngine;

public class TrackSelectionHandler : UIController
{
	private PlayerProfile 	currentProfile;
	private GameObject 		profileGO;
	private GameObject		buttonsGO;
	private GameObject 		bgLayerGO;
	private GameObject		trackInfoGO;
	private GameObject 		achievementGO;
	private GameObject 		overlayGO;
	private GameObject		titleGO;
	
	private GameObject		lockPadGO;
	private SpriteText 		expText;
	
	private GameObject 		backBTN;
	private GameObject		continueBTN;
	private GameObject 		scoreBTN;
	
	private GameObject		availableGO;
	private GameObject 		howUnlockGO;
	private GameObject 		purchaseGO;
	private GameObject		viewTrickGO;
	private GameObject		locatiosGO;
	private GameObject		achievementGroupGo;
	
	private GameObject 		trackUICompoGO;
	
	private SpriteText		titleText;
	private SpriteText 		descText;
	private SpriteText 		achievText;
	
	private bool	isViewingAchievement;
	private GameObject		btnCloseGO;
	private GameObject		achiListGO;
	private SpriteText		achiTitleText;
	
	private int			levelIndex;
	private bool		isLocked;
	
	private bool		startedTouch;
	private Vector2  	touchStartPoint;
	private Vector2		touchEndPoint;
	
	/// <summary>
	/// Swipe zone in reference-resolution units; Start multiplies it by CONST.WIDTH_RATIO and
	/// HEIGHT_RATIO, so with a width ratio of 2 the x of 69 becomes 138 and the width of 369
	/// becomes 738. Update then tests raw touch.position against it.
	/// </summary>
	private Rect		swipeArea = new Rect (69, 111, 369, 302);
	
	//Bundle Data
	private string 				lastSelectedBundel 		= string.Empty;
	
	//animation
	private float				xOffSet = 20;
	private float				simulationTime = 0.5f;
	
	public override void Awake()
	{
		// The three prefab names are assigned before base.Awake() runs, so they are already set
		// whatever the base does with them.
		prefab480 = "TRACK_SELECTION_480";
		prefab960 = "TRACK_SELECTION_960";
		prefab1024 = "TRACK_SELECTION_1024";
		
		base.Awake();
	}
	
	public override void Start()
	{
		// base.Start() comes first because everything below looks children up under prefabGO,
		// which this class never assigns.
		base.Start();
		
		currentProfile 			= PlayerProfileManager.GetInstance( ).GetCurrentProfile();
		
		//profile
		profileGO 				= Utils.FindChildByName( prefabGO, "PROFILE_INFO" );
		
		//button
		buttonsGO 				= Utils.FindChildByName( prefabGO, "BUTTONS" );
		
		bgLayerGO				= Utils.FindChildByName( prefabGO, "BG_LAYER" );
		trackInfoGO				= Utils.FindChildByName( prefabGO, "TRACK_INFO" );
		achievementGO			= Utils.FindChildByName( prefabGO, "ACHIEVEMENT_INFO" );
		overlayGO				= Utils.FindChildByName( prefabGO, "OVERLAY" );
		
		// The Config methods must run before ShowTrackInfo, because ShowTrackInfo and ShowLevel
		// use the fields they fill (lockPadGO, locatiosGO, trackUICompoGO, the buttons and the
		// text objects).
		ConfigCommon();
		ConfigProfile();
		ConfigButtons();
		ConfigTrack();
		ConfigAchievement();
		// Scaling is done once here; running Start again would scale the rect a second time.
		swipeArea.x				*=	CONST.WIDTH_RATIO;
		swipeArea.y				*=	CONST.HEIGHT_RATIO;
		swipeArea.width 		*=	CONST.WIDTH_RATIO;
		swipeArea.height 		*=	CONST.HEIGHT_RATIO;
		
		ShowTrackInfo();
		// The overlay stays hidden until ShowBuyOverLay reveals it.
		overlayGO.BroadcastMessage("Hide",true,SendMessageOptions.DontRequireReceiver);
		UISoundController.GetInstance().PlayUIMusic();
	}
	
	void ConfigCommon()
	{
		// The lock pad sits under the background layer, but the titles are looked up from the
		// prefab root.
		lockPadGO 		= Utils.FindChildByName(bgLayerGO, "LOCK_PAD");
		titleGO 		= Utils.FindChildByName(prefabGO, "TITLES");
	}
	
	void ConfigProfile()
	{		
		GameObject tmpGO  	= null;
		SpriteText tmpText 	= null;
		
		tmpGO = Utils.FindChildByName(profileGO, "NAME");
		tmpText 		= tmpGO.GetComponent<SpriteText>();
		tmpText.Text 	= "NAME: " + currentProfile.Name;
		
		tmpGO = Utils.FindChildByName(profileGO, "PTS");
		// expText is kept in a field, while the name text is only set once here.
		expText			= tmpGO.GetComponent<SpriteText>();
		expText.Text	= currentProfile.ExpPoint.ToString()+" EXP";
	}
	
	void ConfigButtons()
	{
		GameObject 		tmpGO		=	null;
		RRUIButton		tmpRRBtn	=	null;
		UIStateToggleBtn tmpToggle	=	null;
		
		// Each RRUIButton is given this object and a method name, so a tap calls that method by
		// name; renaming a handler without updating its string breaks the button silently.
		tmpGO					= Utils.FindChildByName(buttonsGO, "BTN_BACK");
		GameObject backNav 		= tmpGO;
		backBTN					= tmpGO;
		tmpRRBtn				= tmpGO.GetComponent<RRUIButton>();
		tmpRRBtn.scriptWithMethodToInvoke = this;
		tmpRRBtn.methodToInvoke = "OnBack";
		
		tmpGO					= Utils.FindChildByName(buttonsGO, "BTN_CONTINUE");
		GameObject contNav 		= tmpGO;
		continueBTN				= tmpGO;
		tmpRRBtn				= tmpGO.GetComponent<RRUIButton>();
		tmpRRBtn.scriptWithMethodToInvoke = this;
		tmpRRBtn.methodToInvoke = "OnContinue";
		
		tmpGO					= Utils.FindChildByName(buttonsGO, "BTN_HIGH_SCORE");
		GameObject scoreNav 	= tmpGO;
		scoreBTN				= tmpGO;
		tmpRRBtn				= tmpGO.GetComponent<RRUIButton>();
		tmpRRBtn.scriptWithMethodToInvoke = this;
		tmpRRBtn.methodToInvoke = "OnHighScore";
		
		// The arrow buttons are held only in locals, for wiring and navigation, and are not stored
		// in fields.
		tmpGO					= Utils.FindChildByName(buttonsGO, "BTN_LEFT_ARROW");
		GameObject lArwNav 		= tmpGO;
		tmpRRBtn				= tmpGO.GetComponent<RRUIButton>();
		tmpRRBtn.scriptWithMethodToInvoke = this;
		tmpRRBtn.methodToInvoke = "PrevLevel";
		
		tmpGO					= Utils.FindChildByName(buttonsGO, "BTN_RIGHT_ARROW");
		GameObject rArwNav 		= tmpGO;
		tmpRRBtn				= tmpGO.GetComponent<RRUIButton>();
		tmpRRBtn.scriptWithMethodToInvoke = this;
		tmpRRBtn.methodToInvoke = "NextLevel";
		
		//track btn
		GameObject hUnlockGO	= Utils.FindChildByName(trackInfoGO, "BTN_HOW_UNLOCK");
		
		GameObject iapGO		= Utils.FindChildByName(trackInfoGO, "BTN_PURCHASE");
		
		GameObject viewGO		= Utils.FindChildByName(trackInfoGO, "BTN_VIEW_LIST");
		
		// Each call registers an owner, four neighbour slots (null where there is none) and the
		// callback that OnItemSelect sends when the owner is selected.
		AddNavButton(contNav, backNav, null, viewGO, null, "OnContinue");
		AddNavButton(backNav, null, contNav, scoreNav, null, "OnBack");
		AddNavButton(scoreNav, null, viewGO, lArwNav, backNav, "OnHighScore");
		AddNavButton(lArwNav, null, rArwNav, null, scoreNav, "PrevLevel");
		// The right arrow and view-list entries are each registered three times, differing only in
		// one neighbour (how-unlock, purchase or view/right arrow), because which of those buttons
		// is visible depends on the lock state; the base class's GetNavigationObject decides which
		// entry is used.
		AddNavButton(rArwNav, lArwNav, hUnlockGO, null, viewGO, "NextLevel");
		AddNavButton(rArwNav, lArwNav, iapGO, null, viewGO, "NextLevel");
		AddNavButton(rArwNav, lArwNav, viewGO, null, viewGO, "NextLevel");
		
		AddNavButton(hUnlockGO, rArwNav, null, rArwNav, viewGO, "OnHowUnlock");
		AddNavButton(iapGO, rArwNav, null, rArwNav, viewGO, "OnPurchase");
		AddNavButton(viewGO, scoreNav, null, hUnlockGO, contNav, "OnViewList");
		AddNavButton(viewGO, scoreNav, null, iapGO, contNav, "OnViewList");
		AddNavButton(viewGO, scoreNav, null, rArwNav, contNav, "OnViewList");
	}
	
	void OnEnable()
	{
		// OnDisable removes exactly this set, so the handlers are attached only while the
		// component is enabled.
		PluginController.purchaseDone 							+= purchaseSucceededEvent;
		RRXperiaController.xperiaNavigationChanged 				+= OnChangeNavigation;
		RRXperiaController.xperiaPadOpened						+= OnGamePadOpen;
		RRXperiaController.xperiaPadClosed						+= OnGamePadClose;
		RRXperiaController.xperiaSelect 						+= OnItemSelect;
		RRXperiaController.xperiaReturn 						+= OnBack;
		RRXperiaController.xperiaDeviceBack 					+= OnBack;
		
		//if game pad is already opened when showing this UI
		if(RRXperiaController.KeypadVisible) {
			// The delay gives Start time to build navButtonList before the first item is
			// highlighted when the keypad is already open.
			Invoke("OnGamePadOpen", 0.5f);
		}
	}
	
	void OnDisable()
	{
		PluginController.purchaseDone 							-= purchaseSucceededEvent;
		RRXperiaController.xperiaNavigationChanged 				-= OnChangeNavigation;
		RRXperiaController.xperiaPadOpened						-= OnGamePadOpen;
		RRXperiaController.xperiaPadClosed						-= OnGamePadClose;
		RRXperiaController.xperiaSelect 						-= OnItemSelect;
		RRXperiaController.xperiaReturn 						-= OnBack;
		RRXperiaController.xperiaDeviceBack 					-= OnBack;
	}
	
	void OnDestroy()
	{
		// OnViewList can leave OnAchievementClose attached in place of OnBack, and OnDisable only
		// removes OnBack, so these are removed here.
		RRXperiaController.xperiaReturn 						-= OnAchievementClose;
		RRXperiaController.xperiaDeviceBack 					-= OnAchievementClose;
	}
	
	void OnGamePadOpen()
	{
		// Highlights the button at the base class's navIndex and makes it currentNav; nothing
		// happens while a popup is open or the list is empty.
		if(navButtonList.Count > 0 && !PopUpController.GetInstance().IsPopupActive()) {
			currentNav = (UIButtonNavigation) navButtonList[navIndex];
			currentNav.owner.SendMessage("SetControlState", UIController.ControlState.OVER);
		}
	}
	
	void OnGamePadClose()
	{
		if(navButtonList.Count > 0 && !PopUpController.GetInstance().IsPopupActive()) {
			currentNav.owner.SendMessage("SetControlState", UIController.ControlState.NORMAL);
		}
	}
	
	/// <summary>
	/// While the achievement list is open, select closes it; otherwise the current button's
	/// callback name is sent as a message to this object.
	/// </summary>
	void OnItemSelect()
	{		
		print("OnItemSelect -> currentNav.callBack");
		if(!PopUpController.GetInstance().IsPopupActive()) {
			if(isViewingAchievement) {
				SendMessage("OnAchievementClose");
			} else {
				SendMessage(currentNav.callBack);
			}
			
		}
	}
	
	void OnChangeNavigation(XperiaNavDirection direction)
	{
		// Navigation is ignored while a popup or the achievement list is open.
		if(navButtonList.Count > 0 && !PopUpController.GetInstance().IsPopupActive() && !isViewingAchievement) {
			
			UIButtonNavigation navTmp = GetNavigationObject(currentNav.owner, direction);
			if(navTmp != null) {				
				//prev nav stuff
				UIStateToggleBtn tmpToggle	=	currentNav.owner.GetComponent<UIStateToggleBtn>();
				// Toggle buttons are not reset to NORMAL when focus leaves them.
				if(!tmpToggle) {
					currentNav.owner.SendMessage("SetControlState", UIController.ControlState.NORMAL);
				}
				
				currentNav = navTmp;
				
				//update curr nav stuff
				
				tmpToggle	=	currentNav.owner.GetComponent<UIStateToggleBtn>();
				// Moving onto a toggle button selects it at once instead of only highlighting it.
				if(tmpToggle) {
					OnItemSelect();
				}
				else {
					currentNav.owner.SendMessage("SetControlState", UIController.ControlState.OVER);
				}
				
			}
			else {
				print("OnChangeNavigation -> "+direction.ToString() +" no Nav!");
			}
		}
	}
	
	/// <summary>
	/// Used as a guard by OnContinue and OnHighScore; when the shown level is locked it plays the
	/// locked sound and opens the info popup as a side effect.
	/// </summary>
	bool IsLocked()
	{
		if(isLocked)
		{
			PlaySoundById(UISound.LOCKED_SOUND);
			PopUpController.GetInstance().ShowLargeInfoPopup( EN_LANG.LOCKED_INFO, EN_LANG.LOCK_TEXT, this );
			return true;
		}
		return false;
	}
	
	void OnBack()
	{
		// Ignored once a scene load has begun.
		if(isLoading) {
			return;
		}
		
		// An open info popup is dismissed, no popup means going back to the SKATE_MOD scene, and
		// any other popup type only plays the locked sound.
		if(PopUpController.GetInstance().IsPopupActive() && PopUpController.GetInstance().currentPopUp == PopupType.InfoPopup) {
			PopUpController.GetInstance().OnDone();
		} else if(!PopUpController.GetInstance().IsPopupActive()) {
			PlaySoundById(UISound.BACK_SOUND);
			StartCoroutine( LoadLevelByName( CONST.SKATE_MOD ) );
		} else {
			PlaySoundById(UISound.LOCKED_SOUND);
		}
	}
	
	void OnContinue()
	{		
		if(IsLocked() || isLoading)	{
			return;
		}
		
		string	startScene = string.Empty;
		
		// Branches on the profile's LevelIndex rather than levelIndex; ShowLevel writes LevelIndex
		// whenever an unlocked level is shown, and IsLocked has already rejected a locked one, so
		// the two match here. Any index other than 0 to 4 falls through to LEVEL_6.
		if(currentProfile.LevelIndex == 0) {
			startScene = CONST.LEVEL_1;
			
			// These are static values, so they stay set after this scene is unloaded.
			PLAYER_CONST.MIN_ACHI_SCORE 		= 2000;
			PLAYER_CONST.MIN_COMBO_ACHI_SCORE 	= 500;
			CONST.TRICK_TYPE					= SpecialTrickType.DoubleArea;
		}
		else if(currentProfile.LevelIndex == 1) {
			startScene = CONST.LEVEL_2;
			
			PLAYER_CONST.MIN_ACHI_SCORE 		= 3000;
			PLAYER_CONST.MIN_COMBO_ACHI_SCORE 	= 1000;
			CONST.TRICK_TYPE					= SpecialTrickType.SingleArea;
		}
		else if(currentProfile.LevelIndex == 2) {
			startScene = CONST.LEVEL_3;
			
			PLAYER_CONST.MIN_ACHI_SCORE 		= 4500;
			PLAYER_CONST.MIN_COMBO_ACHI_SCORE 	= 1500;
			CONST.TRICK_TYPE					= SpecialTrickType.SingleArea;
		}
		else if(currentProfile.LevelIndex == 3) {
			startScene = CONST.LEVEL_4;
			
			PLAYER_CONST.MIN_ACHI_SCORE 		= 5000;
			PLAYER_CONST.MIN_COMBO_ACHI_SCORE 	= 2000;
			CONST.TRICK_TYPE					= SpecialTrickType.SingleArea;
		}
		else if(currentProfile.LevelIndex == 4) {
			startScene = CONST.LEVEL_5;
			
			PLAYER_CONST.MIN_ACHI_SCORE 		= 3000;
			PLAYER_CONST.MIN_COMBO_ACHI_SCORE 	= 1000;
			CONST.TRICK_TYPE					= SpecialTrickType.SingleArea;
		}
		else {
			startScene = CONST.LEVEL_6;
			
			PLAYER_CONST.MIN_ACHI_SCORE 		= 3000;
			PLAYER_CONST.MIN_COMBO_ACHI_SCORE 	= 1000;
			CONST.TRICK_TYPE					= SpecialTrickType.DoubleArea;
		}
		
		SkatingVoiceOverHandler.Instance.PlayCharConfirmSFX();
		PlaySoundById(UISound.CONTINUE_SOUND);
		StartCoroutine(  LoadLevelByName( startScene ) );
	}
	
	void OnHighScore()
	{
		if( IsLocked() == false )
		{ 
			PlaySoundById(UISound.CLICK_SOUND);
			StartCoroutine(  LoadLevelByName( CONST.LEADER_BOARD ) );
		}
	}

////////////////////////////////////////////////////
#region TRACK INFO
	void ConfigTrack()
	{
		GameObject 		tmpGO		=	null;
		RRUIButton		tmpRRBtn	=	null;
		UIStateToggleBtn tmpToggle	=	null;
		
		locatiosGO				=	Utils.FindChildByName(trackInfoGO, "LOCATIONS");
		trackUICompoGO			=	Utils.FindChildByName(trackInfoGO, "UI_COMPO");
		
		// These button objects are kept in fields so ShowLevel can show or hide them on each level
		// change.
		tmpGO						= Utils.FindChildByName(trackUICompoGO, "BTN_HOW_UNLOCK");
		howUnlockGO					= tmpGO;
		tmpRRBtn					= tmpGO.GetComponent<RRUIButton>();
		tmpRRBtn.scriptWithMethodToInvoke = this;
		tmpRRBtn.methodToInvoke = "OnHowUnlock";
		
		tmpGO					= Utils.FindChildByName(trackUICompoGO, "BTN_PURCHASE");
		purchaseGO				= tmpGO;
		tmpRRBtn				= tmpGO.GetComponent<RRUIButton>();
		tmpRRBtn.scriptWithMethodToInvoke = this;
		tmpRRBtn.methodToInvoke = "OnPurchase";
		
		tmpGO					= Utils.FindChildByName(trackUICompoGO, "BTN_VIEW_LIST");
		viewTrickGO				= tmpGO;
		tmpRRBtn				= tmpGO.GetComponent<RRUIButton>();
		tmpRRBtn.scriptWithMethodToInvoke = this;
		tmpRRBtn.methodToInvoke = "OnViewList";
		
		availableGO				= Utils.FindChildByName( trackUICompoGO , "AVAILABLE");
		
		tmpGO					= Utils.FindChildByName(trackUICompoGO, "DESC_TEXT");
		descText				= tmpGO.GetComponent<SpriteText>();
		
		tmpGO					= Utils.FindChildByName(trackUICompoGO, "TITLE_TEXT");
		titleText				= tmpGO.GetComponent<SpriteText>();
		
		tmpGO					= Utils.FindChildByName(trackUICompoGO, "ACHIEV_TEXT");
		achievText				= tmpGO.GetComponent<SpriteText>();
		
		// Hidden in FreeSkate mode by ShowTrackInfo.
		achievementGroupGo		= Utils.FindChildByName(trackUICompoGO , "ACHIEVEMENT_GROUP");
	}
	
	void OnHowUnlock()
	{
		PlaySoundById(UISound.CLICK_SOUND);
		// Tips text is chosen by the level on display, not the profile's saved level.
		PopUpController.GetInstance().ShowLargeInfoPopup( PLAYER_CONST.GetTrackHowTo(levelIndex) , EN_LANG.TIPS_TITLE);
	}
	
	void OnPurchase()
	{
		PlaySoundById(UISound.CLICK_SOUND);
		
		// ShowLevel shows the purchase button only for locked levels at index 4 and up, so index 4
		// maps to BUNDLE5 and anything higher to BUNDLE6.
		if(levelIndex == 4)
		{
			lastSelectedBundel = CONST.BUNDLE5;
		}
		else
		{
			lastSelectedBundel = CONST.BUNDLE6;
		}
		
		PluginController.ActivatePopup = true;
		
		if(CONST.IS_BILLING_SUPPORTED)
		{
			if(CONST.ANDROID_MKT == AndroidMarket.GooglePlay)
			{
				// On Google Play a bundle already recorded as bought in PlayerPrefsExt goes
				// straight to the success handler instead of starting a new purchase.
				int status = PlayerPrefsExt.GetInt(lastSelectedBundel, (int)PlayerPrefsExt.BOOL_EXT.FALSE);
				
				if(status == (int)PlayerPrefsExt.BOOL_EXT.TRUE)
				{
					PluginController.INSTANCE.purchaseSucceededEvent(lastSelectedBundel, string.Empty);
				}
				else
				{
					GoogleIAB.purchaseProduct(lastSelectedBundel);
				}
			}
			else
			{
				AmazonIAP.initiatePurchaseRequest(lastSelectedBundel);
			}	
		}
		else
		{
			// Without billing support no purchase is made; IAP is only reinitialised.
			PluginController.INSTANCE.ReInitializeIAP();
		}
	}
	
	void OnViewList()
	{
		achievementGO.BroadcastMessage("Hide",false,SendMessageOptions.DontRequireReceiver);
		
		GameObject tmpGO  	= null;
		SpriteText tmpText 	= null;
		UIStateToggleBtn tmpToggle = null;
		// The loop reads five entries from each array, so both must hold at least five items for
		// this level.
		string[]	currLevelTodo 	= PLAYER_CONST.GetLevelTodo(levelIndex);
		bool[]		achievStatus	= currentProfile.GetAchievementList(levelIndex);
		
		for(int index=0; index<5; index++)
		{
			// The list rows are children named "1" to "5", each with a TEXT label and a MARK
			// toggle.
			tmpGO 				= Utils.FindChildByName(achiListGO, (index+1).ToString());
			tmpText				= Utils.FindChildByName(tmpGO, "TEXT").GetComponent<SpriteText>();
			tmpText.Text		= currLevelTodo[index];
			
			tmpToggle			= Utils.FindChildByName(tmpGO, "MARK").GetComponent<UIStateToggleBtn>();
			
			if(!achievStatus[index]) {
				tmpToggle.SetToggleState("OFF");
			}	else {
				tmpToggle.SetToggleState("ON");
			}
			// Disabling the toggle keeps the mark display-only, so the player cannot flip it.
			tmpToggle.controlIsEnabled		= false;
		}
		
		achiTitleText.Text	= EN_LANG.ACHIEVEMENT_TEXT;
		
		PlaySoundById(UISound.CLICK_SOUND);
		// From here select, return and device back close the list instead of leaving the screen,
		// until OnAchievementClose swaps the handlers back.
		isViewingAchievement	= true;
		RRXperiaController.xperiaReturn 		-= OnBack;
		RRXperiaController.xperiaDeviceBack 	-= OnBack;
		RRXperiaController.xperiaReturn 		+= OnAchievementClose;
		RRXperiaController.xperiaDeviceBack 	+= OnAchievementClose;
	}
	
	#endregion

	////////////////////////////////////////////////
	
	//achievemnet view section
	void ConfigAchievement()
	{
		GameObject tmpGO  		= null;
		RRUIButton tmpRRBtn   	= null;
		
		tmpGO					=	Utils.FindChildByName(achievementGO, "TITLE_TEXT");
		achiTitleText			=	tmpGO.GetComponent<SpriteText>();
		
		achiListGO				=	Utils.FindChildByName(achievementGO, "LIST");
		
		// Both the close button and the large background panel call OnAchievementClose, so tapping
		// outside the list also closes it.
		btnCloseGO				=	Utils.FindChildByName(achievementGO, "BTN_CLOSE");
		tmpRRBtn				= btnCloseGO.GetComponent<RRUIButton>();
		tmpRRBtn.scriptWithMethodToInvoke = this;
		tmpRRBtn.methodToInvoke = "OnAchievementClose";

		tmpGO						= Utils.FindChildByName(achievementGO, "PANEL_BIG");
		tmpRRBtn					= tmpGO.GetComponent<RRUIButton>();
		tmpRRBtn.scriptWithMethodToInvoke = this;
		tmpRRBtn.methodToInvoke = "OnAchievementClose";
	}
	
	void OnAchievementClose()
	{
		// Clearing the flag turns navigation and swipes back on.
		isViewingAchievement	= false;
		PlaySoundById(UISound.CLICK_SOUND);
		
		achievementGO.BroadcastMessage("Hide",true,SendMessageOptions.DontRequireReceiver);
		// Reverses the handler swap made in OnViewList.
		RRXperiaController.xperiaReturn 		-= OnAchievementClose;
		RRXperiaController.xperiaDeviceBack 	-= OnAchievementClose;
		RRXperiaController.xperiaReturn 		+= OnBack;
		RRXperiaController.xperiaDeviceBack 	+= OnBack;
	}
	
	//lets start the animation
	void ShowTrackInfo()
	{
		// The achievement list starts hidden; only OnViewList shows it.
		achievementGO.BroadcastMessage("Hide",true,SendMessageOptions.DontRequireReceiver);
		if(CONST.GAME_MODE == GameMode.FreeSkate)
		{
			achievementGroupGo.BroadcastMessage("Hide",true,SendMessageOptions.DontRequireReceiver);
		}
		
		// Back, title and high-score start xOffSet to the left and slide right to 0 with linear
		// easing.
		backBTN.transform.localPosition		= new Vector3(-xOffSet, backBTN.transform.localPosition.y, backBTN.transform.localPosition.z);
		iTween.MoveTo(backBTN, iTween.Hash("x", 0, "islocal", true, "time", simulationTime, "easeType", "linear" ));
		
		titleGO.transform.localPosition		= new Vector3(-xOffSet, titleGO.transform.localPosition.y, titleGO.transform.localPosition.z);
		iTween.MoveTo(titleGO, iTween.Hash("x", 0, "islocal", true, "time", simulationTime, "easeType", "linear" ));
		
		scoreBTN.transform.localPosition	= new Vector3(-xOffSet, scoreBTN.transform.localPosition.y, scoreBTN.transform.localPosition.z);
		iTween.MoveTo(scoreBTN, iTween.Hash("x", 0, "islocal", true, "time", simulationTime, "easeType", "linear" ));
		
		// The location images start xOffSet above on y and drop to 0 with spring easing.
		locatiosGO.transform.localPosition		= new Vector3(locatiosGO.transform.localPosition.x, xOffSet, locatiosGO.transform.localPosition.z);
		iTween.MoveTo(locatiosGO, iTween.Hash("y" , 0, "islocal", true, "time", simulationTime, "easeType", "spring" ));
		
		// The track panel and continue button start xOffSet to the right and slide left to 0.
		trackUICompoGO.transform.localPosition	= new Vector3(xOffSet, trackUICompoGO.transform.localPosition.y, trackUICompoGO.transform.localPosition.z);
		iTween.MoveTo(trackUICompoGO, iTween.Hash("x" , 0, "islocal", true, "time", simulationTime, "easeType", "linear" ));
		
		continueBTN.transform.localPosition	= new Vector3(xOffSet, continueBTN.transform.localPosition.y, continueBTN.transform.localPosition.z);
		iTween.MoveTo(continueBTN, iTween.Hash("x" , 0, "islocal", true, "time", simulationTime, "easeType", "linear" ));
		
		// Shows the level saved in the profile first.
		levelIndex		= currentProfile.LevelIndex;
		
		ShowLevel(levelIndex);
	}
	
	void NextLevel()
	{
		PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
		
		// Wraps forward; with a total of 6 levels, index 5 becomes 0.
		levelIndex = (++levelIndex) % CONST.TOTAL_LEVEL;
		
		// The Lite build skips indexes 1 to 3, so from 0 the next step lands on 4.
		if(CONST.AppTypeLite == AppType.Lite) {
			if(levelIndex > 0 && levelIndex < 4) {
				levelIndex = 4;
			}
		}
		
		ShowLevel(levelIndex);
	}
	
	void PrevLevel()
	{
		PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
		
		// Adding TOTAL_LEVEL keeps the value non-negative before the modulo; with 6 levels, 0
		// becomes (−1 + 6) % 6 = 5.
		levelIndex = (--levelIndex + CONST.TOTAL_LEVEL) % CONST.TOTAL_LEVEL;
		
		if(CONST.AppTypeLite == AppType.Lite) {
			// In Lite, stepping back from 4 gives 3, which is sent to 0, so 1 to 3 are skipped in
			// this direction too.
			if(levelIndex > 0 && levelIndex < 4) {
				levelIndex = 0;
			}
		}
		
		ShowLevel(levelIndex);
	}
	
	void ShowLevel(int index)
	{
		GameObject 		tmpGO		=	null;
		RRUIButton		tmpRRBtn	=	null;

		// All location images are hidden, then only the child named index + 1 is shown; tapping
		// that image also advances via NextLevel.
		locatiosGO.BroadcastMessage("Hide",true,SendMessageOptions.DontRequireReceiver);
		tmpGO						= Utils.FindChildByName(locatiosGO, (index+1).ToString());
		tmpGO.SendMessage("Hide",false);
		
		tmpRRBtn					= tmpGO.GetComponent<RRUIButton>();
		tmpRRBtn.scriptWithMethodToInvoke = this;
		tmpRRBtn.methodToInvoke = "NextLevel";
		
		titleText.Text				= PLAYER_CONST.GetTrackTitle(index);
		descText.Text				= PLAYER_CONST.GetTrackInfo(index);
		// Every level is shown as having five achievements, matching the five rows in OnViewList.
		achievText.Text				= currentProfile.GetAchievementCount(index).ToString()+"/5 COMPLETED";
		
		isLocked					= currentProfile.IsLevelLocked(index);
		
		if(isLocked)
		{
			// Levels 1 to 3 unlock themselves once the previous level has at least 4 of its 5
			// achievements; for example, index 2 with a count of 4 on level 1 calls UnlockLevel(2,
			// false) and is shown unlocked.
			if((index > 0) && (index < 4))
			{
				int lastAchievCount	= currentProfile.GetAchievementCount(index-1);
				if(lastAchievCount >= 4)
				{
					currentProfile.UnlockLevel(index, false);
					isLocked		= false;
				}
			}
		}
		
		if(isLocked)
		{
			lockPadGO.SendMessage("Hide",false);
			
			// Locked levels from index 4 up offer purchase; lower locked levels offer the
			// how-to-unlock tips.
			if(index >= 4)
			{
				howUnlockGO.SendMessage("Hide",true);
				purchaseGO.SendMessage("Hide", false);
			}
			else
			{
				howUnlockGO.SendMessage("Hide",false);
				purchaseGO.SendMessage("Hide",true);
			}
			
			availableGO.SendMessage("Hide",true);
		}
		else
		{
			lockPadGO.SendMessage("Hide",true);
			howUnlockGO.SendMessage("Hide",true);
			purchaseGO.SendMessage("Hide", true);
			availableGO.SendMessage("Hide",false);
			
			// Browsing onto an unlocked level saves it in the profile, which is what OnContinue
			// then loads and what ShowTrackInfo starts on next time.
			currentProfile.LevelIndex = index;
		}
	}

	// Update is called once per frame
	public override void Update ()
	{
		if(Input.touchCount > 0)
		{
			// Only the first touch is read.
			Touch touch = Input.touches[0];
			
			if(touch.phase == TouchPhase.Began)
			{
				startedTouch			=	true;
				touchStartPoint 		= 	touch.position;
			}
			
			if(touch.phase == TouchPhase.Canceled)
			{
				startedTouch = false;
			}
			
			if(touch.phase == TouchPhase.Ended )
			{
				// Distance runs from the Began position to the Ended position; only the end point
				// has to lie inside swipeArea.
				Vector2 swipe_distance 	= touch.position - touchStartPoint;
				
				if(swipeArea.Contains(touch.position)) {
					// Only horizontal movement beyond CONST.LONG_SWIPE_DX counts, and it is
					// ignored while a popup or the achievement list is open.
					if(Mathf.Abs(swipe_distance.x)> CONST.LONG_SWIPE_DX) {
						if(PopUpController.GetInstance().IsPopupActive() || isViewingAchievement) {
							return;
						}
						// A rightward swipe shows the previous level and a leftward swipe the next
						// one.
						if(swipe_distance.x > 0) {
							SendMessage("PrevLevel");
						}
						else {
							SendMessage("NextLevel");
						}
					}
				}
			}
		}
	}
	
	//block all inputs
	void ShowBuyOverLay()
	{
		// Shows the overlay and locks all input, then schedules CleanUpShop after
		// CONST.IAP_TIME_OUT seconds so the lock is released even if no result arrives.
		overlayGO.BroadcastMessage("Hide",false,SendMessageOptions.DontRequireReceiver);
		RRUIManager.instance.LockInput();
		Invoke("CleanUpShop", CONST.IAP_TIME_OUT);
	}
	
	void CleanUpShop()
	{
		// Cancelling first means an early call stops the scheduled one from running a second time.
		CancelInvoke("CleanUpShop");
		
		overlayGO.BroadcastMessage("Hide",true,SendMessageOptions.DontRequireReceiver);
		RRUIManager.instance.UnlockInput();
	}
	
	void UnlockLevel()
	{
		// Re-runs ShowLevel so the lock state is read again from the profile.
		ShowLevel(levelIndex);
	}
	
	/// <summary>
	/// The product id is ignored; whatever level is on display is refreshed.
	/// </summary>
	void purchaseSucceededEvent(string productId) {
		UnlockLevel();
	}
}
