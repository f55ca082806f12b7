/*
 * Slides the main menu's bars, logo, rider art and buttons in from off screen, ties each button to
 * a handler on this object by method name, and builds a gamepad navigation table over the same
 * buttons. The scene handlers skip their work while isLoading is set, set the banner ad state, tag
 * analytics and then start a coroutine that loads the next scene. OnEnable and OnDisable subscribe
 * and unsubscribe the same events, so purchase, restore and controller events reach the menu only
 * while it is enabled. navButtonList, navIndex and currentNav track pad focus, and the pad
 * handlers do nothing until Start has filled navButtonList.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Diagnostics;

public class MainMenuHandler : UIController
{
	/// <summary>
	/// Length of the slide-in tweens. Every tween below uses baseDelay+(delayDt*0), so each one
	/// runs 0.35 s and none is staggered.
	/// </summary>
	private float baseDelay = 0.35f;
	private float delayDt = 0.1f;
	
	public override void Awake() 
	{	
		// The three resolution prefab names are assigned before base.Awake, so they are already
		// set when the base runs.
		prefab480 = "MAIN_MENU_480";
		prefab960 = "MAIN_MENU_960";
		prefab1024 = "MAIN_MENU_1024";
		
		base.Awake();
	}
	
	public override void Start () 
	{
		base.Start();
		
		GameObject topBar = null;
		GameObject logo = null;
		GameObject bottomBar = null;
		GameObject riderCut = null;
		GameObject exitGame = null;
		GameObject rrMore = null;
		GameObject highScore = null;
		
		GameObject buyPoint = null;
		
		GameObject option = null;
		
		GameObject careerBtn = null;
		GameObject freeSkateBtn = null;
		GameObject fullVersionBtn = null;
		
		GameObject freeSkatePrev = null;
		GameObject fullVersionPrev = null;
		
		GameObject careerBack = null;
		
		RRUIButton uiButton = null;
		
		GameObject musicBtn = null;
		
		topBar = Utils.FindChildByName(prefabGO, "BLACK_TOP_BAR");
		// Each element is first moved off its final spot and then tweened back to local 0 on one
		// axis. The top bar starts 10 units up and the bottom bar 10 units down, so both close in
		// over 0.35 s.
		topBar.transform.localPosition = new Vector3(0.0f, 10.0f, topBar.transform.localPosition.z);
		iTween.MoveTo(topBar,iTween.Hash("y", 0, "islocal", true, "time", baseDelay+(delayDt*0), "easeType", "linear"));
		
		logo = Utils.FindChildByName(prefabGO, "LOGO");
		logo.transform.localPosition = new Vector3(0.0f, 20.0f, logo.transform.localPosition.z);
		// Only the logo uses a fixed 0.5 s and spring easing, so it settles with an overshoot
		// after the linear elements arrive.
		iTween.MoveTo(logo,iTween.Hash("y", 0, "islocal", true, "time", 0.5, "easeType", "spring"));
		
		bottomBar = Utils.FindChildByName(prefabGO, "BLACK_BOTTOM_BAR");
		bottomBar.transform.localPosition = new Vector3(0.0f, -10.0f, bottomBar.transform.localPosition.z);
		iTween.MoveTo(bottomBar,iTween.Hash("y", 0, "islocal", true, "time", baseDelay+(delayDt*0), "easeType", "linear"));
		
		riderCut = Utils.FindChildByName(prefabGO, "RIDER_CUT");
		// The left-side elements (rider cut, exit) enter from x = -20, and the buttons on the
		// right enter from x = +20.
		riderCut.transform.localPosition = new Vector3(-20.0f, 0.0f , riderCut.transform.localPosition.z);
		iTween.MoveTo(riderCut,iTween.Hash("x", 0, "islocal", true, "time", baseDelay+(delayDt*0), "easeType", "linear"));
		
		exitGame = Utils.FindChildByName(prefabGO, "EXIT_GAME");
		
		uiButton = exitGame.GetComponent<RRUIButton>();
		// The handler is named by a string, and no compiler check ties the two together. The
		// string must keep the handler's exact spelling, such as OnFulllversion and OnOptionManu.
		uiButton.scriptWithMethodToInvoke = this;
        uiButton.methodToInvoke = "OnExitGame";
		
		exitGame.transform.localPosition = new Vector3(-20.0f, 0.0f, exitGame.transform.localPosition.z);
		iTween.MoveTo(exitGame,iTween.Hash("x", 0, "islocal", true, "time", baseDelay+(delayDt*0), "easeType", "linear"));

#region BTN_MUSIC		
		
		musicBtn = Utils.FindChildByName(prefabGO, "MUSIC_NOTE");
		
#endregion		
		// BTN_CAREER start
		
		careerBtn = Utils.FindChildByName(prefabGO, "CAREER");
		// careerBack, freeSkatePrev and fullVersionPrev are aliases that the navigation table
		// below uses.
		careerBack = careerBtn;
		
		uiButton = careerBtn.GetComponent<RRUIButton>();
		uiButton.scriptWithMethodToInvoke = this;
        uiButton.methodToInvoke = "OnCareer";
		
		careerBtn.transform.localPosition = new Vector3(20.0f, 0.0f, careerBtn.transform.localPosition.z);
		iTween.MoveTo(careerBtn,iTween.Hash("x", 0, "islocal", true, "time", baseDelay+(delayDt*0), "easeType", "linear"));
		// BTN_CAREER end
		
#region BTN_FREE_SKATE
		freeSkateBtn = Utils.FindChildByName(prefabGO, "FREE_SKATE");
		freeSkatePrev = freeSkateBtn;
		
		uiButton = freeSkateBtn.GetComponent<RRUIButton>();
		uiButton.scriptWithMethodToInvoke = this;
        uiButton.methodToInvoke = "OnFreeSkate";
#endregion
		
#region BTN_FULL_VERSION		
		fullVersionBtn = Utils.FindChildByName(prefabGO, "FULL_VERSION");
		fullVersionPrev = fullVersionBtn;
		
		uiButton = fullVersionBtn.GetComponent<RRUIButton>();
        uiButton.scriptWithMethodToInvoke = this;
        uiButton.methodToInvoke = "OnFulllversion";
#endregion		
		
		// Only one of FREE_SKATE and FULL_VERSION slides into the shared slot, and the other gets
		// Hide(true). When AppTypeLite is AppType.Paid, free skate is shown; otherwise the
		// full-version button is shown.
		if(CONST.AppTypeLite == AppType.Paid)
		{
			freeSkateBtn.transform.localPosition = new Vector3(20.0f, 0.0f, freeSkateBtn.transform.localPosition.z);
			iTween.MoveTo(freeSkateBtn,iTween.Hash("x", 0, "islocal", true, "time", baseDelay+(delayDt*0), "easeType", "linear"));
			
			// DontRequireReceiver stops Unity from reporting an error if nothing on the button
			// handles Hide.
			fullVersionBtn.SendMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			fullVersionBtn.transform.localPosition = new Vector3(20.0f, 0.0f, fullVersionBtn.transform.localPosition.z);
			iTween.MoveTo(fullVersionBtn,iTween.Hash("x", 0, "islocal", true, "time", baseDelay+(delayDt*0), "easeType", "linear"));
			
			freeSkateBtn.SendMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
		}
		
		highScore = Utils.FindChildByName(prefabGO, "HIGH_SCORE");
		
		uiButton = highScore.GetComponent<RRUIButton>();
        uiButton.scriptWithMethodToInvoke = this;
        uiButton.methodToInvoke = "OnLeaderBoard";
		
		highScore.transform.localPosition = new Vector3(20.0f, 0.0f, highScore.transform.localPosition.z);
		iTween.MoveTo(highScore,iTween.Hash("x", 0, "islocal", true, "time", baseDelay+(delayDt*0), "easeType", "linear"));
		
		buyPoint = Utils.FindChildByName(prefabGO, "BUY_POINT");
		
		uiButton = buyPoint.GetComponent<RRUIButton>();
        uiButton.scriptWithMethodToInvoke = this;
        uiButton.methodToInvoke = "OnSkateShop";
		
		buyPoint.transform.localPosition = new Vector3(20.0f, 0.0f, buyPoint.transform.localPosition.z);
		iTween.MoveTo(buyPoint,iTween.Hash("x", 0, "islocal", true, "time", baseDelay+(delayDt*0), "easeType", "linear"));
		
		option = Utils.FindChildByName(prefabGO, "OPTIONS");
		
		uiButton = option.GetComponent<RRUIButton>();
        uiButton.scriptWithMethodToInvoke = this;
        uiButton.methodToInvoke = "OnOptionManu";
		
		option.transform.localPosition = new Vector3(20.0f, 0.0f, option.transform.localPosition.z);
		iTween.MoveTo(option,iTween.Hash("x", 0, "islocal", true, "time", baseDelay+(delayDt*0), "easeType", "linear"));
		
		rrMore = Utils.FindChildByName(prefabGO, "RR_MORE");
		
		uiButton = rrMore.GetComponent<RRUIButton>();
        uiButton.scriptWithMethodToInvoke = this;
        uiButton.methodToInvoke = "OnRRMore";
		
		rrMore.transform.localPosition = new Vector3(20.0f, 0.0f, rrMore.transform.localPosition.z);
		iTween.MoveTo(rrMore,iTween.Hash("x", 0, "islocal", true, "time", baseDelay+(delayDt*0), "easeType", "linear"));
		
		PlayerProfile playerProfile = PlayerProfileManager.GetInstance().GetCurrentProfile();
		// A missing profile is replaced by a new one named PLAYER, so a first launch still has a
		// profile to pass to UpdateProgression.
		if (playerProfile == null) 
		{
			playerProfile = PlayerProfileManager.GetInstance().CreateNewProfile("PLAYER", 0);
		}
		
		// initialize plugins
		PluginController.INSTANCE.Initalize();
		
		// update player data
		PLAYER_CONST.UpdateProgression(playerProfile);
		
		UISoundController.GetInstance().PlayUIMusic();
		
#region BUILD_NAVIGATION		
		
		// Each call gives a button, four neighbour slots and its handler name. careerBack and
		// buyPoint are each added twice, once with freeSkatePrev and once with fullVersionPrev,
		// because only one of those two buttons is visible. Exit fills the first neighbour slot
		// for every button except itself and links only to rrMore.
		AddNavButton(careerBack, exitGame, null, null, freeSkatePrev, "OnCareer");
		AddNavButton(careerBack, exitGame, null, null, fullVersionPrev, "OnCareer");
		AddNavButton(freeSkatePrev, exitGame, null, careerBack, buyPoint, "OnFreeSkate");
		AddNavButton(fullVersionPrev, exitGame, null, careerBack, buyPoint, "OnFulllversion");
		
		AddNavButton(buyPoint, exitGame, null, freeSkatePrev, highScore, "OnSkateShop");
		AddNavButton(buyPoint, exitGame, null, fullVersionPrev, highScore, "OnSkateShop");
		
		AddNavButton(highScore, exitGame, null, buyPoint, option, "OnLeaderBoard");
		
		AddNavButton(option, exitGame, null, highScore, rrMore, "OnOptionManu");
		
		AddNavButton(exitGame, null, rrMore, null, null, "OnExitGame");
		AddNavButton(rrMore, exitGame, null, option, null, "OnRRMore");
		
#endregion		
		
		if(RRXperiaController.KeypadVisible)
		{
			// When the keypad is already out, focus is set after 0.5 s, which is when the 0.35 s
			// slide-ins and the 0.5 s logo tween have finished.
			Invoke("OnGamePadOpen", 0.5f);
		}
		
		if(!CONST.IS_FULL_VERSION && RRAdSystem.INSTANCE != null)
		{
			// Lite builds hide the banner while the menu is up. Each scene handler below calls
			// ShowBannerAd before it leaves.
			RRAdSystem.INSTANCE.HideBannerAd();
		}
	}
	
	private void OnRRMore()
	{
		PlaySoundById(UISound.CONTINUE_SOUND);
		
		// OnOpenURL is passed by name, so the link opens only after the player confirms.
		PopUpController.GetInstance().ShowLargeYesNoPopup(EN_LANG.OPEN_URL, EN_LANG.WARNING_TEXT, this, "OnOpenURL", null);
	}
	
	private void OnOpenURL()
	{
		// Any ANDROID_MKT value other than GooglePlay opens the second panel page.
		if(CONST.ANDROID_MKT == AndroidMarket.GooglePlay)
		{
			Application.OpenURL("http://studio-server.example/studio/panel/android/");
		}
		else
		{
			Application.OpenURL("http://studio-server.example/studio/panel/amazon/");
		}
		
		// The app exits through OnExit right after the link is opened.
		OnExit();
	}
	
	private void OnGotoMarket()
	{
		Application.OpenURL("https://market.android.com/details?id=com.example.skategame");
		
		OnExit();
	}
	
	private void OnExit()
	{
		PopUpController.GetInstance().HidePopup();
		
		// Kill ends the process at once, so nothing after this line runs.
		Process.GetCurrentProcess().Kill();
	}

	private void OnXperiaExit()
	{
	}

	private void OnCareer()
	{
		// Returns early while a load is already in progress, so repeated taps or pad selects start
		// only one scene load.
		if (isLoading ==  true)
		{
			return;
		}
		
		if(!CONST.IS_FULL_VERSION && RRAdSystem.INSTANCE != null)
		{
			RRAdSystem.INSTANCE.ShowBannerAd(false);
		}
		
		Dictionary<string,string> startAttributes = new Dictionary<string,string>();
		 // tag each attribut name with a value
		startAttributes.Add("SkateboardModesUsed", "Career_Mode");
		// Career and free skate tag the same event and attribute name and differ only in the
		// value.
		LocalyticsAndroid.tagEventWithAttributes("FavoriteSkateboardMode", startAttributes);
		
		PlaySoundById(UISound.CONTINUE_SOUND);
		
		// Both modes load the same CHARA_MOD scene, so GAME_MODE is the only thing here that tells
		// them apart.
		CONST.GAME_MODE = GameMode.Career;
		StartCoroutine(LoadLevelByName(CONST.CHARA_MOD));
	}
		
	private void OnFreeSkate()
	{
		if (isLoading ==  true)
		{
			return;
		}

		if(!CONST.IS_FULL_VERSION && RRAdSystem.INSTANCE != null)
		{
			RRAdSystem.INSTANCE.ShowBannerAd(false);
		}
		
		Dictionary<string,string> startAttributes = new Dictionary<string,string>();
		 // tag each attribut name with a value
		startAttributes.Add("SkateboardModesUsed", "FreeSkate_Mode");
		LocalyticsAndroid.tagEventWithAttributes("FavoriteSkateboardMode", startAttributes);
				
		PlaySoundById(UISound.CONTINUE_SOUND);
		
		CONST.GAME_MODE = GameMode.FreeSkate;
		StartCoroutine(LoadLevelByName(CONST.CHARA_MOD));
	}
	
	private void OnFulllversion()
	{
		if (isLoading ==  true)
		{
			return;
		}
		
		if(!CONST.IS_FULL_VERSION && RRAdSystem.INSTANCE != null)
		{
			RRAdSystem.INSTANCE.ShowBannerAd(false);
		}
		
		PlaySoundById(UISound.CONTINUE_SOUND);
		// Loads UPGRADE_LITE instead of starting a game mode.
		StartCoroutine(LoadLevelByName(CONST.UPGRADE_LITE));
	}
	
	private void OnOptionManu()
	{
		if (isLoading ==  true)
		{
			return;
		}
		
		if(!CONST.IS_FULL_VERSION && RRAdSystem.INSTANCE != null)
		{
			// Options is the only destination that passes true to ShowBannerAd; every other
			// handler passes false.
			RRAdSystem.INSTANCE.ShowBannerAd(true);
		}

		PlaySoundById(UISound.CONTINUE_SOUND);
		
		StartCoroutine(LoadLevelByName(CONST.OPTION_MENU));
	}
	
	private void OnSkateShop()
	{
		if (isLoading ==  true)
		{
			return;
		}
		
		if(!CONST.IS_FULL_VERSION && RRAdSystem.INSTANCE != null)
		{
			RRAdSystem.INSTANCE.ShowBannerAd(false);
		}

		PlaySoundById(UISound.CONTINUE_SOUND);
		
		StartCoroutine(LoadLevelByName(CONST.SKATE_SHOP));
	}
	
	private void OnExitGame()
	{
		// The quit prompt appears only when no popup is open, so a second back press or tap does
		// not open another one.
		if (!PopUpController.GetInstance().IsPopupActive()) 
		{
			PlaySoundById(UISound.CONTINUE_SOUND);
			PopUpController.GetInstance().ShowLargeYesNoPopup(EN_LANG.QUIT_APP, EN_LANG.WARNING_TEXT, this, "OnExit", null);
		}
	}

	private void OnLeaderBoard()
	{
		if (isLoading ==  true)
		{
			return;
		}
		
		if(!CONST.IS_FULL_VERSION && RRAdSystem.INSTANCE != null)
		{
			RRAdSystem.INSTANCE.ShowBannerAd(false);
		}
		
		PlaySoundById(UISound.CONTINUE_SOUND);
		
		StartCoroutine(LoadLevelByName(CONST.LEADER_BOARD));
	}
	
	// subscribe to events
	void OnEnable()
	{
		// in App purchase
		PluginController.restorationDone += restorationDoneEvent;
		PluginController.purchaseDone += bundlePurchased;
		
		// Controller Event
		RRXperiaController.xperiaNavigationChanged += OnChangeNavigation;
		RRXperiaController.xperiaPadOpened += OnGamePadOpen;
		RRXperiaController.xperiaPadClosed += OnGamePadClose;
		RRXperiaController.xperiaSelect += OnItemSelect;
		
		// The device back key opens the same quit confirmation as the exit button.
		RRXperiaController.xperiaDeviceBack += OnExitGame;
	}
	
	// unsubscribe from events
	void OnDisable ()
	{
		// in App purchase
		PluginController.restorationDone -= restorationDoneEvent;
		PluginController.purchaseDone -= bundlePurchased;
		
		// Controller Event
		RRXperiaController.xperiaNavigationChanged -= OnChangeNavigation;
		RRXperiaController.xperiaPadOpened -= OnGamePadOpen;
		RRXperiaController.xperiaPadClosed -= OnGamePadClose;
		RRXperiaController.xperiaSelect -= OnItemSelect;
		
		RRXperiaController.xperiaDeviceBack -= OnExitGame;
	}
	
	void restorationDoneEvent()
	{
		// When a restore reports the full version, FREE_SKATE is shown and FULL_VERSION is hidden,
		// the reverse of the non-Paid layout in Start. While IS_FULL_VERSION is false, nothing
		// changes.
		if(CONST.IS_FULL_VERSION)
		{
			GameObject uiObject = null;
			
			uiObject = Utils.FindChildByName(prefabGO, "FREE_SKATE");
			uiObject.SendMessage("Hide", false, SendMessageOptions.DontRequireReceiver);
			
			uiObject = Utils.FindChildByName(prefabGO, "FULL_VERSION");
			uiObject.SendMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void bundlePurchased(string bundleId)
	{
		// Only BUNDLE9 reuses the restore path; any other bundle id leaves the buttons as they
		// are.
		if(bundleId == CONST.BUNDLE9)
		{
			restorationDoneEvent();
		}
	}
	
	void OnXperiaUpdate()
	{
	}
	
	void OnGamePadOpen()
	{
		if(navButtonList.Count > 0)
		{
			print("navButtonList.Count -> "+navButtonList.Count);
			
			// navIndex picks which entry takes focus, and that button is then sent control state
			// OVER.
			currentNav = (UIButtonNavigation)(navButtonList[navIndex]);
			currentNav.owner.SendMessage("SetControlState", UIController.ControlState.OVER);
		}
	}
	
	void OnGamePadClose()
	{
		if(navButtonList.Count > 0)
		{
			// The focused button goes back to control state NORMAL, and currentNav keeps pointing at it
			// for the next open.
			currentNav.owner.SendMessage("SetControlState", UIController.ControlState.NORMAL);
		}
	}
	
	void OnItemSelect()
	{
		if(currentNav != null && !PopUpController.GetInstance().IsPopupActive())
		{
			// The focused entry's handler name, the same one given to AddNavButton, is sent to
			// this object. Nothing is sent while a popup is open.
			SendMessage(currentNav.callBack);
		}
	}
	
	void OnChangeNavigation(XperiaNavDirection direction)
	{
		if(currentNav != null && navButtonList.Count > 0 && !PopUpController.GetInstance().IsPopupActive())
		{
			// When there is no neighbour in that direction, focus stays where it is and only a
			// message is printed.
			UIButtonNavigation newNav = GetNavigationObject(currentNav.owner, direction);
			
			if(newNav != null)
			{
				// The old button is set to NORMAL before the new one gets OVER, so only one button
				// holds focus state at a time.
				currentNav.owner.SendMessage("SetControlState", UIController.ControlState.NORMAL);
				currentNav = newNav;
				currentNav.owner.SendMessage("SetControlState", UIController.ControlState.OVER);
			}
			else
			{
				print("OnChangeNavigation -> "+direction+" no Nav!");
			}
		}
	}
}
