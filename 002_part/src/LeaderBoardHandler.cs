/*
 * Runs the leaderboard screen, which shows either on-device records or an online ranking for one
 * stage at a time. Start looks up the prefab sections, runs the Config methods to wire buttons and
 * text, scales the swipe rectangle and opens the saved default mode through SyncLB. The arrows,
 * swipes and pad navigation change currentIndex and redraw through ShowOnlineLB or ShowLocalLB.
 * The online path posts a form and schedules a timeout, then parses the reply in Callback. On a
 * connection error the back handlers are swapped so that back closes the error popup, and
 * OnConnectionError swaps them back.
 */
using System;
using System.Collections;

using UnityEngine;

public class LeaderBoardHandler : UIController
{
	/// <summary>
	/// Appended to the UUID before hashing, so the hash in each request is built from both.
	/// </summary>
	private static string hashKey = "HASH_KEY_PLACEHOLDER";
	
	private string viewScoreURL = "http://leaderboard.example/leaderboards/lb_skateparty_live/viewscore.php";
	
	GameObject profileGO = null;
	GameObject buttonsGO = null;
	GameObject lbinfoGO = null;
	GameObject scoresGO = null;
	
	int trackIndex = 0;
	int currentIndex = 0;
	/// <summary>
	/// Number of leaderboard pages the arrows cycle through. It covers the per-level pages plus the
	/// combo and career pages chosen in GetTitle.
	/// </summary>
	int MAX_STAGE = 8;
	
	PlayerProfile currentProfile = null;
	
	SpriteText expText = null;
	
	UIStateToggleBtn localBTN = null;
	UIStateToggleBtn onlineBTN = null;
	UIStateToggleBtn lbToggleTitle = null;
	UIStateToggleBtn worldPlaceToggle = null;//non interactive
	
	SpriteText lbTitleText = null;
	SpriteText rankText = null;
	GameObject listGO = null;
	
	/// <summary>
	/// Given in reference screen units, and Start scales it once by the width and height ratios
	/// before any touch is tested.
	/// </summary>
	Rect swipeArea = new Rect(102,65,621,350);
	
	bool startedTouch = false;
	
	Vector2 touchStartPoint = new Vector2();
	Vector2 touchEndPoint = new Vector2();
	
	/// <summary>
	/// Set after a successful reply, so later requests from this screen send a score of 0 and don't
	/// resubmit the same run.
	/// </summary>
	bool hasSubmitted = false;
	int userRank = 0;
	enum LBState{Online,Local,NotDefine};
	/// <summary>
	/// Starts as NotDefine, so the first SyncLB call always counts as a change and loads a board.
	/// </summary>
	LBState currentState = LBState.NotDefine;
	
	/// <summary>
	/// Saved by ConfigLBInfo so SyncLB can shift the title left in local mode and put it back in
	/// online mode.
	/// </summary>
	Vector3 titlePos = Vector3.zero;
	
	public override void Awake()
	{
		prefab480 = "LEADER_BOARD_480";
		prefab960 = "LEADER_BOARD_960";
		prefab1024 = "LEADER_BOARD_1024";
		base.Awake();
	}
	
	public override void Start(){
		base.Start();
		
		currentProfile = PlayerProfileManager.GetInstance().GetCurrentProfile();
		
		profileGO = Utils.FindChildByName(prefabGO,"PROFILE_INFO");
		buttonsGO = Utils.FindChildByName(prefabGO,"BUTTONS");
		lbinfoGO = Utils.FindChildByName(prefabGO,"LB_INFO");
		scoresGO = Utils.FindChildByName(prefabGO,"SCORES");
		
		// Opens on the profile's current level, so a run that was just played is shown first.
		currentIndex = currentProfile.LevelIndex;
		
		ConfigProfile();
		ConfigButtons();
		ConfigLBInfo();
		ConfigScores();
		
		swipeArea.x *= CONST.WIDTH_RATIO;
		swipeArea.y *= CONST.HEIGHT_RATIO;
		swipeArea.width *= CONST.WIDTH_RATIO;
		swipeArea.height *= CONST.HEIGHT_RATIO;
		
		// Defaults to 1 when the key is unset, which is read as ON here, so a new player opens in
		// online mode.
		ToggleValue isOnline = (ToggleValue)PlayerPrefs.GetInt(CONST.KEY_LB_DEFAULT,1);
		if(isOnline == ToggleValue.ON)
		{
			SyncLB(LBState.Online);
		}
		else
		{
			SyncLB(LBState.Local);
		}
	}
	
	//////////////////////////////////////////
	//									    //
	//         setup the player profile     //
	//									    //
	//////////////////////////////////////////
	void ConfigProfile()
	{
		GameObject nameGO = null;
		SpriteText nameText = null;
		
		/// the player's name
		nameGO = Utils.FindChildByName(profileGO,"NAME");
		nameText = nameGO.GetComponent<SpriteText>();
		nameText.Text = "NAME: " + currentProfile.Name;
		
		//ExpPoint
		nameGO = Utils.FindChildByName(profileGO,"PTS");
		expText = nameGO.GetComponent<SpriteText>();
		expText.Text = currentProfile.ExpPoint.ToString() + " EXP";
	}
	
	//////////////////////////////////////////
	//									    //
	//               buttons                //
	//									    //
	//////////////////////////////////////////
	void ConfigButtons()
	{
		string prevScene = null;
		GameObject btnGO = null;
		
		prevScene = PlayerPrefs.GetString(CONST.KEY_PREV_SCENE,CONST.MAIN_MENU);
		
		btnGO = Utils.FindChildByName(buttonsGO,"BTN_BACK");
		GameObject btnBack = btnGO;
		RRUIButton buttonCode = btnGO.GetComponent<RRUIButton>();
		buttonCode.scriptWithMethodToInvoke = this;
		buttonCode.methodToInvoke = "OnBack";
		
		btnGO = Utils.FindChildByName(buttonsGO,"BTN_CONTINUE");
		GameObject btnContinue = btnGO;
		buttonCode = btnGO.GetComponent<RRUIButton>();
		buttonCode.scriptWithMethodToInvoke = this;
		buttonCode.methodToInvoke = "OnContinue";
		
		// Continue is hidden when the player came from the main menu or level selection, leaving
		// back as the only exit.
		if(prevScene == CONST.MAIN_MENU || prevScene == CONST.LEVEL_SELECTION)//levelselect
		{
			buttonCode.SendMessage("Hide",true);
		}
		
		btnGO = Utils.FindChildByName(buttonsGO,"BTN_LEFT_ARROW");
		GameObject btnLeftArrow = btnGO;
		buttonCode = btnGO.GetComponent<RRUIButton>();
		buttonCode.scriptWithMethodToInvoke = this;
		buttonCode.methodToInvoke = "OnPrevStage";
		
		btnGO = Utils.FindChildByName(buttonsGO,"BTN_RIGHT_ARROW");
		GameObject btnRightArrow = btnGO;
		buttonCode = btnGO.GetComponent<RRUIButton>();
		buttonCode.scriptWithMethodToInvoke = this;
		buttonCode.methodToInvoke = "OnNextStage";
		
		btnGO = Utils.FindChildByName(buttonsGO,"BTN_GAME_CENTER");
		buttonCode = btnGO.GetComponent<RRUIButton>();
		buttonCode.scriptWithMethodToInvoke = this;
		buttonCode.methodToInvoke = "OnGameCenter";
		
		btnGO = Utils.FindChildByName(buttonsGO,"TOGGLE_ONLINE");
		GameObject onlineBTNGO = btnGO;
		onlineBTN = btnGO.GetComponent<UIStateToggleBtn>();
		onlineBTN.scriptWithMethodToInvoke = this;
		onlineBTN.methodToInvoke = "OnOnline";
		
		btnGO = Utils.FindChildByName(buttonsGO,"TOGGLE_LOCAL");
		GameObject localBTNGO = btnGO;
		localBTN = btnGO.GetComponent<UIStateToggleBtn>();
		localBTN.scriptWithMethodToInvoke = this;
		localBTN.methodToInvoke = "OnLocal";
		
		//cycle the Navigation
		AddNavButton(onlineBTNGO,localBTNGO,null,null,btnRightArrow,"OnOnline");
		AddNavButton(localBTNGO,null,onlineBTNGO,null,btnRightArrow,"OnLocal");
		
		AddNavButton(btnBack,null,btnContinue,btnLeftArrow,null,"OnBack");
		AddNavButton(btnContinue,btnBack,null,btnRightArrow,null,"OnContinue");
		AddNavButton(btnLeftArrow,null,btnRightArrow,onlineBTNGO,btnBack,"OnPrevStage");
		AddNavButton(btnRightArrow,btnLeftArrow,null,onlineBTNGO,btnContinue,"OnNextStage");
		AddNavButton(btnRightArrow,btnLeftArrow,null,onlineBTNGO,btnBack,"OnNextStage");			
	}
	
	/// <summary>
	/// The same static pad events are used as on the other screens, plus return and device back,
	/// which both go to OnBack.
	/// </summary>
	private void OnEnable(){
		RRXperiaController.xperiaNavigationChanged += OnChangeNavigation;
		RRXperiaController.xperiaPadOpened += OnGamePadOpen;
		RRXperiaController.xperiaPadClosed += OnGamePadClose;
		RRXperiaController.xperiaSelect += OnItemSelect;
		RRXperiaController.xperiaReturn += OnBack;
		RRXperiaController.xperiaDeviceBack += OnBack;
		
		if(RRXperiaController.KeypadVisible)
		{
			Invoke("OnGamePadOpen",0.5f);
		}
	}
	
	private void OnDisable(){
		
		MonoBehaviour.print("OnDisable ->");
		RRXperiaController.xperiaNavigationChanged -= OnChangeNavigation;
		RRXperiaController.xperiaPadOpened -= OnGamePadOpen;
		RRXperiaController.xperiaPadClosed -= OnGamePadClose;
		RRXperiaController.xperiaSelect -= OnItemSelect;
		RRXperiaController.xperiaReturn -= OnBack;
		RRXperiaController.xperiaDeviceBack -= OnBack;
		// The error handlers are removed too, in case the screen is disabled while the connection
		// error popup is still up.
		RRXperiaController.xperiaReturn -= OnConnectionError;
		RRXperiaController.xperiaDeviceBack -= OnConnectionError;
		
		// Leaving the screen marks the run as submitted, so later online views send a score of 0.
		SkatingScore.HAS_SUBMITTED = true;
	}
	
	private void OnGamePadOpen()
	{
		if(navButtonList.Count > 0)
		{
			currentNav = navButtonList[navIndex] as UIButtonNavigation;
			currentNav.owner.SendMessage("SetControlState",UIController.ControlState.OVER);
		}
	}
	
	private void OnGamePadClose()
	{
		if(navButtonList.Count > 0 && !PopUpController.GetInstance().IsPopupActive())
		{
			currentNav.owner.SendMessage("SetControlState",UIController.ControlState.NORMAL);
		}
	}
	
	private void OnItemSelect()
	{
		MonoBehaviour.print("OnItemSelect -> currentNav.callBack");
		
		if(!PopUpController.GetInstance().IsPopupActive())
			SendMessage(currentNav.callBack);
	}
	
	private void OnChangeNavigation(XperiaNavDirection direction){
		if(navButtonList.Count > 0 && !PopUpController.GetInstance().IsPopupActive())
		{
			UIButtonNavigation temp = GetNavigationObject(currentNav.owner,direction);
			// A null result means there is no neighbour in that direction and the highlight stays
			// where it is.
			if(temp != null)
			{
				//check for toggle buttons
				UIStateToggleBtn tempToggle = currentNav.owner.GetComponent<UIStateToggleBtn>();
				// Toggle buttons keep their ON/OFF look, so only normal buttons are reset to
				// NORMAL when the highlight leaves them.
				if(!tempToggle)
				{
					currentNav.owner.SendMessage("SetControlState",UIController.ControlState.NORMAL);
				}
				
				currentNav = temp;
				
				//toggle buttons are selected directly
				tempToggle = currentNav.owner.GetComponent<UIStateToggleBtn>();
				if(tempToggle)	
				{
					// Moving onto a toggle switches mode at once. OnItemSelect sends its callback,
					// which is OnOnline or OnLocal.
					OnItemSelect();
				}
				else
				{
					currentNav.owner.SendMessage("SetControlState",UIController.ControlState.OVER);
				}
			}
			else
			{
				MonoBehaviour.print("OnChangeNavigation -> " + direction+ " no Nav!");
			}
		}
	}
	
	//////////////////////////////////////////
	//									    //
	//                 LBInfo               //
	//									    //
	//////////////////////////////////////////
	void ConfigLBInfo()
	{
		GameObject infoGO = null;
		infoGO = Utils.FindChildByName(lbinfoGO,"TEXT_LEVEL_TITLE");
		lbTitleText = infoGO.GetComponent<SpriteText>();
		lbTitleText.Text = string.Empty;
		titlePos = infoGO.transform.position;
		
		infoGO = Utils.FindChildByName(lbinfoGO,"TEXT_RANK");
		rankText = infoGO.GetComponent<SpriteText>();
		rankText.Text = "0";
		
		infoGO = Utils.FindChildByName(lbinfoGO,"TOGGLE_TITLE");
		lbToggleTitle = infoGO.GetComponent<UIStateToggleBtn>();
		lbToggleTitle.controlIsEnabled = false;
		
		infoGO = Utils.FindChildByName(lbinfoGO,"TOGGLE_RANK");
		worldPlaceToggle = infoGO.GetComponent<UIStateToggleBtn>();
		worldPlaceToggle.Hide(true);
	}
	
	//////////////////////////////////////////
	//									    //
	//                  Scores              //
	//									    //
	//////////////////////////////////////////
	void ConfigScores()
	{
		listGO = Utils.FindChildByName(scoresGO,"TOP_LIST");
		listGO.BroadcastMessage("Hide",true,SendMessageOptions.DontRequireReceiver);
	}
	
	void PopulateLB(ArrayList list)
	{
		GameObject scoreRow = null;
		GameObject placeGO = null;
		GameObject nameGO = null;
		GameObject scoreGO = null;
		GameObject dateGO = null;
		
		int length = list.Count;
		// The list has 15 row objects, named "1" to "15" under TOP_LIST, so longer lists are cut
		// to 15. Rows past the list's length stay hidden from SyncWithIndex.
		length = (length > 15)?(15):(length);
		
		for (int i = 0; i < length; i++)
		{
			RecordTemplate record = (RecordTemplate)list[i];
    		scoreRow = Utils.FindChildByName(listGO,(i+1).ToString());
			scoreRow.BroadcastMessage("Hide",false,SendMessageOptions.DontRequireReceiver);
			
			placeGO = Utils.FindChildByName(scoreRow,"1_PLACE");
			nameGO = Utils.FindChildByName(scoreRow,"2_NAME");
			scoreGO = Utils.FindChildByName(scoreRow,"3_HIGH_SCORE");
			dateGO = Utils.FindChildByName(scoreRow,"4_DATE");
			
			placeGO.GetComponent<SpriteText>().Text =  (i+1).ToString();
			nameGO.GetComponent<SpriteText>().Text = record.name.ToUpper();
			scoreGO.GetComponent<SpriteText>().Text = record.score.ToString() + " PTS";
			dateGO.GetComponent<SpriteText>().Text = record.date;
		}
		
		// userRank is set only by a parsed online reply. Local mode hides rankText, so the value
		// shown there doesn't matter.
		rankText.Text = userRank.ToString();
	}
	
	void OnBack(){
		if(isLoading) return;
		// An open info popup, such as the connection error, is closed by back. Any other open
		// popup blocks back and plays the locked sound.
		if(PopUpController.GetInstance().IsPopupActive() && PopUpController.GetInstance().currentPopUp == PopupType.InfoPopup)
		{
			PopUpController.GetInstance().OnDone();
		}
		else  if(!PopUpController.GetInstance().IsPopupActive())
		{
			PlaySoundById(UISound.BACK_SOUND);
			
			string prevScene = PlayerPrefs.GetString(CONST.KEY_PREV_SCENE,CONST.MAIN_MENU);
			StartCoroutine(LoadLevelByName(prevScene));
		}
		else
		{
			PlaySoundById(UISound.LOCKED_SOUND);
		}
	}
	
	void OnContinue(){
		if(isLoading) return;
		
		SkatingScore.ResetRecord();
		
		PlaySoundById(UISound.CONTINUE_SOUND);
		string prevScene = PlayerPrefs.GetString(CONST.KEY_PREV_SCENE,CONST.MAIN_MENU);
		if(prevScene == CONST.MAIN_MENU)
		{
			StartCoroutine(LoadLevelByName(CONST.MAIN_MENU));
		}
		else
		{
			StartCoroutine(LoadLevelByName(CONST.LEVEL_SELECTION));
		}
	}
	
	void OnPrevStage(){
		PlaySoundById(UISound.CLICK_SOUND);
		
		// Adding MAX_STAGE keeps the value non-negative before the modulo. From 0 it gives
		// (0-1+8)%8 = 7, wrapping to the last page.
		currentIndex = (currentIndex-1+MAX_STAGE)%MAX_STAGE;
		// The Lite build skips pages 1 to 3. Going back from 4 lands on 3, which becomes 0.
		if(CONST.AppTypeLite == AppType.Lite && currentIndex > 0 && currentIndex < 4)
		{
			currentIndex = 0;
		}
		
		if(currentState == LBState.Online)
		{
			ShowOnlineLB();
		}
		else
		{
			ShowLocalLB();
		}
	}
	
	void OnNextStage(){
		PlaySoundById(UISound.CLICK_SOUND);
		currentIndex = (currentIndex+1)%MAX_STAGE;
		
		// Going forward in Lite from 0 lands on 1, which jumps to 4, so the two arrows together
		// skip 1 to 3 both ways.
		if(CONST.AppTypeLite == AppType.Lite && currentIndex > 0 && currentIndex < 4)
		{
			currentIndex = 4;
		}
		
		if(currentState == LBState.Online)
		{
			ShowOnlineLB();
		}
		else
		{
			ShowLocalLB();
		}
	}
	
	public override void Update()
	{
		if(Input.touchCount > 0)
		{
			// Only the first touch is tracked. startedTouch makes one finger-down give at most one
			// page change.
			Touch touch = Input.touches[0];
			
			if(touch.phase == TouchPhase.Began)
			{
				startedTouch = true;
				touchStartPoint = touch.position;
			}
			
			if(touch.phase == TouchPhase.Ended)
			{
				startedTouch = false;
			}
			
			if(touch.phase == TouchPhase.Moved)
			{
				Vector2 deltaPosition = touch.position - touchStartPoint;
				// A swipe counts only after it has moved more than LONG_SWIPE_DX sideways, while
				// the finger is inside the scaled area and no popup is open. A swipe to the right
				// goes to the previous page.
				if(startedTouch && swipeArea.Contains(touch.position) && Mathf.Abs(deltaPosition.x) > CONST.LONG_SWIPE_DX && !PopUpController.GetInstance().IsPopupActive())
				{
					startedTouch = false;
					if(deltaPosition.x > 0)
					{
						SendMessage("OnPrevStage");
					}
					else
					{
						SendMessage("OnNextStage");
					}
				}
			}
		}
	}
	
	string GetTitle()
	{
		// Indexes below TOTAL_LEVEL are levels, the index equal to it is the best combo page, and
		// anything above it is the career page.
		if(currentIndex < CONST.TOTAL_LEVEL)
		{
			return EN_LANG.LEVEL_TITLE[currentIndex].ToUpper();
		}
		else if(currentIndex == CONST.TOTAL_LEVEL)
		{
			return EN_LANG.BEST_COMBO_TEXT;
		}
		else
		{
			return EN_LANG.TOTAL_CAREER_TEXT;
		}
	}
	
	void OnOnline()
	{
		// Pressing the mode that is already active only restores the toggle visuals and loads
		// nothing.
		if(currentState == LBState.Online)
		{
			localBTN.SetToggleState("OFF");
			onlineBTN.SetToggleState("ON");
		}
		else
		{
			PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
			SyncLB(LBState.Online);
		}
	}
	
	void OnLocal()
	{
		if(currentState == LBState.Local)
		{
			onlineBTN.SetToggleState("OFF");
			localBTN.SetToggleState("ON");
		}
		else
		{
			PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
			SyncLB(LBState.Local);
		}
	}
	
	//////////////////////////////////////////
	//									    //
	//               LB Feature             //
	//									    //
	//////////////////////////////////////////
	void SyncLB(LBState state)
	{
		//1. reset
		if(state == LBState.Online)//Online
		{
			rankText.Hide(false);
			worldPlaceToggle.Hide(false);
			lbToggleTitle.SetToggleState("ONLINE");
			localBTN.SetToggleState("OFF");
			onlineBTN.SetToggleState("ON");
			lbTitleText.transform.position = titlePos;
			
			// A repeat call for the mode already active doesn't reload. It calls ToggleState on
			// that mode's button instead.
			if(currentState != state)
			{
				ShowOnlineLB();
			}
			else
			{
				onlineBTN.ToggleState();
			}
		}
		else//Local
		{
			rankText.Hide(true);
			worldPlaceToggle.Hide(true);
			lbToggleTitle.SetToggleState("LOCAL");
			onlineBTN.SetToggleState("OFF");
			localBTN.SetToggleState("ON");
			lbTitleText.transform.position = new Vector3(titlePos.x - 0.38f,titlePos.y,titlePos.z);
			
			if(currentState != state)
			{			
				ShowLocalLB();
			}else
			{
				localBTN.ToggleState();
			}
		}
		currentState = state;
	}
	
	void ShowOnlineLB()
	{
		SyncWithIndex();
		int hasPermission = PlayerPrefs.GetInt(CONST.KEY_INTERNET_PERMISSION,0);
		ToggleValue isAutoSubmit = (ToggleValue)(PlayerPrefs.GetInt(CONST.KEY_AUTO_SUBMIT,1));
		
		// A stored 1 fetches at once, and 0 asks first. Any other stored value fetches nothing.
		if(hasPermission == 1)
		{
			PullServerData();
		}
		else if(hasPermission == 0)
		{
			//set value so next user will not be asked
			PlayerPrefs.SetInt(CONST.KEY_INTERNET_PERMISSION,1);
			
			PopUpController.GetInstance().ShowLargeYesNoPopup(
				EN_LANG.INTERNET_PERMISSION,
				EN_LANG.OPTION_TITLE,
				this,
				"OnAutoSubmitYes",
				"PullServerData"
			);
		}
	}
	
	void OnAutoSubmitYes()
	{
		PlayerPrefs.SetInt(CONST.KEY_INTERNET_PERMISSION,1);
		PlayerPrefs.SetInt(CONST.KEY_AUTO_SUBMIT,1);
		
		PullServerData();
	}
	
	void ShowLocalLB()
	{
		SyncWithIndex();
		ArrayList recordList = new ArrayList();
		// Picks the same source as GetTitle: per-level scores, the combo list or the career list.
		if(currentIndex < CONST.TOTAL_LEVEL)
		{
			recordList = SkatingScore.GetLocalScore(currentIndex);
		}
		else if(currentIndex == CONST.TOTAL_LEVEL)
		{
			recordList = SkatingScore.GetLocalCombo();
		}
		else
		{
			recordList = SkatingScore.GetLocalCareer();
		}
		
		PopulateLB(recordList);
	}
	
	void SyncWithIndex()
	{
		lbTitleText.Text = GetTitle();
		// Every row is hidden before a new board is drawn, so rows left over from a longer list
		// don't stay visible.
		listGO.BroadcastMessage("Hide",true,SendMessageOptions.DontRequireReceiver);
	}
	
	
	void PullServerData()
	{
		rankText.Text = "0";
		
		PlayerPrefs.SetInt(CONST.KEY_INTERNET_PERMISSION,1);
		// Any earlier timeout is cancelled first, so only one CancelRequest is pending. Callback
		// cancels it when a reply arrives.
		CancelInvoke("CancelRequest");
		Invoke("CancelRequest",CONST.TIME_OUT);
		
		ToggleValue isAutoSubmit = (ToggleValue)(PlayerPrefs.GetInt(CONST.KEY_AUTO_SUBMIT,1));
		int score = SkatingScore.TOTAL_SCORE;		
		
		// The stored run score is sent only when auto submit is on, the run was on this page's
		// level and it hasn't been submitted yet. Otherwise 0 is sent and the request only fetches
		// the board.
		if(isAutoSubmit == ToggleValue.OFF || SkatingScore.LEVEL_INDEX != currentIndex || hasSubmitted || SkatingScore.HAS_SUBMITTED)
		{
			score = 0;	
		}
		
		//generate uuid
		string uuid = Utils.GetUUID();
		// The profile index is added so that each profile on one device has its own ID, and the
		// hash is the MD5 of this ID plus hashKey.
		uuid += currentProfile.ProfileIndex;
		string hash = Encription.Md5Sum(uuid + hashKey);
		
		//date
		DateTime sendingDate = System.DateTime.Now;
		
		string url = viewScoreURL;
		string requestType = "score";
		WWWForm form = new WWWForm();
		
		// The request type follows the same three index ranges as GetTitle, and track is sent
		// 1-based.
		if(currentIndex < CONST.TOTAL_LEVEL)
		{
			requestType = "score";
		}
		else if(currentIndex == CONST.TOTAL_LEVEL)
		{
			requestType = "combo";
		}
		else
		{
			requestType = "career";
		}
		
		RRDebug.Log((currentIndex+1).ToString() + "&" +
		score.ToString() + "&" +
		hash + "&" +
		requestType + "&" +
		currentProfile.CareerPTS.ToString() + "&" +
		SkatingScore.BEST_COMBO.ToString());
		
		form.AddField("uuid",uuid);
		form.AddField("name",currentProfile.Name);
		form.AddField("track",(currentIndex+1).ToString());
		form.AddField("score",score.ToString());
		form.AddField("from","iphone");
		form.AddField("career_score",currentProfile.CareerPTS.ToString());
		form.AddField("combo_score",SkatingScore.BEST_COMBO.ToString());
		form.AddField("hash",hash);
		form.AddField("sending_date",sendingDate.ToShortDateString());
		form.AddField("request_type",requestType);
		
		//device name
		string deviceName = SystemInfo.deviceModel;
		form.AddField("device_type",deviceName);
		WWW www = new WWW(url,form);
		
		// The request runs as a coroutine on NetController, which passes the finished WWW to
		// Callback.
		StartCoroutine(NetController.GetInstance().Call(www, Callback));
	}
	
	void Callback(WWW www)
	{
		CancelInvoke("CancelRequest");
		if(www.error == null)
		{
			hasSubmitted = true;
			SkatingScore.HAS_SUBMITTED = true;
			RRDebug.Log(www.text);
			try
			{
				char[] split = {'<','>'};
				string[] tempArray = www.text.Split(split);
				
				RRDebug.Log("Array Length: "+tempArray.Length);
				// The reply must split on '<' and '>' into exactly five parts. Part 1 holds the
				// rank as its first comma field, and part 3 holds the records. For
				// "x<12,a>y<r1;r2>z" the parts are x, "12,a", y, "r1;r2" and z, giving rank 12 and
				// two records. Any other shape leaves the board empty.
				if(tempArray.Length == 5)
				{
					//get rank
					string[] rank = tempArray[1].Split(","[0]);
					userRank = int.Parse(rank[0]);
					RRDebug.Log(userRank.ToString());
					
					//split and pump out records
					string[] recordArraty = tempArray[3].Split(";"[0]);
					ArrayList recordList = new ArrayList();
					
					RecordTemplate template;
					
					foreach (string record in recordArraty)
					{
						RRDebug.Log(record);
						// Each record is split on commas, and fields 1, 2 and 3 are the name,
						// score and date. Field 0 is not used.
						string[] recordSplit = record.Split(","[0]);
						
						template = new RecordTemplate();
						template.name = recordSplit[1];
						template.score = int.Parse(recordSplit[2]);
						template.date = recordSplit[3];
						
						recordList.Add(template);
						if(recordList.Count == 15)
							break;//stop
					}
					
					//now populate it
					
					PopulateLB(recordList);
				}
			}
			catch(Exception e)
			{
				RRDebug.Log(e.Message);
			}
		}
		else
		{
			RRDebug.Log(www.error);
			
			PopUpController.GetInstance().ShowSmallInfoPopup(
				EN_LANG.CONNECTION_ERROR,
				EN_LANG.WARNING_TEXT,
				this,
				null,
				false
			);
			
			// While the error popup is up, return and back go to OnConnectionError, which closes
			// it instead of leaving the screen.
			RRXperiaController.xperiaDeviceBack -= OnBack;
			RRXperiaController.xperiaReturn -= OnBack;
			RRXperiaController.xperiaReturn += OnConnectionError;
			RRXperiaController.xperiaDeviceBack += OnConnectionError;
		}
	}
	
	void OnConnectionError()
	{
		MonoBehaviour.print("OnConnectionError->");
		
		// Puts back the normal back handlers that Callback removed, and then closes the popup.
		RRXperiaController.xperiaReturn -= OnConnectionError;
		RRXperiaController.xperiaDeviceBack -= OnConnectionError;
		RRXperiaController.xperiaReturn += OnBack;
		RRXperiaController.xperiaDeviceBack += OnBack;
		
		PopUpController.GetInstance().OnDone();
	}
	
	void CancelRequest()
	{
		NetController.GetInstance().CancelRequest();
	}
}
