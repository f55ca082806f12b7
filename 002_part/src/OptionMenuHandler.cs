/*
 * Runs an options screen with four tabbed pages: game settings, player profiles, partner links and
 * credits. Start finds every part of the page by child name under the loaded prefab. It wires each
 * button by giving it this script and a handler name, so each handler here must keep the exact
 * name written in those strings. Every settings change is written to PlayerPrefs at once.
 * SyncGameSettings snapshots the stored values first, so backing out through the confirm popup can
 * restore them. Five profile slots mirror PlayerProfileManager through selectedProfileIndex.
 * RRXperiaController pad events walk a neighbour graph built with AddNavButton, moving highlights
 * and firing the same handlers that taps reach.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Screen controller built on UIController. It uses these members from the base: prefabGO,
/// isLoading, navButtonList, navIndex, currentNav, AddNavButton, GetNavigationObject, PlaySoundById
/// and LoadLevelByName.
/// </summary>
public class OptionMenuHandler : UIController{
	/// <summary>
	/// The page on show. NotDefined is only the starting value, and Start shows the settings page
	/// without changing it. So the first tap on the Settings tab still counts as a page change in
	/// SyncSettingsBTN: it plays the sound and redraws the page.
	/// </summary>
	private enum OptionMenuState
	{
		GameSettings=0,
		ProfileSettings,
		PartnerSettings,
		CreditPage,
		NotDefined
	}
	
	/// <summary>
	/// Root objects under prefabGO. Start fills them before any Config or Show method runs, and
	/// every later child lookup starts from one of them.
	/// </summary>
	GameObject bgLayerGO;
	GameObject buttonsGO;
	
	GameObject creditsGO;
	GameObject gameOptionsGO;
	GameObject profilesGO;
	GameObject partnerGO;
	GameObject userProfileGO;
	
	/// <summary>
	/// Heading toggle. Its state name (SETTINGS, PROFILES, PARTNERS or CREDITS) picks the title
	/// shown. ConfigCommon turns off its input.
	/// </summary>
	UIStateToggleBtn titleTOGGLE;
	RRUIButton backBTN,continueBTN;
	UIStateToggleBtn gameSettingsBTN,profileSettingsBTN,creditSettingsBTN,partnersSettingsBTN;
	
	/// <summary>
	/// Changed only at the end of SyncSettingsBTN. It is compared against the requested page to
	/// decide between redrawing the page and re-toggling its tab.
	/// </summary>
	OptionMenuState currentState=OptionMenuState.NotDefined;
	
	/// <summary>
	/// The two halves of the profile page. ProfileSlideOut tweens them out in opposite directions.
	/// </summary>
	GameObject profileLeftGO, profileRightGO;
	
	
	/// <summary>
	/// Snapshot of the stored settings taken once in Start. OnCancelGameSettings writes these back
	/// when the player leaves through the back popup.
	/// </summary>
	AudioLevel oldMusicLevel; 
	AudioLevel oldSoundLevel; 
	ToggleValue oldCommentary; 
	ToggleValue oldAutoSubmit; 
	ToggleValue oldLBState;
	
	SteeringSystem oldSteering;
	TruckLevel oldTruckLevel;
	QLevel oldQuality;

	
	
	/// <summary>
	/// Slot toggles in order. Index i is child SLOT_(i+1) and profile index i, so the array length
	/// must stay at five to match the slot children and the Slot1–Slot5 handlers.
	/// </summary>
	UIStateToggleBtn[] slotList=new UIStateToggleBtn[5];
	
	
	
	/// <summary>
	/// Slot whose details are on show. Only DisplayProfileDetail changes it. Rename, erase, reset
	/// and the name prompts all act on this index.
	/// </summary>
	int selectedProfileIndex=0;
	
	/// <summary>
	/// Kept as fields because OnChangeNavigation jumps focus back to these tabs when moving down
	/// from Continue on the partner or credit page.
	/// </summary>
	GameObject _btnPartner;
	GameObject _btnCredit;
	
	/// <summary>
	/// Halves of the settings page. On the first visit they slide in from -xOffSet and +xOffSet.
	/// </summary>
	GameObject settingsLeftGO,settingsRightGO;
	
	//Creditpage
	GameObject creditLeftGO,creditRightGO;
	
	/// <summary>
	/// True while the tutorial or trick list is open. HowToPlay and MoveList set it,
	/// OnViewTrickClose clears it, and while it is set OnBack, OnItemSelect and OnChangeNavigation
	/// do nothing.
	/// </summary>
	bool trickIsViewing;
	
	/// <summary>
	/// Slide distance in local units. Every slide starts or ends at plus or minus this value and
	/// returns to x = 0.
	/// </summary>
	float xOffSet=20;
	/// <summary>
	/// Length in seconds of each slide tween. The slide-out methods also use it as the delay before
	/// the next page's Show method runs, so the new page appears once the old one has finished
	/// moving.
	/// </summary>
	float simulationTime=.35f;
	
	/// <summary>
	/// Name shown for the selected slot, or the text EMPTY for a free slot. ProfileRename uses it
	/// as the starting text of the rename prompt.
	/// </summary>
	string selectedProfileName=string.Empty;
	
	/// <summary>
	/// Makes ShowGameSettings reload the toggles from PlayerPrefs and run the slide-in only on its
	/// first call.
	/// </summary>
	bool isFirstViewing=true;
//================================================================================================================
//
//================================================================================================================
	public override void Awake()
	{
		// The three prefab name fields are filled before base.Awake is called, so they are already
		// set whenever the base class reads them.
		prefab480="OPTION_MENU_480";
		prefab960="OPTION_MENU_960";
		prefab1024="OPTION_MENU_1024";
		
		base.Awake();
	}
	
	public override void Start()
	{
		// base.Start runs first because every lookup below starts from prefabGO.
		base.Start();
		bgLayerGO=Utils.FindChildByName(prefabGO,"BG_LAYER");
		buttonsGO=Utils.FindChildByName(prefabGO,"BUTTONS");
		
		creditsGO=Utils.FindChildByName(prefabGO,"CREDITS");
		gameOptionsGO=Utils.FindChildByName(prefabGO,"SETTINGS");
		profilesGO=Utils.FindChildByName(prefabGO,"PROFILES");
		partnerGO=Utils.FindChildByName(prefabGO,"PARTNERS");
		userProfileGO=Utils.FindChildByName(prefabGO,"PROFILE_INFO");
		// ConfigUserInfo reads the current profile's name and points without a null check, so a
		// current profile must exist when Start runs.
		ConfigCommon();
		ConfigUserInfo();
		ConfigSharedBTN();
		
		// ConfigProfile must run before ConfigGameSettings, which reads slotList[0] and
		// slotList[4] to build the profile navigation.
		ConfigProfile();
		ConfigGameSettings();
		ConfigCreditSettings();
		ConfigPartnerSettings();
		
		// Snapshot taken before ShowGameSettings runs. That call only rewrites the same stored
		// values, so the snapshot still holds what was saved when the screen opened.
		SyncGameSettings();
		
		// Only the Settings tab is set ON, matching the page ShowGameSettings displays next.
		creditSettingsBTN.SetToggleState("OFF");
		profileSettingsBTN.SetToggleState("OFF");
		partnersSettingsBTN.SetToggleState("OFF");
		gameSettingsBTN.SetToggleState("ON");
		
		ShowGameSettings();
	}
	
	
	void ConfigCommon()
	{
		GameObject titleGO=Utils.FindChildByName(bgLayerGO,"TITLE");
		
		titleTOGGLE=titleGO.GetComponent<UIStateToggleBtn>();
		// Display only: the title reacts to SetToggleState calls but not to touches.
		titleTOGGLE.controlIsEnabled=false;
	}
	
	void ConfigUserInfo()
	{ 
		
		GameObject nameGO=null;
        GameObject ptsGO=null;
		SpriteText sptext=null;
		
		// Also called after the current profile changes (DisplayProfileDetail, OnForceProfile) to
		// refresh the name and EXP line in the header.
		PlayerProfile currentProfile=PlayerProfileManager.GetInstance().GetCurrentProfile();
		
		nameGO=Utils.FindChildByName(userProfileGO,"NAME");
		ptsGO=Utils.FindChildByName(userProfileGO,"PTS");
		
		sptext=nameGO.GetComponent<SpriteText>();
		// Name is shown in upper case with a NAME: prefix; points appear as the number followed by
		// EXP.
		sptext.Text="NAME: "+currentProfile.Name.ToUpper();
		
		sptext=ptsGO.GetComponent<SpriteText>();
		sptext.Text=currentProfile.ExpPoint.ToString()+" EXP";
	}
	

	
	void ConfigSharedBTN()
	{
		// Each button gets this script as its target plus a method name, so a tap runs that method
		// on this object.
		GameObject tmpGO=null;
		//back button
		tmpGO=Utils.FindChildByName(buttonsGO,"BTN_BACK");
		backBTN=tmpGO.GetComponent<RRUIButton>();
		backBTN.scriptWithMethodToInvoke=this;
		backBTN.methodToInvoke="OnBack";
		//continue button
		tmpGO=Utils.FindChildByName(buttonsGO,"BTN_CONTINUE");
		continueBTN=tmpGO.GetComponent<RRUIButton>();
		continueBTN.scriptWithMethodToInvoke=this;
		continueBTN.methodToInvoke="OnContinue";
		//Credit button
		tmpGO=Utils.FindChildByName(buttonsGO,"CREDITS_BTN");
		creditSettingsBTN=tmpGO.GetComponent<UIStateToggleBtn>();
		creditSettingsBTN.scriptWithMethodToInvoke=this;
		creditSettingsBTN.methodToInvoke="SwitchToCredit";
		//Option Button
		tmpGO=Utils.FindChildByName(buttonsGO,"SETTINGS_BTN");
		gameSettingsBTN=tmpGO.GetComponent<UIStateToggleBtn>();
		gameSettingsBTN.scriptWithMethodToInvoke=this;
		gameSettingsBTN.methodToInvoke="SwitchToGame";
		//Profile Button
		tmpGO=Utils.FindChildByName(buttonsGO,"PROFILES_BTN");
		profileSettingsBTN=tmpGO.GetComponent<UIStateToggleBtn>();
		profileSettingsBTN.scriptWithMethodToInvoke=this;
		profileSettingsBTN.methodToInvoke="SwitchToProfile";
		//Partners Button
		tmpGO=Utils.FindChildByName(buttonsGO,"PARTNERS_BTN");
		partnersSettingsBTN=tmpGO.GetComponent<UIStateToggleBtn>();
		partnersSettingsBTN.scriptWithMethodToInvoke=this;
		partnersSettingsBTN.methodToInvoke="SwitchToPartner";
	}
	

	/// <summary>
	/// Fills the five slots, hooks up the erase, rename and reset buttons, and stores each slot's
	/// toggle in slotList.
	/// </summary>
	void ConfigProfile()
	{
		GameObject profileGO=null,detailGO=null;
		RRUIButton btn=null;
		SpriteText sptext=null;
		
		profileLeftGO=Utils.FindChildByName(profilesGO,"LEFT_SIDE");
		//LEFT_SIDE
		profileRightGO=Utils.FindChildByName(profilesGO,"RIGHT_SIDE");
		//RIGHT_SIDE
		
		//TITLE PROFILE==> LEFT_SIDE
		detailGO=Utils.FindChildByName(profileLeftGO,"TEXT_PROFILE_TITLE");
		sptext=detailGO.GetComponent<SpriteText>();
		// Both page titles come from the EN_LANG text constants.
		sptext.Text=EN_LANG.PROFILE_TITLE_TEXT;
		
		//TITLE DETAIL==> RIGHT_SIDE
		detailGO=Utils.FindChildByName(profileRightGO,"TEXT_DETAIL_TITLE");
		sptext=detailGO.GetComponent<SpriteText>();
		sptext.Text=EN_LANG.PROFILE_DETAIL_TEXT;
		
		// SLOTS holds SLOT_1 to SLOT_5. Each slot has a TOGGLE plus TEXT_NORM and TEXT_HIGH name
		// labels.
		profileGO=Utils.FindChildByName(profilesGO,"SLOTS");
		
		//BTN_ERASE
		//BTN_RENAME
		//BTN_RESET
		detailGO=Utils.FindChildByName(profilesGO,"BTN_ERASE");
		btn=detailGO.GetComponent<RRUIButton>();
		btn.scriptWithMethodToInvoke=this;
		btn.methodToInvoke="ProfileErase";
		detailGO=Utils.FindChildByName(profilesGO,"BTN_RENAME");
		btn=detailGO.GetComponent<RRUIButton>();
		btn.scriptWithMethodToInvoke=this;
		btn.methodToInvoke="ProfileRename";
		detailGO=Utils.FindChildByName(profilesGO,"BTN_RESET");
		btn=detailGO.GetComponent<RRUIButton>();
		btn.scriptWithMethodToInvoke=this;
		btn.methodToInvoke="ProfileResetData";
		
		// AdjustProfile writes the slot's name and resets its look before the toggle is stored.
		// The same steps repeat for slots 2 to 5 with indexes 1 to 4.
		detailGO=Utils.FindChildByName(profileGO,"SLOT_1");
		AdjustProfile(detailGO,0);
		slotList[0]=Utils.FindChildByName(detailGO,"TOGGLE").GetComponent<UIStateToggleBtn>();
		slotList[0].scriptWithMethodToInvoke=this;
		slotList[0].methodToInvoke="Slot1";
		
		detailGO=Utils.FindChildByName(profileGO,"SLOT_2");
		AdjustProfile(detailGO,1);
		slotList[1]=Utils.FindChildByName(detailGO,"TOGGLE").GetComponent<UIStateToggleBtn>();
		slotList[1].scriptWithMethodToInvoke=this;
		slotList[1].methodToInvoke="Slot2";
		
		detailGO=Utils.FindChildByName(profileGO,"SLOT_3");
		AdjustProfile(detailGO,2);
		slotList[2]=Utils.FindChildByName(detailGO,"TOGGLE").GetComponent<UIStateToggleBtn>();
		slotList[2].scriptWithMethodToInvoke=this;
		slotList[2].methodToInvoke="Slot3";
		
		detailGO=Utils.FindChildByName(profileGO,"SLOT_4");
		AdjustProfile(detailGO,3);
		slotList[3]=Utils.FindChildByName(detailGO,"TOGGLE").GetComponent<UIStateToggleBtn>();
		slotList[3].scriptWithMethodToInvoke=this;
		slotList[3].methodToInvoke="Slot4";
		
		detailGO=Utils.FindChildByName(profileGO,"SLOT_5");
		AdjustProfile(detailGO,4);
		slotList[4]=Utils.FindChildByName(detailGO,"TOGGLE").GetComponent<UIStateToggleBtn>();
		slotList[4].scriptWithMethodToInvoke=this;
		slotList[4].methodToInvoke="Slot5";
	}
	
	
	/// <summary>
	/// Defaults match those used by ShowGameSettings and the arrow handlers, so a key that was
	/// never saved is read the same way everywhere.
	/// </summary>
	void SyncGameSettings()
	{
		oldMusicLevel=(AudioLevel)PlayerPrefs.GetInt(CONST.KEY_MUSIC_LEVEL,2);
		oldSoundLevel=(AudioLevel)PlayerPrefs.GetInt(CONST.KEY_SOUND_LEVEL,2);
		oldCommentary=(ToggleValue)PlayerPrefs.GetInt(CONST.KEY_COMMENTARY,1);
		oldAutoSubmit=(ToggleValue)PlayerPrefs.GetInt(CONST.KEY_AUTO_SUBMIT,1);
		oldLBState=(ToggleValue)PlayerPrefs.GetInt(CONST.KEY_LB_DEFAULT,1);
		
		oldSteering=(SteeringSystem)PlayerPrefs.GetInt(CONST.KEY_STEERING_MODE,0);
		oldTruckLevel=(TruckLevel)PlayerPrefs.GetInt(CONST.KEY_TRUCKS_TYPE,2);
		oldQuality=(QLevel)PlayerPrefs.GetInt(CONST.KEY_QUALITY_LEVEL,2);
	}
	
	/// <summary>
	/// Every Set method both sets the toggle and writes its PlayerPrefs key, so this writes all
	/// eight snapshot values back to storage. The music call also re-applies the UI music volume.
	/// </summary>
	void OnCancelGameSettings()
	{
		SetMusicFX(oldMusicLevel);
		SetSoundFX(oldSoundLevel);
		SetCommentary(oldCommentary);
		SetLBSubmitMode(oldAutoSubmit);
		SetLBMode(oldLBState);
		
		SetSteering(oldSteering);
		SetTrucks(oldTruckLevel);
		SetQaulity(oldQuality);
	}
	
	/// <summary>
	/// Wires the arrows of every settings row, then builds the pad navigation graph for the
	/// settings, profile and tab areas.
	/// </summary>
	void ConfigGameSettings()
	{
		RRUIButton btn=null;
		GameObject tmpGO=null;
		
		settingsLeftGO=Utils.FindChildByName(gameOptionsGO,"LEFT_SIDE");
		//LEFT_SIDE
		settingsRightGO=Utils.FindChildByName(gameOptionsGO,"RIGHT_SIDE");
		//RIGHT_SIDE
		
		//get needed Objects
		tmpGO=Utils.FindChildByName(gameOptionsGO,"COMMENTS");
		// SetArrowCallBack returns each row's TAB object. That object is the node used for
		// navigation below.
		GameObject commentsGO=SetArrowCallBack(tmpGO,"CommentaryLeft","CommentaryRight");
		
		tmpGO=Utils.FindChildByName(gameOptionsGO,"MUSIC_FX");
		GameObject musicGO=SetArrowCallBack(tmpGO,"AudioLeft","AudioRight");
		
		tmpGO=Utils.FindChildByName(gameOptionsGO,"SOUND_FX");
		GameObject soundGO=SetArrowCallBack(tmpGO,"SoundLeft","SoundRight");
		
		tmpGO=Utils.FindChildByName(gameOptionsGO,"STEERING");
		GameObject steeringGO=SetArrowCallBack(tmpGO,"SteeringLeft","SteeringRight");
		
		tmpGO=Utils.FindChildByName(gameOptionsGO,"TRUCKS_FX");
		GameObject truckGO=SetArrowCallBack(tmpGO,"TrucksLeft","TrucksRight");
		
		tmpGO=Utils.FindChildByName(gameOptionsGO,"QUALITY");
		GameObject qGO=SetArrowCallBack(tmpGO,"QualityLeft","QualityRight");
		
		
		//--------------------------------
		tmpGO=Utils.FindChildByName(gameOptionsGO,"BTN_HOW_TO_PLAY");
		GameObject howToGO=tmpGO;
		btn=tmpGO.GetComponent<RRUIButton>();
		btn.scriptWithMethodToInvoke=this;
		btn.methodToInvoke="HowToPlay";
		
		
		tmpGO=Utils.FindChildByName(gameOptionsGO,"BTN_TRICK_LIST");
		GameObject tricklistGO=tmpGO;
		btn=tmpGO.GetComponent<RRUIButton>();
		btn.scriptWithMethodToInvoke=this;
		btn.methodToInvoke="MoveList";
		
		tmpGO=Utils.FindChildByName(gameOptionsGO,"LB_AUTO_SUBMIT");
		GameObject lbSubmitModeGO=SetArrowCallBack(tmpGO,"AutoSubmitLeft","AutoSubmitRight");
		
		tmpGO=Utils.FindChildByName(gameOptionsGO,"LB_DEFAULT");
		GameObject lbModeGO=SetArrowCallBack(tmpGO,"LBDefaultLeft","LBDefaultRight");
		
		// These are looked up again here as GameObjects because the navigation calls take objects,
		// not components.
		GameObject sBTN=Utils.FindChildByName(buttonsGO,"SETTINGS_BTN");
		GameObject pBTN=Utils.FindChildByName(buttonsGO,"PROFILES_BTN");
		_btnPartner=Utils.FindChildByName(buttonsGO,"PARTNERS_BTN");
		_btnCredit=Utils.FindChildByName(buttonsGO,"CREDITS_BTN");
		GameObject cBTN=Utils.FindChildByName(buttonsGO,"BTN_CONTINUE");
		
		GameObject bBTN=Utils.FindChildByName(buttonsGO,"BTN_BACK");
		
		GameObject dBTN=Utils.FindChildByName(profilesGO,"BTN_RESET");
		GameObject eBTN=Utils.FindChildByName(profilesGO,"BTN_ERASE");
		GameObject rBTN=Utils.FindChildByName(profilesGO,"BTN_RENAME");
		
		#region generate navigation for settings
		
		// Each call gives the node, then its left, right, up and down neighbours (null for none),
		// then the method name run on select. For example, the Settings tab has Profiles to its
		// right and the steering row below it.
		AddNavButton(sBTN,null,pBTN,null,steeringGO,"SwitchToGame");
		AddNavButton(pBTN,sBTN,_btnPartner,null,slotList[0].gameObject,"SwitchToProfile");
		AddNavButton(_btnPartner,pBTN,_btnCredit,null,cBTN,"SwitchToPartner");
		AddNavButton(_btnCredit,_btnPartner,null,null,cBTN,"SwitchToCredit");
		
		
		// Left column of settings rows, top to bottom: steering, trucks, quality, how to play,
		// trick list. The last one leads down to Continue. Selecting a row runs its Right handler,
		// which steps the value forward.
		AddNavButton(steeringGO,null,musicGO,sBTN,truckGO,"SteeringRight");
		AddNavButton(truckGO,null,soundGO,steeringGO,qGO,"TrucksRight");
		AddNavButton(qGO,null,commentsGO,truckGO,howToGO,"QualityRight");
		AddNavButton(howToGO,null,lbModeGO,qGO,tricklistGO,"HowToPlay");
		AddNavButton(tricklistGO,null,lbSubmitModeGO,howToGO,cBTN,"MoveList");
		
		// Right column: music, sound, commentary, leaderboard default, auto submit. Each row's
		// left neighbour is the left-column row at the same height.
		AddNavButton(musicGO,steeringGO,null,sBTN,soundGO,"AudioRight");
		AddNavButton(soundGO,truckGO,null,musicGO,commentsGO,"SoundRight");
		AddNavButton(commentsGO,qGO,null,soundGO,lbModeGO,"CommentaryRight");
		AddNavButton(lbModeGO,howToGO,null,commentsGO,lbSubmitModeGO,"LBDefaultRight");
		AddNavButton(lbSubmitModeGO,tricklistGO,null,lbModeGO,cBTN,"AutoSubmitRight");
		
		// Continue and Back are each registered more than once, with different up neighbours.
		// Continue's are the auto-submit row, the reset button and the Settings tab. Back's are
		// the trick list and the rename button.
		AddNavButton(cBTN,bBTN,null,lbSubmitModeGO,null,"OnContinue");
		
		AddNavButton(cBTN,bBTN,null,dBTN,null,"OnContinue");
		AddNavButton(cBTN,bBTN,null,sBTN,null,"OnContinue");
		
		AddNavButton(bBTN,null,cBTN,tricklistGO,null,"OnBack");
		AddNavButton(bBTN,null,cBTN,rBTN,null,"OnBack");
		
	
		//profile navigation
		AddNavButton(dBTN,eBTN,null,pBTN,cBTN,"ProfileResetData");
		AddNavButton(eBTN,rBTN,dBTN,slotList[4].gameObject,cBTN,"ProfileErase");
		AddNavButton(rBTN,null,eBTN,slotList[4].gameObject,cBTN,"ProfileRename");
		
		
		// Slots form a vertical chain from the Profiles tab above slot 1 down to the rename button
		// below slot 5.
		AddNavButton(slotList[0].gameObject,null,null,pBTN,slotList[1].gameObject,"Slot1");
		AddNavButton(slotList[1].gameObject,null,null,slotList[0].gameObject,slotList[2].gameObject,"Slot2");
		AddNavButton(slotList[2].gameObject,null,null,slotList[1].gameObject,slotList[3].gameObject,"Slot3");
		AddNavButton(slotList[3].gameObject,null,null,slotList[2].gameObject,slotList[4].gameObject,"Slot4");
		AddNavButton(slotList[4].gameObject,null,null,slotList[3].gameObject,rBTN,"Slot5");
		#endregion
	}
	
/*----------------------------------------------------------------------*/	
	void OnEnable()
	{
		// Each handler added here is removed in OnDisable, so pad events stop reaching this object
		// while it is disabled.
		RRXperiaController.xperiaNavigationChanged+=OnChangeNavigation;
		RRXperiaController.xperiaPadOpened+=OnGamePadOpen;
		RRXperiaController.xperiaPadClosed+=OnGamePadClose;
		RRXperiaController.xperiaSelect+=OnItemSelect;
		RRXperiaController.xperiaReturn+=OnBack;
		RRXperiaController.xperiaDeviceBack+=OnBack;
		
		
		// If the keypad is already open when the screen is enabled, the first highlight is applied
		// half a second later through Invoke by name.
		if(RRXperiaController.KeypadVisible)
		{
			Invoke("OnGamePadOpen",.5F);
		}
		
	}
	
	void OnDisable()
	{
		RRXperiaController.xperiaNavigationChanged-=OnChangeNavigation;
		RRXperiaController.xperiaPadOpened-=OnGamePadOpen;
		RRXperiaController.xperiaPadClosed-=OnGamePadClose;
		RRXperiaController.xperiaSelect-=OnItemSelect;
		RRXperiaController.xperiaReturn-=OnBack;
		RRXperiaController.xperiaDeviceBack-=OnBack;
	}
	
	
	
	/// <summary>
	/// Highlights the node at navIndex by sending SetControlState 1 to its owner. Nothing happens
	/// when there are no nodes or a popup is open.
	/// </summary>
	void OnGamePadOpen()
	{
		//xperia pad support
		if(navButtonList.Count>0)
		{
			if(!PopUpController.GetInstance().IsPopupActive())
				{
				currentNav=(UIButtonNavigation)navButtonList[navIndex];
				currentNav.owner.SendMessage("SetControlState",1);
				}
			
		}
	}
	
	/// <summary>
	/// Removes the highlight from currentNav, which must have been set by an earlier open or move.
	/// </summary>
	void OnGamePadClose()
	{
		//xperia pad support
		if(navButtonList.Count>0)
		{
			if(!PopUpController.GetInstance().IsPopupActive())
				{
							currentNav.owner.SendMessage("SetControlState",0);
		}
			
		}
	}
	
	/// <summary>
	/// Runs the focused node's method by name through SendMessage on this object. This is the same
	/// handler a tap would run. It is blocked while a popup or the trick view is up.
	/// </summary>
	void OnItemSelect()
	{
		print("OnItemSelect -> currentNav.callBack");
		if(!PopUpController.GetInstance().IsPopupActive() && !trickIsViewing)
			SendMessage(currentNav.callBack);
	}
	
	/// <summary>
	/// Moves the pad focus one step. There are three cases: the special drop from Continue on the
	/// partner and credit pages, moves that start on a profile slot, and the general graph move.
	/// Each case turns off the old node's highlight and turns on the new one's. Toggles change
	/// toggle states; plain buttons get SetControlState.
	/// </summary>
	void OnChangeNavigation(XperiaNavDirection direction)
	{

		if(navButtonList.Count>0)
		{
		
		if(!PopUpController.GetInstance().IsPopupActive()	 && !trickIsViewing)
		{
			
			// The partner and credit pages have no controls of their own, so moving down from
			// Continue jumps to that page's own tab instead of following the graph.
			if(currentNav.callBack=="OnContinue" && direction==XperiaNavDirection.Down)
			{
				if(currentState==OptionMenuState.PartnerSettings || currentState==OptionMenuState.CreditPage)
				{
					
					UIButtonNavigation tmpNav=null;
					if(currentState==OptionMenuState.PartnerSettings)
					{
						tmpNav=GetNavigationObject(_btnPartner);
						
					}else
					{
						tmpNav=GetNavigationObject(_btnCredit);
						
					}
					currentNav.owner.SendMessage("SetControlState",0);
					
					currentNav=tmpNav;
					
					UIStateToggleBtn toggle=currentNav.owner.GetComponent<UIStateToggleBtn>();
					toggle.SetToggleState(0);
					return;
				}
			}
			
			
			// Moves that start on a slot keep the slot's TEXT_NORM and TEXT_HIGH labels in step
			// with focus, then mark the chosen profile's slot again.
			if(currentNav.callBack.Contains("Slot"))
			{
				
				UIButtonNavigation tmpButton=GetNavigationObject(currentNav.owner,direction);
				// No neighbour in that direction: focus and highlights stay as they are.
				if(tmpButton==null) return;
				
				UIStateToggleBtn tmpToggle=currentNav.owner.GetComponent<UIStateToggleBtn>();
				UIStateToggleBtn newTmpToggle=tmpButton.owner.GetComponent<UIStateToggleBtn>();

				
				
				if(tmpToggle)
				{
					tmpToggle.SetToggleState("OFF");
					
					#region Only use for Profile Slot
					// Slot labels are siblings of the TOGGLE, so they are found through the
					// toggle's parent.
					GameObject parentGO=currentNav.owner.transform.parent.gameObject;
					GameObject nameNormalGO=Utils.FindChildByName(parentGO,"TEXT_NORM");
					GameObject nameHighGO=Utils.FindChildByName(parentGO,"TEXT_HIGH");	
					
					nameNormalGO.SendMessage("Hide",false,SendMessageOptions.DontRequireReceiver);
					nameHighGO.SendMessage("Hide",true,SendMessageOptions.DontRequireReceiver);
					#endregion
					
				}else{
					currentNav.owner.SendMessage("SetControlState",0);
				
				}

				
				
				currentNav=tmpButton;
				
				
				
				// The new node can be the Profiles tab, which is a toggle, or the rename button,
				// which is not. The label lookups are null-checked because the tab's parent has no
				// slot labels.
				if(newTmpToggle)
				{
					newTmpToggle.SetToggleState("ON");
					
					#region Only use for Profile Slot 
					GameObject parentGO=currentNav.owner.transform.parent.gameObject;
					GameObject nameNormalGO=Utils.FindChildByName(parentGO,"TEXT_NORM");
					GameObject nameHighGO=Utils.FindChildByName(parentGO,"TEXT_HIGH");	
					
					if(nameNormalGO)
					nameNormalGO.SendMessage("Hide",true,SendMessageOptions.DontRequireReceiver);
					
					if(nameHighGO)
						nameHighGO.SendMessage("Hide",false,SendMessageOptions.DontRequireReceiver);
					#endregion
					
					
				}else{
					currentNav.owner.SendMessage("SetControlState",1);
				}
				
				
				//Only use for Profile
				slotList[selectedProfileIndex].SetToggleState("ON");
					GameObject parentProfileGO=slotList[selectedProfileIndex].transform.parent.gameObject;
					GameObject profileNameNormalGO=Utils.FindChildByName(parentProfileGO,"TEXT_NORM");
					GameObject profileNameHighGO=Utils.FindChildByName(parentProfileGO,"TEXT_HIGH");	
					profileNameNormalGO.SendMessage("Hide",true,SendMessageOptions.DontRequireReceiver);
					profileNameHighGO.SendMessage("Hide",false,SendMessageOptions.DontRequireReceiver);
				
				return;
			}		
			
			
			
			// General move: follow the graph edge in the pressed direction.
			UIButtonNavigation nav=GetNavigationObject(currentNav.owner,direction);
			
			if(nav!=null)
			{	
				UIStateToggleBtn tmpToggle=currentNav.owner.GetComponent<UIStateToggleBtn>();
				UIStateToggleBtn newTmpToggle=nav.owner.GetComponent<UIStateToggleBtn>();
				
	
				
				if(tmpToggle)
				{

					// The old toggle is changed only when moving onto another non-slot toggle, as
					// when going from one tab to the next.
					if(newTmpToggle && !nav.callBack.Contains("Slot"))
					tmpToggle.SetToggleState(1);
					//for the case of settings moving to profile or partner btn
					
				}else{
					currentNav.owner.SendMessage("SetControlState",0);
				}
				
				currentNav=nav;
				
				
				if(newTmpToggle)
				{
					if(!currentNav.callBack.Contains("Slot"))
					{
						
						// Landing on a tab fires its handler at once, so the page switches as
						// focus moves along the tab row.
						OnItemSelect();
						
					}else{
					
							#region Only use for Profile
							GameObject parentGO=currentNav.owner.transform.parent.gameObject;
							GameObject nameNormalGO=Utils.FindChildByName(parentGO,"TEXT_NORM");
							GameObject nameHighGO=Utils.FindChildByName(parentGO,"TEXT_HIGH");	
							
							
							nameNormalGO.SendMessage("Hide",true,SendMessageOptions.DontRequireReceiver);
							nameHighGO.SendMessage("Hide",false,SendMessageOptions.DontRequireReceiver);
							#endregion
					}
					newTmpToggle.SetToggleState(0);
				
				}else{
					currentNav.owner.SendMessage("SetControlState",1);
				}
			}else
			{
				print("OnChangeNavigation -> "+direction.ToString()+" no Nav!");
			}
			
			}
		}

	}
/*----------------------------------------------------------------------*/	
	void SetToggleAction(GameObject go,string callBack)
	{
		UIStateToggleBtn toggle=null;
		toggle=go.GetComponent<UIStateToggleBtn>();
		toggle.scriptWithMethodToInvoke=this;
		toggle.methodToInvoke=callBack;
	}
	
	/// <summary>
	/// Wires one settings row. The left arrow gets the left handler. The right arrow, the TAB and
	/// the TOGGLE all get the right handler, so tapping the value steps it forward. The TAB is
	/// returned for navigation.
	/// </summary>
	GameObject SetArrowCallBack(GameObject go,string leftCallBack,string rightCallBack)
	{
		RRUIButton btn=null;

		GameObject leftGO=Utils.FindChildByName(go,"LEFT");
		GameObject rightGO=Utils.FindChildByName(go,"RIGHT");
		GameObject toggleGO=Utils.FindChildByName(go,"TOGGLE");
		GameObject tabGO=Utils.FindChildByName(go,"TAB");
		
		btn=leftGO.GetComponent<RRUIButton>();
		btn.scriptWithMethodToInvoke=this;
		btn.methodToInvoke=leftCallBack;
		
		btn=rightGO.GetComponent<RRUIButton>();
		btn.scriptWithMethodToInvoke=this;
		btn.methodToInvoke=rightCallBack;
		
		btn=tabGO.GetComponent<RRUIButton>();
		btn.scriptWithMethodToInvoke=this;
		btn.methodToInvoke=rightCallBack;
		
		SetToggleAction(toggleGO,rightCallBack);
		
		return tabGO;
	}
	
//================================================================================================================
//
//=====================================BACK==================================================================
//================================================================================================================
	public void OnBack()
	{
		// Ignored while a level load started by this screen is running.
		if(isLoading) return;

		if(!trickIsViewing)
		{
			
			// An info popup is closed by Back. Any other open popup blocks Back with the locked
			// sound.
			if(PopUpController.GetInstance().IsPopupActive() && PopUpController.GetInstance().currentPopUp==PopupType.InfoPopup)
			{
				PopUpController.GetInstance().OnDone();
				return;
			}else if(PopUpController.GetInstance().IsPopupActive())
			{
				PlaySoundById(UISound.LOCKED_SOUND);
				return;
			}
			
			PlaySoundById(UISound.BACK_SOUND);
			// Leaving this way asks for confirmation. Yes runs OnRollBack, which undoes the
			// settings changes; No runs the empty OnRollBackCencel.
			PopUpController.GetInstance().ShowLargeConfirmPopup(EN_LANG.OPTION_CANCEL,EN_LANG.RETURN_TEXT,this,"OnRollBack","OnRollBackCencel");
		}
	}
	
	void OnRollBack()
	{
		// Settings are restored before the menu load starts, so the next scene reads the snapshot
		// values from PlayerPrefs.
		OnCancelGameSettings();
		
		StartCoroutine(LoadLevelByName(CONST.MAIN_MENU));		

	}
	
	/// <summary>
	/// Empty on purpose: the popup needs a named method for No, and declining just leaves the
	/// screen as it is.
	/// </summary>
	void OnRollBackCencel()
	{
	}
//================================================================================================================
//
//============================================CONTINUE============================================================
//================================================================================================================
	
	public void OnContinue()
	{
		// Keeps every change, since each was already written to PlayerPrefs when made. The only
		// work left is loading the main menu.
		if(isLoading) return;
		PlaySoundById(UISound.CONTINUE_SOUND);
		StartCoroutine(LoadLevelByName(CONST.MAIN_MENU));

	}

//================================================================================================================
//
//============================================BUTTNS CALLBACK=====================================================
//================================================================================================================
	//BTNs handlers	
	public void SwitchToGame()
	{
		SyncSettingsBTN(OptionMenuState.GameSettings);
	}
	
	
	
	public void SwitchToProfile()
	{
		SyncSettingsBTN(OptionMenuState.ProfileSettings);
	}
	

	
	public void SwitchToPartner()
	{
		SyncSettingsBTN(OptionMenuState.PartnerSettings);
	}
	
	public void SwitchToCredit()
	{
		SyncSettingsBTN(OptionMenuState.CreditPage);
	}
	
	/// <summary>
	/// Shows the slot's details, then asks for a name if the slot is empty. Slot2 to Slot5 do the
	/// same for indexes 1 to 4.
	/// </summary>
	public void Slot1()
	{
		PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
		DisplayProfileDetail(0);
		
		ForceForProfile(0);
	}
	
	public void Slot2()
	{
		PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
		DisplayProfileDetail(1);

		ForceForProfile(1);
	}
	
	public void Slot3()
	{
		PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
		DisplayProfileDetail(2);
		
		ForceForProfile(2);
	}
	
	public void Slot4()
	{
		PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
		DisplayProfileDetail(3);
		
		ForceForProfile(3);
	}
	
	public void Slot5()
	{
		PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
		DisplayProfileDetail(4);
		
		ForceForProfile(4);
	}
//================================================================================================================
//
//================================================================================================================
	void SyncSettingsBTN(OptionMenuState state)
	{
		if(state==OptionMenuState.GameSettings)
		{
			creditSettingsBTN.SetToggleState("OFF");
			profileSettingsBTN.SetToggleState("OFF");
			partnersSettingsBTN.SetToggleState("OFF");
			
			if(currentState!=state)
			{
				PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
				ShowGameSettings();
				
			}else{
				gameSettingsBTN.ToggleState();
			}
		}else if(state==OptionMenuState.ProfileSettings)
		{
			gameSettingsBTN.SetToggleState("OFF");
			creditSettingsBTN.SetToggleState("OFF");
			partnersSettingsBTN.SetToggleState("OFF");
			
			if(currentState!=state)
			{
				PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
				ShowProfileSettings();
			}else{
				profileSettingsBTN.ToggleState();
			}
			
		}else if(state==OptionMenuState.PartnerSettings)
		{
			gameSettingsBTN.SetToggleState("OFF");
			creditSettingsBTN.SetToggleState("OFF");
			profileSettingsBTN.SetToggleState("OFF");
			
			if(currentState!=state)
			{
				PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
				ShowPartnerSettings();
			}else{
				partnersSettingsBTN.ToggleState();
			}
		}else
		{
			gameSettingsBTN.SetToggleState("OFF");
			profileSettingsBTN.SetToggleState("OFF");
			partnersSettingsBTN.SetToggleState("OFF");
			
			if(currentState!=state)
			{
				PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
				ShowCreditSettings();
			}else{
				creditSettingsBTN.ToggleState();
			}

		}
		
		// Recorded after the comparison above, so the check always sees the page that was on
		// screen before this call.
		currentState=state;
		
		
	}
	

	void ShowGameSettings()
	{
		// Hides the other three pages and shows the settings page by broadcasting Hide to all
		// their children.
		PlayerProfile currentProfile=PlayerProfileManager.GetInstance().GetCurrentProfile();
		
		titleTOGGLE.SetToggleState("SETTINGS");
		creditsGO.BroadcastMessage("Hide",true,SendMessageOptions.DontRequireReceiver);
		profilesGO.BroadcastMessage("Hide",true,SendMessageOptions.DontRequireReceiver);
		partnerGO.BroadcastMessage("Hide",true,SendMessageOptions.DontRequireReceiver);
		gameOptionsGO.BroadcastMessage("Hide",false,SendMessageOptions.DontRequireReceiver);
		
		// First visit only: every toggle is loaded from PlayerPrefs (each Set call writes back the
		// same value) and the page elements slide in. For example, settingsLeftGO is placed at x =
		// -20 and tweened linearly to 0 over 0.35 seconds, while the right half and Continue come
		// in from +20.
		if(isFirstViewing)
		{
			SetMusicFX((AudioLevel)PlayerPrefs.GetInt(CONST.KEY_MUSIC_LEVEL,2));
			SetSoundFX((AudioLevel)PlayerPrefs.GetInt(CONST.KEY_SOUND_LEVEL,2));
			SetCommentary((ToggleValue)PlayerPrefs.GetInt(CONST.KEY_COMMENTARY,1));
			
			SetSteering((SteeringSystem)PlayerPrefs.GetInt(CONST.KEY_STEERING_MODE,0));
			SetTrucks((TruckLevel)PlayerPrefs.GetInt(CONST.KEY_TRUCKS_TYPE,2));
			SetQaulity((QLevel)PlayerPrefs.GetInt(CONST.KEY_QUALITY_LEVEL,2));
			
			SetLBSubmitMode((ToggleValue)PlayerPrefs.GetInt(CONST.KEY_AUTO_SUBMIT,1));
			SetLBMode((ToggleValue)PlayerPrefs.GetInt(CONST.KEY_LB_DEFAULT,1));
			
			settingsLeftGO.transform.localPosition=new Vector3(-xOffSet,settingsLeftGO.transform.localPosition.y,settingsLeftGO.transform.localPosition.z);
	
			iTween.MoveTo(settingsLeftGO,iTween.Hash("x",0,"islocal",true,"time",simulationTime,"easeType","linear"));
		
			backBTN.transform.localPosition=new Vector3(-xOffSet,backBTN.transform.localPosition.y,backBTN.transform.localPosition.z);
		
			iTween.MoveTo(backBTN.gameObject,iTween.Hash("x",0,"islocal",true,"time",simulationTime,"easeType","linear"));
		
			titleTOGGLE.transform.localPosition=new Vector3(-xOffSet,titleTOGGLE.transform.localPosition.y,titleTOGGLE.transform.localPosition.z);
		
			iTween.MoveTo(titleTOGGLE.gameObject,iTween.Hash("x",0,"islocal",true,"time",simulationTime,"easeType","linear"));
		
			settingsRightGO.transform.localPosition=new Vector3(xOffSet,settingsRightGO.transform.localPosition.y,settingsRightGO.transform.localPosition.z);
		
			iTween.MoveTo(settingsRightGO,iTween.Hash("x",0,"islocal",true,"time",simulationTime,"easeType","linear"));
		
			continueBTN.transform.localPosition=new Vector3(xOffSet,continueBTN.transform.localPosition.y,continueBTN.transform.localPosition.z);
		
			iTween.MoveTo(continueBTN.gameObject,iTween.Hash("x",0,"islocal",true,"time",simulationTime,"easeType","linear"));
		}
		
		// Later visits skip the reload. The toggles already match storage because every change
		// goes through a Set method.
		isFirstViewing=false;
			
			
		
	}
	
	/// <summary>
	/// Slides the settings elements out to plus or minus xOffSet and schedules the target page's
	/// Show method after simulationTime. A target of GameSettings schedules nothing. currentState
	/// is left unchanged.
	/// </summary>
	void GameSettingSlideOut(OptionMenuState toState)
	{
		if(toState==OptionMenuState.ProfileSettings)
		{
			Invoke("ShowProfileSettings",simulationTime);
		}else if(toState==OptionMenuState.PartnerSettings)
		{
			Invoke("ShowPartnerSettings",simulationTime);
		}else if (toState==OptionMenuState.CreditPage)
		{
			Invoke("ShowCreditSettings",simulationTime);
		}
		
		iTween.MoveTo(settingsLeftGO,iTween.Hash("x",-xOffSet,"islocal",true,"time",simulationTime,"easeType","linear"));

			
		iTween.MoveTo(backBTN.gameObject,iTween.Hash("x",-xOffSet,"islocal",true,"time",simulationTime,"easeType","linear"));

			
		iTween.MoveTo(titleTOGGLE.gameObject,iTween.Hash("x",-xOffSet,"islocal",true,"time",simulationTime,"easeType","linear"));
			
		iTween.MoveTo(settingsRightGO,iTween.Hash("x",xOffSet,"islocal",true,"time",simulationTime,"easeType","linear"));


		iTween.MoveTo(continueBTN.gameObject,iTween.Hash("x",xOffSet,"islocal",true,"time",simulationTime,"easeType","linear"));
		
	}
	
	/// <summary>
	/// The toggle state is chosen by the enum member's name, so toggle state names must equal the
	/// AudioLevel member names. The value is stored at once, and the UI music volume is re-applied
	/// from it.
	/// </summary>
	void SetMusicFX(AudioLevel level)
	{
		
		GameObject tmpGO=Utils.FindChildByName(gameOptionsGO,"MUSIC_FX");
		
		GameObject toggleGO=Utils.FindChildByName(tmpGO,"TOGGLE");
		
		UIStateToggleBtn toggle=null;
	
		toggle=toggleGO.GetComponent<UIStateToggleBtn>();
		toggle.SetToggleState(level.ToString());
		
		PlayerPrefs.SetInt(CONST.KEY_MUSIC_LEVEL,(int)level);
				
		UISoundController.GetInstance().AdjustUIMusicVolume();
	}
	
	/// <summary>
	/// Same pattern as SetMusicFX for the sound level, without the volume call.
	/// </summary>
	void SetSoundFX(AudioLevel level)
	{
		
		GameObject tmpGO=Utils.FindChildByName(gameOptionsGO,"SOUND_FX");
		
		GameObject toggleGO=Utils.FindChildByName(tmpGO,"TOGGLE");
		
		UIStateToggleBtn toggle=null;
	
		toggle=toggleGO.GetComponent<UIStateToggleBtn>();
		toggle.SetToggleState(level.ToString());
		
		PlayerPrefs.SetInt(CONST.KEY_SOUND_LEVEL,(int)level);
	}
	
	/// <summary>
	/// Writes the toggle state named by the ToggleValue member and stores its integer value.
	/// </summary>
	void SetCommentary(ToggleValue value)
	{
		
		GameObject tmpGO=Utils.FindChildByName(gameOptionsGO,"COMMENTS");
		
		GameObject toggleGO=Utils.FindChildByName(tmpGO,"TOGGLE");
		
		UIStateToggleBtn toggle=null;
	
		toggle=toggleGO.GetComponent<UIStateToggleBtn>();
		toggle.SetToggleState(value.ToString());
		
		PlayerPrefs.SetInt(CONST.KEY_COMMENTARY,(int)value);
	}
	
	/// <summary>
	/// Writes the toggle state named by the SteeringSystem member and stores its integer value
	/// under the steering key.
	/// </summary>
	void SetSteering(SteeringSystem value)
	{
		
		GameObject tmpGO=Utils.FindChildByName(gameOptionsGO,"STEERING");
		
		GameObject toggleGO=Utils.FindChildByName(tmpGO,"TOGGLE");
		
		UIStateToggleBtn toggle=null;
	
		toggle=toggleGO.GetComponent<UIStateToggleBtn>();
		toggle.SetToggleState(value.ToString());
		
		PlayerPrefs.SetInt(CONST.KEY_STEERING_MODE,(int)value);
		
	}
	
	/// <summary>
	/// Writes the toggle state named by the TruckLevel member and stores its integer value.
	/// </summary>
	void SetTrucks(TruckLevel level)
	{
		
		GameObject tmpGO=Utils.FindChildByName(gameOptionsGO,"TRUCKS_FX");
		
		GameObject toggleGO=Utils.FindChildByName(tmpGO,"TOGGLE");
		
		UIStateToggleBtn toggle=null;
	
		toggle=toggleGO.GetComponent<UIStateToggleBtn>();
		toggle.SetToggleState(level.ToString());
		
		PlayerPrefs.SetInt(CONST.KEY_TRUCKS_TYPE,(int)level);
		
	}
	
	/// <summary>
	/// Writes the toggle state named by the QLevel member and stores its integer value.
	/// </summary>
	void SetQaulity(QLevel level)
	{
		
		GameObject tmpGO=Utils.FindChildByName(gameOptionsGO,"QUALITY");
		
		GameObject toggleGO=Utils.FindChildByName(tmpGO,"TOGGLE");
		
		UIStateToggleBtn toggle=null;
	
		toggle=toggleGO.GetComponent<UIStateToggleBtn>();
		toggle.SetToggleState(level.ToString());
		
		PlayerPrefs.SetInt(CONST.KEY_QUALITY_LEVEL,(int)level);
		
	}
	
	/// <summary>
	/// Auto-submit toggle on the LB_AUTO_SUBMIT row. The ToggleValue member name picks the state,
	/// and the integer is stored.
	/// </summary>
	void SetLBSubmitMode(ToggleValue value)
	{
		
		GameObject tmpGO=Utils.FindChildByName(gameOptionsGO,"LB_AUTO_SUBMIT");
		
		GameObject toggleGO=Utils.FindChildByName(tmpGO,"TOGGLE");
		
		UIStateToggleBtn toggle=null;
	
		toggle=toggleGO.GetComponent<UIStateToggleBtn>();
		toggle.SetToggleState(value.ToString());
		
		PlayerPrefs.SetInt(CONST.KEY_AUTO_SUBMIT,(int)value);
	}
	
	
	/// <summary>
	/// Leaderboard default toggle on the LB_DEFAULT row, stored under KEY_LB_DEFAULT.
	/// </summary>
	void SetLBMode(ToggleValue value)
	{
		
		GameObject tmpGO=Utils.FindChildByName(gameOptionsGO,"LB_DEFAULT");
		
		GameObject toggleGO=Utils.FindChildByName(tmpGO,"TOGGLE");
		
		UIStateToggleBtn toggle=null;
	
		toggle=toggleGO.GetComponent<UIStateToggleBtn>();
		toggle.SetToggleState(value.ToString());
		
		PlayerPrefs.SetInt(CONST.KEY_LB_DEFAULT,(int)value);
	}
	
	
//================================================================================================================
//
//================================================================================================================
	void ShowProfileSettings()
	{
		// Unlike the settings page, this page redraws every slot on each visit, so it reflects
		// erases and renames made since the last visit.
		titleTOGGLE.SetToggleState("PROFILES");
		creditsGO.BroadcastMessage("Hide",true,SendMessageOptions.DontRequireReceiver);
		profilesGO.BroadcastMessage("Hide",false,SendMessageOptions.DontRequireReceiver);
		partnerGO.BroadcastMessage("Hide",true,SendMessageOptions.DontRequireReceiver);
		gameOptionsGO.BroadcastMessage("Hide",true,SendMessageOptions.DontRequireReceiver);
		
		//do assign
		GameObject tmpGO=null,profileGO=null;
	
		profileGO=Utils.FindChildByName(profilesGO,"SLOTS");
		
		tmpGO=Utils.FindChildByName(profileGO,"SLOT_1");
		AdjustProfile(tmpGO,0);
		
		tmpGO=Utils.FindChildByName(profileGO,"SLOT_2");
		AdjustProfile(tmpGO,1);
		
		tmpGO=Utils.FindChildByName(profileGO,"SLOT_3");
		AdjustProfile(tmpGO,2);
		
		tmpGO=Utils.FindChildByName(profileGO,"SLOT_4");
		AdjustProfile(tmpGO,3);
		
		tmpGO=Utils.FindChildByName(profileGO,"SLOT_5");
		AdjustProfile(tmpGO,4);	
		
		int pIndex=0;
		
		//select current profile
		PlayerProfile currentProfile=PlayerProfileManager.GetInstance().GetCurrentProfile();
		
		
		// With no current profile, the player is asked for a name, and OnForceProfile creates the
		// profile. pIndex stays 0, so slot 1 is shown while the prompt is open.
		if(currentProfile==null)
		{
			//for new game profile
			PopUpController.GetInstance().TakeUserName("NAME",this,"OnForceProfile",null,true);
		}else
		{
			pIndex=currentProfile.ProfileIndex;
		}

		
		DisplayProfileDetail(pIndex);
		
	}
	
	
	/// <summary>
	/// Slides the profile halves, Back, the title and Continue out, and schedules the target page's
	/// Show method after simulationTime.
	/// </summary>
	void ProfileSlideOut(OptionMenuState toState)
	{

		if(toState==OptionMenuState.GameSettings)
		{
			Invoke("ShowGameSettings",simulationTime);
		}else if (toState==OptionMenuState.PartnerSettings)
		{
			Invoke("ShowPartnerSettings",simulationTime);
		}else if (toState==OptionMenuState.CreditPage)
		{
			Invoke("ShowCreditSettings",simulationTime);
		}
		
		iTween.MoveTo(profileLeftGO,iTween.Hash("x",-xOffSet,"islocal",true,"time",simulationTime,"easeType","linear"));
			
			
		iTween.MoveTo(backBTN.gameObject,iTween.Hash("x",-xOffSet,"islocal",true,"time",simulationTime,"easeType","linear"));

			
		iTween.MoveTo(titleTOGGLE.gameObject,iTween.Hash("x",-xOffSet,"islocal",true,"time",simulationTime,"easeType","linear"));
		
		iTween.MoveTo(profileRightGO,iTween.Hash("x",xOffSet,"islocal",true,"time",simulationTime,"easeType","linear"));

			
		iTween.MoveTo(continueBTN.gameObject,iTween.Hash("x",xOffSet,"islocal",true,"time",simulationTime,"easeType","linear"));
		
	}
	

	
	void OnForceProfile(string str)
	{		
		 // The name is passed through Utils.ValidateName before a profile is created with it at
		 // index 0.
		 str=Utils.ValidateName(str);

		
		PlayerProfile newProfile=PlayerProfileManager.GetInstance().CreateNewProfile(str,0);
		// If no profile comes back, the player is asked again. This time OnConfirmSaveProfile
		// handles the answer and creates the profile at selectedProfileIndex.
		if(newProfile==null)
		{
			PopUpController.GetInstance().TakeUserName("NAME",this,"OnConfirmSaveProfile",null,true);
			return;
		}
		
			
		
		// Header and details are refreshed, then in-app purchases are restored for the new
		// profile.
		ConfigUserInfo();
		DisplayProfileDetail(selectedProfileIndex);
		
		PluginController.INSTANCE.RestoreIAB();

	
	}
	
	void OnForceCancel()
	{
		// Reopens the prompt with itself as the cancel handler, so cancelling brings the same
		// prompt back.
		PopUpController.GetInstance().TakeUserName("NAME",this,"OnConfirmSaveProfile","OnForceCancel",false);
	}
	
	void OnConfirmSaveProfile(string textInput)
	{	
		textInput=Utils.ValidateName(textInput);
	
		PlayerProfile selectedProfile=PlayerProfileManager.GetInstance().GetProfileAtIndex(selectedProfileIndex);
		// Empty slot: the answer creates a profile at the selected index. If creation returns
		// null, the prompt reopens with the entered text.
		if(selectedProfile==null)//create new
		{	
			
			textInput=Utils.ValidateName(textInput);
		
			selectedProfile=PlayerProfileManager.GetInstance().CreateNewProfile(textInput,selectedProfileIndex);
			if(selectedProfile==null)
			{
				PopUpController.GetInstance().TakeUserName(textInput,this,"OnConfirmSaveProfile",null,false);
				
				
				return;
			}
		}else{//rename current profile
			// Existing profile: an empty answer reopens the prompt instead of renaming.
			if(textInput.Length==0)
			{
				PopUpController.GetInstance().TakeUserName("NAME",this,"OnConfirmSaveProfile",null,false);
				
				
				return;
			}
		}
		
		// This also runs right after a create and assigns the same validated name again. It then
		// redraws the slot and restores purchases.
		selectedProfile.Name=textInput;
		DisplayProfileDetail(selectedProfileIndex);
		PluginController.INSTANCE.RestoreIAB();
		
	}
	
	void ForceForProfile(int profileIndex)
	{
		// Only an empty slot prompts for a name. Cancelling goes to OnRenameCancel.
		PlayerProfile selectedProfile=PlayerProfileManager.GetInstance().GetProfileAtIndex(profileIndex);
		if(selectedProfile==null)
		{
			PopUpController.GetInstance().TakeUserName("NAME",this,"OnConfirmSaveProfile","OnRenameCancel",false);
		}
	}
	
	public void OnRenameCancel()
	{
		PlaySoundById(UISound.CLICK_SOUND);
			
		// Cancelling the name prompt for an empty slot moves the selection to the nearest filled
		// slot below it.
		ShiftForActiveSlot(selectedProfileIndex);
	}
	
	void ShiftForActiveSlot(int index)
	{
		// Walks down from index - 1 to 0 and shows the first slot that has a profile. For example,
		// cancelling on index 3 with profiles at 0 and 1 checks 2 (empty), then 1 (found), and
		// shows slot 2. At index 0, or with no lower profile, the selection stays where it is.
		for(int i=index-1;i>=0;i--)
		{
			PlayerProfile profile=PlayerProfileManager.GetInstance().GetProfileAtIndex(i);
			if(profile!=null)
			{
				DisplayProfileDetail(i);
				break;
			}
		}
	}
//================================================================================================================
//
//================================================================================================================
	public void ProfileRename()
	{
		PlaySoundById(UISound.CLICK_SOUND);
		
		// Starts from the shown name, which is the text EMPTY for a free slot.
		PopUpController.GetInstance().TakeUserName(selectedProfileName,this,"OnConfirmSaveProfile",null,false);
		
	}
	
	public void ProfileErase()
	{
		PlaySoundById(UISound.CLICK_SOUND);
		
		PopUpController.GetInstance().ShowLargeYesNoPopup(EN_LANG.ARE_YOU_SURE,EN_LANG.ERASE_TITLE,this,"OnEraseYes",null);
	}
	
	void OnEraseYes()
	{
		PlaySoundById(UISound.CLICK_SOUND);
		RRDebug.Log("Erasing: "+selectedProfileIndex);
		// Deletes the profile at the selected index. ShowProfileSettings then redraws all slots
		// and selects the current profile, or prompts for a new one if none is left.
		PlayerProfileManager.GetInstance().DeleteProfileAtIndex(selectedProfileIndex);
		ShowProfileSettings();
	}
	
	public void ProfileResetData()
	{
		PlaySoundById(UISound.CLICK_SOUND);
		
		PopUpController.GetInstance().ShowLargeYesNoPopup(EN_LANG.ARE_YOU_SURE,EN_LANG.RESET_TITLE,this,"OnRestYes",null);
	}
	
	void OnRestYes()
	{
		PlaySoundById(UISound.CLICK_SOUND);
		
		PlayerProfile selectedProfile=PlayerProfileManager.GetInstance().GetProfileAtIndex(selectedProfileIndex);
		
		// Nothing is reset for an empty slot, but its details are still redrawn.
		if(selectedProfile!=null)
		{
			selectedProfile.ResetProfile();
			
			PluginController.INSTANCE.RestoreIAB();
		}
		
		DisplayProfileDetail(selectedProfileIndex);
	}
	
//================================================================================================================
//
//================================================================================================================
	
	void AdjustProfile(GameObject slotGo,int index)
	{
		SpriteText normTitleSP=null,hightTitleSP=null;
		UIStateToggleBtn toggleState=null;
		
		GameObject normalTextGO=Utils.FindChildByName(slotGo,"TEXT_NORM");
		GameObject hightTextGO=Utils.FindChildByName(slotGo,"TEXT_HIGH");
		
		
		GameObject toggleGO=Utils.FindChildByName(slotGo,"TOGGLE");
		
		normTitleSP=normalTextGO.GetComponent<SpriteText>();
		hightTitleSP=hightTextGO.GetComponent<SpriteText>();
		toggleState=toggleGO.GetComponent<UIStateToggleBtn>();
		
		normTitleSP.Text=PlayerProfileManager.GetInstance().GetProfileNameAtIndex(index).ToUpper();
		hightTitleSP.Text=PlayerProfileManager.GetInstance().GetProfileNameAtIndex(index).ToUpper();
		toggleState.SetToggleState("OFF");
		
		hightTextGO.SendMessage("Hide",true,SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Moves the selection to index (0 to 4). First it unhighlights the old slot
	/// SLOT_(selectedProfileIndex + 1), then it updates the index and marks only the new toggle ON.
	/// It fills the details panel and highlights the new slot's name. It returns true when the slot
	/// shows as empty.
	/// </summary>
	bool DisplayProfileDetail(int index)
	{
		GameObject tmpGO=null;
		
		PlayerProfile selectedProfile=null;
		
		//restore slot state by selectedProfileIndex
		selectedProfile=PlayerProfileManager.GetInstance().GetProfileAtIndex(selectedProfileIndex);
		
		GameObject profileGO=Utils.FindChildByName(profilesGO,"SLOTS");
		
		
		
		// With selectedProfileIndex 2 this finds SLOT_3, since slot children count from 1.
		tmpGO=Utils.FindChildByName(profileGO,"SLOT_"+(selectedProfileIndex+1).ToString());
		GameObject normalSlotTitleGO=Utils.FindChildByName(tmpGO,"TEXT_NORM");
		GameObject hightSlotTitleGO=Utils.FindChildByName(tmpGO,"TEXT_HIGH");
		
		normalSlotTitleGO.SendMessage("Hide",false,SendMessageOptions.DontRequireReceiver);
		hightSlotTitleGO.SendMessage("Hide",true,SendMessageOptions.DontRequireReceiver);
		
		// Changed only after the old slot's labels are restored, because the lookup above needs
		// the previous index.
		selectedProfileIndex=index;
		
		//forcing all toggle to off
		foreach(UIStateToggleBtn toggleBtn in slotList)
		{
			toggleBtn.SetToggleState("OFF");
		}
		
		slotList[index].SetToggleState("ON");
		
		
		
		selectedProfile=PlayerProfileManager.GetInstance().GetProfileAtIndex(index);
		
		
		
		//Get Profile Status
		string profileSelectedValue="EMPTY";
		
		string totalPointValue="0 PTS";
		string expPointValue="0 EXP";
		
		string achievementValue="0/"+PlayerProfile.TOTAL_PROFILE_ACHIEVEMENT.ToString();
		string locationValue="0/"+PlayerProfile.TOTAL_PROFILE_LEVEL.ToString();
		string outfitValue="0/"+PlayerProfile.TOTAL_PROFILE_CHAR_OUTFIT.ToString();
		string bwtValue="0/"+PlayerProfile.TOTAL_PROFILE_BOARD_TRUCK_WHEEL.ToString();
		string progressValue="0%";
		
		if(selectedProfile!=null)
		{
			profileSelectedValue=selectedProfile.Name;
			totalPointValue=selectedProfile.CareerPTS.ToString()+" PTS";
			expPointValue=selectedProfile.ExpPoint.ToString()+" EXP";
			 
			achievementValue=selectedProfile.GetTotalAchievement().ToString()+"/"+PlayerProfile.TOTAL_PROFILE_ACHIEVEMENT.ToString();
			locationValue=selectedProfile.TotalUnlockedLevel()+"/"+PlayerProfile.TOTAL_PROFILE_LEVEL.ToString();
			// Outfits are counted as characters plus outfits; the next line counts boards plus
			// trucks plus wheels. Each is shown over its PlayerProfile total.
			outfitValue=(selectedProfile.TotalUnlockedCharacter()+selectedProfile.TotalUnlockedOutfit()).ToString()+"/"+PlayerProfile.TOTAL_PROFILE_CHAR_OUTFIT.ToString();
			bwtValue=(selectedProfile.TotalUnlockedBoard()+selectedProfile.TotalUnlockedTruck()+selectedProfile.TotalUnlockedWheel()).ToString()+"/"+PlayerProfile.TOTAL_PROFILE_BOARD_TRUCK_WHEEL.ToString();
			
			progressValue=selectedProfile.Progress.ToString()+"%";
			
			
			// Only a slot that holds a profile becomes the current profile. Choosing an empty slot
			// leaves the current profile and the header unchanged.
			PlayerProfileManager.GetInstance().SetCurrentProfile(selectedProfileIndex);
			
			ConfigUserInfo();
		}
		
		
		GameObject detailGO=Utils.FindChildByName(profilesGO,"DETAILS");
		
		
		SpriteText detailSTP=null;
		
		tmpGO=Utils.FindChildByName(detailGO,"1_NAME");
		detailSTP=tmpGO.GetComponent<SpriteText>();
		detailSTP.Text=profileSelectedValue.ToUpper();
		
		tmpGO=Utils.FindChildByName(detailGO,"2_CAREER_TOTAL");
		detailSTP=tmpGO.GetComponent<SpriteText>();
		detailSTP.Text=totalPointValue;
		
		tmpGO=Utils.FindChildByName(detailGO,"3_EXP_POINT");
		detailSTP=tmpGO.GetComponent<SpriteText>();
		detailSTP.Text=expPointValue;
		
		tmpGO=Utils.FindChildByName(detailGO,"4_ACHIEVEMENT");
		detailSTP=tmpGO.GetComponent<SpriteText>();
		detailSTP.Text=achievementValue;
		
		tmpGO=Utils.FindChildByName(detailGO,"5_LOCATION");
		detailSTP=tmpGO.GetComponent<SpriteText>();
		detailSTP.Text=locationValue;
		
		tmpGO=Utils.FindChildByName(detailGO,"6_OUTFIT");
		detailSTP=tmpGO.GetComponent<SpriteText>();
		detailSTP.Text=outfitValue;
		
		tmpGO=Utils.FindChildByName(detailGO,"7_BOARD_TRUCK_WHEEL");
		detailSTP=tmpGO.GetComponent<SpriteText>();
		detailSTP.Text=bwtValue;
		
		tmpGO=Utils.FindChildByName(detailGO,"8_PROGRESS");
		detailSTP=tmpGO.GetComponent<SpriteText>();
		detailSTP.Text=progressValue;
		
		//update new slot
		
		profileGO=Utils.FindChildByName(profilesGO,"SLOTS");
		
		
		
		// Same numbering as above: index 0 is SLOT_1.
		tmpGO=Utils.FindChildByName(profileGO,"SLOT_"+(index+1).ToString());
		
		
		normalSlotTitleGO=Utils.FindChildByName(tmpGO,"TEXT_NORM");
		hightSlotTitleGO=Utils.FindChildByName(tmpGO,"TEXT_HIGH");
		
		SpriteText slotTitleSP=normalSlotTitleGO.GetComponent<SpriteText>();
		slotTitleSP.Text=profileSelectedValue.ToUpper();
		
		slotTitleSP=hightSlotTitleGO.GetComponent<SpriteText>();
		slotTitleSP.Text=profileSelectedValue.ToUpper();
		
		normalSlotTitleGO.SendMessage("Hide",true,SendMessageOptions.DontRequireReceiver);
		hightSlotTitleGO.SendMessage("Hide",false,SendMessageOptions.DontRequireReceiver);
		
		RRDebug.Log(index);
		
		// The shown name is kept for the rename prompt.
		selectedProfileName=profileSelectedValue;
		
		//was empty
		if(profileSelectedValue=="EMPTY") return true;
		
		return false;
	}
	
//================================================================================================================
//
//============================================================PART============================================================
//================================================================================================================
		void ConfigPartnerSettings()
	{
		GameObject tmpGO=null;
		RRUIButton btn=null;

		

		
		tmpGO=Utils.FindChildByName(partnerGO,"LOGO_AIRWALK");//ACTIVE
		btn=tmpGO.GetComponent<RRUIButton>();
		btn.scriptWithMethodToInvoke=this;
		btn.methodToInvoke="OnAirwalk";
		
		tmpGO=Utils.FindChildByName(partnerGO,"LOGO_BONES");//ACTIVE
		btn=tmpGO.GetComponent<RRUIButton>();
		btn.scriptWithMethodToInvoke=this;
		btn.methodToInvoke="OnBones";
		
		tmpGO=Utils.FindChildByName(partnerGO,"LOGO_CONCRETWAVE");//ACTIVE
		btn=tmpGO.GetComponent<RRUIButton>();
		btn.scriptWithMethodToInvoke=this;
		btn.methodToInvoke="OnConcretwave";
				
		tmpGO=Utils.FindChildByName(partnerGO,"LOGO_GOODFIGHT");//ACTIVE
		btn=tmpGO.GetComponent<RRUIButton>();
		btn.scriptWithMethodToInvoke=this;
		btn.methodToInvoke="OnGoodfight";
		
		tmpGO=Utils.FindChildByName(partnerGO,"LOGO_IRONFIST");
		btn=tmpGO.GetComponent<RRUIButton>();
		btn.scriptWithMethodToInvoke=this;
		btn.methodToInvoke="OnIronfist";
		
		tmpGO=Utils.FindChildByName(partnerGO,"LOGO_POW");
		btn=tmpGO.GetComponent<RRUIButton>();
		btn.scriptWithMethodToInvoke=this;
		btn.methodToInvoke="OnPow";
		
		tmpGO=Utils.FindChildByName(partnerGO,"LOGO_RATBONES");
		btn=tmpGO.GetComponent<RRUIButton>();
		btn.scriptWithMethodToInvoke=this;
		btn.methodToInvoke="OnRatbones";
		
		tmpGO=Utils.FindChildByName(partnerGO,"LOGO_TELLATIX");
		btn=tmpGO.GetComponent<RRUIButton>();
		btn.scriptWithMethodToInvoke=this;
		btn.methodToInvoke="OnTellatix";
		
		
		tmpGO=Utils.FindChildByName(partnerGO,"LOGO_TORK");
		btn=tmpGO.GetComponent<RRUIButton>();
		btn.scriptWithMethodToInvoke=this;
		btn.methodToInvoke="OnTork";
	}

	/// <summary>
	/// Set by a logo handler and read later by OnOpenURL when the popup's yes button is pressed. If
	/// a second logo is tapped before confirming, its link replaces the first.
	/// </summary>
	string urlToOpen=string.Empty;
	/// <summary>
	/// Stores this logo's link and asks for confirmation; the other logo handlers below follow the
	/// same pattern.
	/// </summary>
	void OnAirwalk()
	{
		PlaySoundById(UISound.CLICK_SOUND);
		urlToOpen="http://www.airwalk.com/";
		PopUpController.GetInstance().ShowLargeYesNoPopup(EN_LANG.OPEN_URL,EN_LANG.WARNING_TEXT,this,"OnOpenURL",null);
		
		
	}
	
	void OnBones()
	{
		PlaySoundById(UISound.CLICK_SOUND);
		urlToOpen="http://boneswheels.com/";
		PopUpController.GetInstance().ShowLargeYesNoPopup(EN_LANG.OPEN_URL,EN_LANG.WARNING_TEXT,this,"OnOpenURL",null);
	}
	
	void OnConcretwave()
	{
		PlaySoundById(UISound.CLICK_SOUND);
		urlToOpen="http://www.facebook.com/revolutionmother";
		PopUpController.GetInstance().ShowLargeYesNoPopup(EN_LANG.OPEN_URL,EN_LANG.WARNING_TEXT,this,"OnOpenURL",null);
	}
	void OnGoodfight()
	{
		PlaySoundById(UISound.CLICK_SOUND);
		urlToOpen="http://www.goodfightmusic.com/";
		PopUpController.GetInstance().ShowLargeYesNoPopup(EN_LANG.OPEN_URL,EN_LANG.WARNING_TEXT,this,"OnOpenURL",null);
	}
	void OnIronfist()
	{
		PlaySoundById(UISound.CLICK_SOUND);
		urlToOpen="http://www.ironfistclothing.com/";
		PopUpController.GetInstance().ShowLargeYesNoPopup(EN_LANG.OPEN_URL,EN_LANG.WARNING_TEXT,this,"OnOpenURL",null);
	}
	void OnPow()
	{
		PlaySoundById(UISound.CLICK_SOUND);
		urlToOpen="http://powell-peralta.com/";
		PopUpController.GetInstance().ShowLargeYesNoPopup(EN_LANG.OPEN_URL,EN_LANG.WARNING_TEXT,this,"OnOpenURL",null);
	}
	void OnRatbones()
	{
		PlaySoundById(UISound.CLICK_SOUND);
		urlToOpen="http://bonesbearings.com/";
		PopUpController.GetInstance().ShowLargeYesNoPopup(EN_LANG.OPEN_URL,EN_LANG.WARNING_TEXT,this,"OnOpenURL",null);
	}
	
	
	void OnTellatix()
	{
		PlaySoundById(UISound.CLICK_SOUND);
		urlToOpen="http://www.gamedev.example";
		PopUpController.GetInstance().ShowLargeYesNoPopup(EN_LANG.OPEN_URL,EN_LANG.WARNING_TEXT,this,"OnOpenURL",null);
	}
	
	void OnTork()
	{
		PlaySoundById(UISound.CLICK_SOUND);
		urlToOpen="http://www.torktrux.com/";
		PopUpController.GetInstance().ShowLargeYesNoPopup(EN_LANG.OPEN_URL,EN_LANG.WARNING_TEXT,this,"OnOpenURL",null);
	}
	
	//open url
	void OnOpenURL()
	{
			// Sends an analytics event with the link as its url attribute, then hands the link to
			// Application.OpenURL.
			var parameters = new Dictionary<string, string>();
			parameters.Add("url", urlToOpen);
			LocalyticsAndroid.tagEventWithAttributes("OpeningURL", parameters);
			
			Application.OpenURL(urlToOpen);
	}
//======================================================================
	
	
	void ShowPartnerSettings()
	{
		// The partner page is shown as one block; it has no separate left and right halves.
		titleTOGGLE.SetToggleState("PARTNERS");
		creditsGO.BroadcastMessage("Hide",true,SendMessageOptions.DontRequireReceiver);
		profilesGO.BroadcastMessage("Hide",true,SendMessageOptions.DontRequireReceiver);
		partnerGO.BroadcastMessage("Hide",false,SendMessageOptions.DontRequireReceiver);
		gameOptionsGO.BroadcastMessage("Hide",true,SendMessageOptions.DontRequireReceiver);
	}
	
	//Sync
	void PartnerSlideOut(OptionMenuState toState)
	{
		if(toState==OptionMenuState.GameSettings)
		{
			Invoke("ShowGameSettings",simulationTime);
		}else if (toState==OptionMenuState.ProfileSettings)
		{
			Invoke("ShowProfileSettings",simulationTime);
		}else if (toState==OptionMenuState.CreditPage)
		{
			Invoke("ShowCreditSettings",simulationTime);
		}
		
		iTween.MoveTo(backBTN.gameObject,iTween.Hash("x",-xOffSet,"islocal",true,"time",simulationTime,"easeType","linear"));

			
		iTween.MoveTo(titleTOGGLE.gameObject,iTween.Hash("x",-xOffSet,"islocal",true,"time",simulationTime,"easeType","linear"));
			
		iTween.MoveTo(partnerGO,iTween.Hash("x",xOffSet,"islocal",true,"time",simulationTime,"easeType","linear"));


		iTween.MoveTo(continueBTN.gameObject,iTween.Hash("x",xOffSet,"islocal",true,"time",simulationTime,"easeType","linear"));
		
	}
	
	/// <summary>
	/// Stores the credit page halves for CreditSlideOut and wires five links on the credit page to
	/// their handlers.
	/// </summary>
	void ConfigCreditSettings()
	{
		GameObject tmpGO=null;
		RRUIButton btn=null;
		
		creditLeftGO=Utils.FindChildByName(creditsGO,"LEFT_SIDE");
		creditRightGO=Utils.FindChildByName(creditsGO,"RIGHT_SIDE");
		
		tmpGO=Utils.FindChildByName(creditsGO,"ALBUM_FLUOR");
		btn=tmpGO.GetComponent<RRUIButton>();
		btn.scriptWithMethodToInvoke=this;
		btn.methodToInvoke="OnConditionAlbum";
		
		tmpGO=Utils.FindChildByName(creditsGO,"LOGO_CONDITION");
		btn=tmpGO.GetComponent<RRUIButton>();
		btn.scriptWithMethodToInvoke=this;
		btn.methodToInvoke="OnConditionLogo";
		
		tmpGO=Utils.FindChildByName(creditsGO,"ALBUM_ROLLIN");
		btn=tmpGO.GetComponent<RRUIButton>();
		btn.scriptWithMethodToInvoke=this;
		btn.methodToInvoke="OnRevolutionAlbum";
		
		tmpGO=Utils.FindChildByName(creditsGO,"LOGO_REVOLUTION");
		btn=tmpGO.GetComponent<RRUIButton>();
		btn.scriptWithMethodToInvoke=this;
		btn.methodToInvoke="OnRevolutionLogo";
		
		tmpGO=Utils.FindChildByName(creditsGO,"LOGO_TELLATIX");
		btn=tmpGO.GetComponent<RRUIButton>();
		btn.scriptWithMethodToInvoke=this;
		btn.methodToInvoke="OnTellatixLogo";
	}

//================================================================================================================
//
//============================================================Credit============================================================
//================================================================================================================
	void OnConditionLogo()
	{
		// Both credit entries for the same group store the same link, whichever of the two is
		// tapped.
		PlaySoundById(UISound.CLICK_SOUND);
		urlToOpen="http://www.facebook.com/conditionsband";
		PopUpController.GetInstance().ShowLargeYesNoPopup(EN_LANG.OPEN_URL,EN_LANG.WARNING_TEXT,this,"OnOpenURL",null);
	}
	
	void OnConditionAlbum()
	{
		PlaySoundById(UISound.CLICK_SOUND);
		urlToOpen="http://www.facebook.com/conditionsband";
		PopUpController.GetInstance().ShowLargeYesNoPopup(EN_LANG.OPEN_URL,EN_LANG.WARNING_TEXT,this,"OnOpenURL",null);
	}
	
	void OnRevolutionLogo()
	{
		PlaySoundById(UISound.CLICK_SOUND);
		urlToOpen="http://www.facebook.com/revolutionmother";
		PopUpController.GetInstance().ShowLargeYesNoPopup(EN_LANG.OPEN_URL,EN_LANG.WARNING_TEXT,this,"OnOpenURL",null);
	}
	
	void OnRevolutionAlbum()
	{
		PlaySoundById(UISound.CLICK_SOUND);
		urlToOpen="http://www.facebook.com/revolutionmother";
		PopUpController.GetInstance().ShowLargeYesNoPopup(EN_LANG.OPEN_URL,EN_LANG.WARNING_TEXT,this,"OnOpenURL",null);
	}
	
	void OnTellatixLogo()
	{
		PlaySoundById(UISound.CLICK_SOUND);
		urlToOpen="http://www.gamedev.example";
		PopUpController.GetInstance().ShowLargeYesNoPopup(EN_LANG.OPEN_URL,EN_LANG.WARNING_TEXT,this,"OnOpenURL",null);
	}
	
	void ShowCreditSettings()
	{
		// Shows the credit page and hides the other three.
		titleTOGGLE.SetToggleState("CREDITS");
		creditsGO.BroadcastMessage("Hide",false,SendMessageOptions.DontRequireReceiver);
		profilesGO.BroadcastMessage("Hide",true,SendMessageOptions.DontRequireReceiver);
		partnerGO.BroadcastMessage("Hide",true,SendMessageOptions.DontRequireReceiver);
		gameOptionsGO.BroadcastMessage("Hide",true,SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Slides the credit halves, Back, the title and Continue out, and schedules the target page
	/// after simulationTime.
	/// </summary>
	void CreditSlideOut(OptionMenuState toState)
	{

		if(toState==OptionMenuState.ProfileSettings)
		{
			Invoke("ShowProfileSettings",simulationTime);
		}else if(toState==OptionMenuState.PartnerSettings)
		{
			Invoke("ShowPartnerSettings",simulationTime);
		}else if(toState==OptionMenuState.GameSettings)
			{
			Invoke("ShowGameSettings",simulationTime);
		}
		
		
		iTween.MoveTo(creditLeftGO,iTween.Hash("x",-xOffSet,"islocal",true,"time",simulationTime,"easeType","linear"));
			

		iTween.MoveTo(backBTN.gameObject,iTween.Hash("x",-xOffSet,"islocal",true,"time",simulationTime,"easeType","linear"));

			
		iTween.MoveTo(titleTOGGLE.gameObject,iTween.Hash("x",-xOffSet,"islocal",true,"time",simulationTime,"easeType","linear"));
			
			
		iTween.MoveTo(creditRightGO,iTween.Hash("x",xOffSet,"islocal",true,"time",simulationTime,"easeType","linear"));


		iTween.MoveTo(continueBTN.gameObject,iTween.Hash("x",xOffSet,"islocal",true,"time",simulationTime,"easeType","linear"));
			
	}


//================================================================================================================
//
//================================================================================================================
	#region Callback for Game Settings
	public void AudioLeft()
	{
		PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
		
		// Steps the stored music level down by one and wraps around. MAX_VALUE is used as the
		// number of levels, so values run from 0 to MAX_VALUE - 1.
		int audio=PlayerPrefs.GetInt(CONST.KEY_MUSIC_LEVEL,2);
		
		int MAX_VALUE=(int)AudioLevel.MAX_LEVEL;
		
		// Adding MAX_VALUE keeps the dividend non-negative, since C# % keeps the sign of the left
		// operand. A stored 0 gives (0 - 1 + MAX) % MAX = MAX - 1, the last level.
		audio=(audio-1+MAX_VALUE)%MAX_VALUE;
		
		SetMusicFX((AudioLevel)audio);
	}
	
	public void AudioRight()
	{
		PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
		int audio=PlayerPrefs.GetInt(CONST.KEY_MUSIC_LEVEL,2);
		
		int MAX_VALUE=(int)AudioLevel.MAX_LEVEL;
		
		// Stepping up from the last level wraps to 0, because (MAX - 1 + 1) % MAX = 0.
		audio=(audio+1)%MAX_VALUE;
		
		SetMusicFX((AudioLevel)audio);
	}

//================================================================================================================
//
//================================================================================================================
	public void SoundLeft()
	{
		PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
		
		int audio=PlayerPrefs.GetInt(CONST.KEY_SOUND_LEVEL,2);
		
		int MAX_VALUE=(int)AudioLevel.MAX_LEVEL;
		
		// Same downward wrap as AudioLeft, applied to the sound level.
		audio=(audio-1+MAX_VALUE)%MAX_VALUE;
		
		SetSoundFX((AudioLevel)audio);
	}
	
	public void SoundRight()
	{
		PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
		int audio=PlayerPrefs.GetInt(CONST.KEY_SOUND_LEVEL,2);
		
		int MAX_VALUE=(int)AudioLevel.MAX_LEVEL;
		
		// Same upward wrap as AudioRight, applied to the sound level.
		audio=(audio+1)%MAX_VALUE;
		
		SetSoundFX((AudioLevel)audio);
	}
	
	
//================================================================================================================
//
//================================================================================================================
	
	
	public void CommentaryLeft()
	{
		PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
		int cm=PlayerPrefs.GetInt(CONST.KEY_COMMENTARY,1);
		
		// just an  on off only two stage toggle
		cm=(cm==1)?0:1; 
		
		SetCommentary((ToggleValue)cm);
	}
	
	public void CommentaryRight()
	{
		PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
		int cm=PlayerPrefs.GetInt(CONST.KEY_COMMENTARY,1);
		
		// Same flip as CommentaryLeft, so left and right do the same thing.
		cm=(cm==1)?0:1;
		
		SetCommentary((ToggleValue)cm);
	}
	
	
//================================================================================================================
//
//================================================================================================================
	
	public void LBDefaultLeft()
	{
		PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
		int cm=PlayerPrefs.GetInt(CONST.KEY_LB_DEFAULT,1);
		
		// just an  on off only two stage toggle
		cm=(cm==1)?0:1; 
		
		SetLBMode((ToggleValue)cm);
	}
	
	public void LBDefaultRight()
	{
		PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
		int cm=PlayerPrefs.GetInt(CONST.KEY_LB_DEFAULT,1);
		
		cm=(cm==1)?0:1;
		
		SetLBMode((ToggleValue)cm);
	}
	
	public void AutoSubmitLeft()
	{
		
		//LB_AUTO_SUBMIT
		

		PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
		int cm=PlayerPrefs.GetInt(CONST.KEY_AUTO_SUBMIT,1);
				
		// toggle 
		cm=(cm==1)?0:1; 
		
		SetLBSubmitMode((ToggleValue)cm);
	}
	
	public void AutoSubmitRight()
	{
		PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
		int cm=PlayerPrefs.GetInt(CONST.KEY_AUTO_SUBMIT,1);
		
		cm=(cm==1)?0:1;
		
		SetLBSubmitMode((ToggleValue)cm);
	}
	
//================================================================================================================
//
//================================================================================================================
	
	
	public void SteeringLeft()
	{
		PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
		// Steering defaults to 0 here, unlike the other flips. A missing key therefore flips to 1.
		int cm=PlayerPrefs.GetInt(CONST.KEY_STEERING_MODE,0);
		
		// just an  on off only two stage toggle
		cm=(cm==1)?0:1; 
		
		SetSteering((SteeringSystem)cm);
	}
	
	public void SteeringRight()
	{
		PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
		
		int cm=PlayerPrefs.GetInt(CONST.KEY_STEERING_MODE,0);
		
		cm=(cm==1)?0:1;
		
		SetSteering((SteeringSystem)cm);
		RRDebug.Log(cm);
	}
	
//================================================================================================================
//
//================================================================================================================
	public void TrucksLeft()
	{
		PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
		
		int truckLevel=PlayerPrefs.GetInt(CONST.KEY_TRUCKS_TYPE,2);
		
		int MAX_VALUE=(int)TruckLevel.MAX_LEVEL;

		// Same downward wrap as AudioLeft, over TruckLevel.MAX_LEVEL values.
		truckLevel=(truckLevel-1+MAX_VALUE)%MAX_VALUE;
		
		SetTrucks((TruckLevel)truckLevel);
	}
	
	public void TrucksRight()
	{
		PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
		
		int truckLevel=PlayerPrefs.GetInt(CONST.KEY_TRUCKS_TYPE,2);
		
		int MAX_VALUE=(int)TruckLevel.MAX_LEVEL;


		
		// Wraps past the last truck level back to 0.
		truckLevel=(truckLevel+1)%MAX_VALUE;
		
		SetTrucks((TruckLevel)truckLevel);
	}
	
//================================================================================================================
//
//================================================================================================================
	public void QualityLeft()
	{
		// On iPhone and Android, quality cannot be changed here: the locked sound plays and an
		// info popup explains, with no stored change.
		if(Application.platform==RuntimePlatform.IPhonePlayer || Application.platform==RuntimePlatform.Android)
		{
			PlaySoundById(UISound.LOCKED_SOUND);
			PopUpController.GetInstance().ShowLargeInfoPopup(EN_LANG.QUALITY_WARNING,EN_LANG.WARNING_TEXT,this,null);
		}else
		{
			PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
		
			int qLevel=PlayerPrefs.GetInt(CONST.KEY_QUALITY_LEVEL,2);
		
			int MAX_VALUE=(int)QLevel.MAX_LEVEL;

			qLevel=(qLevel-1+MAX_VALUE)%MAX_VALUE;
		
			SetQaulity((QLevel)qLevel);
		}
	}
	
	public void QualityRight()
	{
		if(Application.platform==RuntimePlatform.IPhonePlayer || Application.platform==RuntimePlatform.Android)
		{
			PlaySoundById(UISound.LOCKED_SOUND);
			// Tapping the value also routes here, so the toggle is set back to its stored state to
			// undo any change the tap made to its look.
			PopUpController.GetInstance().ShowLargeInfoPopup(EN_LANG.QUALITY_WARNING,EN_LANG.WARNING_TEXT,this,null);
			//revert
			GameObject tmpGO=Utils.FindChildByName(gameOptionsGO,"QUALITY");
		
			GameObject toggleGO=Utils.FindChildByName(tmpGO,"TOGGLE");
		
			UIStateToggleBtn toggle=null;
			QLevel qLevel=(QLevel)PlayerPrefs.GetInt(CONST.KEY_QUALITY_LEVEL,3);
			toggle=toggleGO.GetComponent<UIStateToggleBtn>();
			toggle.SetToggleState(qLevel.ToString());
		}
		else
		{
			PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
			
			int qLevel=PlayerPrefs.GetInt(CONST.KEY_QUALITY_LEVEL,2);
			
			int MAX_VALUE=(int)QLevel.MAX_LEVEL;

			
		
			// Wraps past the last quality level back to 0.
			qLevel=(qLevel+1)%MAX_VALUE;
		
			SetQaulity((QLevel)qLevel);
		}
	}
	
	#endregion
	
	
//================================================================================================================
//
//================================================================================================================
	public void HowToPlay()
	{
		// Logs an analytics event, blocks screen input through trickIsViewing, and parents the
		// tutorial object under this transform.
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add("Misc_Features_Used", "Tutorial_Showing");
	    LocalyticsAndroid.tagEventWithAttributes("MiscFeaturesUsed", parameters);
		trickIsViewing=true;
		PlaySoundById(UISound.CLICK_SOUND);
		GameObject popGO=CONST.ShowTutorial();
		popGO.transform.parent=transform;
	}
	
	public void MoveList()
	{
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add("Misc_Features_Used", "Tricklist_Showing");
	    LocalyticsAndroid.tagEventWithAttributes("MiscFeaturesUsed", parameters);
		
		// Same as HowToPlay, but opens the trick list and logs Tricklist_Showing.
		trickIsViewing=true;
		PlaySoundById(UISound.CLICK_SOUND);
		GameObject popGO=CONST.ShowTrickList();
		popGO.transform.parent=transform;
	}
	
	void OnViewTrickClose()
	{
		// Clears trickIsViewing, which lets Back, select and pad navigation work again.
		trickIsViewing=false;
	}

	
}
