/*
 * Drives every popup in one shared prefab: small and large info boxes, confirm and yes/no queries,
 * a single-line text entry and a Twitter login form. Each Show call writes the upper-cased text,
 * stores a target MonoBehaviour plus the method names to call, makes the whole prefab visible and
 * then hides every section and button except the ones it needs. Button handlers hide the prefab
 * again, clear the active flag and reach the caller through SendMessage by method name. Gamepad
 * events move an OVER highlight between registered navigation buttons, and FixedUpdate opens the
 * on-screen keyboard when asked and writes its result into the text field held in spText.
 */
using System;
using UnityEngine;
using System.Text.RegularExpressions;

public class PopUpController : UIController 
{
    /// <summary>
    /// Set by each Show call; OnItemSelect reads it to send InfoPopup selections straight to
    /// OnDone.
    /// </summary>
    public PopupType currentPopUp = PopupType.NoPopUp;
    /// <summary>
    /// True from a Show call until a button handler runs; every gamepad handler does nothing while
    /// it is false.
    /// </summary>
    private bool      isActive = false;
	/// <summary>
	/// Method name OnDone sends to targetMono; null means OnDone only closes the popup.
	/// </summary>
	private string              tragetDone;	
	/// <summary>
	/// Method names sent to targetMono by the yes/no and confirm/cancel handlers; each Show call
	/// sets only the pair it uses, so the others keep earlier values.
	/// </summary>
	private string              targetYesFunc;	
	private string              targetNoFunc;	
	private string              targetConfirmFunc;
	private string              targetCancelFunc;
	
	/// <summary>
	/// Receiver of the stored callback names; ShowTwitterLogIn sets it to this controller so the
	/// shared buttons reach its own handlers.
	/// </summary>
	private MonoBehaviour		  targetMono;
	
	private GameObject   buttonGO;
	private GameObject	 popupSmallGO;
	private GameObject	 popupLargeGO;
	private GameObject	 popupInputGO;
	private GameObject	 popupTwitterGO;
	
	private UIButton	 cancelBTN;
	private UIButton     confirmBTN;
	private UIButton	 smCancelBTN;
	private UIButton     smConfirmBTN;
	private UIButton	 yesBTN;
	private UIButton	 noBTN;
	
	private UIButton	 inputArea;
	private SpriteText   singleInputText;	
	private SpriteText   singleTitleText;	
	
	private UIButton	 lBGLayer;
	private UIButton	 lCloseBtn;	
	private SpriteText   largeTitleText;	
	/// <summary>
	/// World positions of the title texts, captured once when the prefab is configured.
	/// </summary>
	private Vector3		lTitlePos = Vector3.zero;
	private SpriteText   largeBodyText;	
	
	private UIButton	 sBGLayer;
	private UIButton	 sCloseBtn;	
	private SpriteText   smallTitleText;		
	private SpriteText   smallBodyText;		
	private Vector3	    sTitlePos = Vector3.zero;
	
	private UIButton	 userNameBTN;
	private UIButton	 pwdBTN;
	private SpriteText   userNameText;
	private SpriteText   pwdText;
	private UIStateToggleBtn rememberInfo;
	
	private float        sTitleXOffset = 0f;
	private float        lTitleXOffset = 0f;
	
	/// <summary>
	/// Seed text for the keyboard and the value OnConfirm passes to the confirm callback.
	/// </summary>
	private string textInput = "NAME";
	/// <summary>
	/// When true, keyboard results are stored in PlayerPrefs as-is instead of being reduced to a
	/// short name.
	/// </summary>
	private bool   isTwitterInput = false;
	/// <summary>
	/// Caller and method names for the login form, kept apart from targetMono because targetMono
	/// points at this controller while the form is open.
	/// </summary>
	private MonoBehaviour twCallBackMono;
	private string   twConfirmCallBack;
	private string   twCancelCallBack;
	/// <summary>
	/// The text display that receives the keyboard result in FixedUpdate.
	/// </summary>
	private SpriteText spText; 
	
	/// <summary>
	/// Request flag consumed by the next FixedUpdate, which opens the keyboard once and clears it.
	/// </summary>
	private bool openKeyBoard = false;
    private iPhoneKeyboard keyboard;  
	
	private static PopUpController instance = null;
	/// <summary>
	/// Builds and configures the prefab on first use, or again whenever prefabGO is null; ConfigAll
	/// must follow CreateInstance because it searches prefabGO's children.
	/// </summary>
	public static PopUpController GetInstance()
	{
		if (instance.prefabGO == null)
		{
			instance.CreateInstance();
			instance.ConfigAll();
		}
		
		return instance;
	}
	
	public override void Awake() 
	{
		 // Keeps one instance across scene loads; a duplicate destroys itself and returns before
		 // subscribing to any controller events.
		 if(instance == null)
        {
            instance = this;
            gameObject.name = GetType().ToString();
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
            return;
        }
		
		// Resolution-specific prefab names, assigned before base.Awake runs.
		prefab480 =  "POPUP_480";
		prefab960 =  "POPUP_960";
		prefab1024 = "POPUP_1024";
		
		base.Awake();
		
		RRXperiaController.xperiaNavigationChanged += OnChangeNavigation;
		RRXperiaController.xperiaPadOpened += OnGamePadOpen;
		RRXperiaController.xperiaPadClosed += OnGamePadClose;
		RRXperiaController.xperiaSelect += OnItemSelect;
		
		
		RRXperiaController.xperiaUpdate += OnXperiaUpdate;
	}
	
	public override void Start()
	{
	}
	
	/// <summary>
	/// Config all popup types.
	/// </summary>
	private void ConfigAll()
	{
		// Parents the prefab under this persistent object, hides it, then caches sections; BUTTONS
		// is located first because ConfigButtons and ConfigSingleInput search inside it.
		prefabGO.transform.parent = transform;
		
		//hide the popup on start
		prefabGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
		
		buttonGO		= Utils.FindChildByName(prefabGO, "BUTTONS");
		
		popupSmallGO 	= Utils.FindChildByName(prefabGO, "POPUP_SMALL"); 
		popupLargeGO	= Utils.FindChildByName(prefabGO, "POPUP_LARGE");
		popupInputGO 	= Utils.FindChildByName(prefabGO, "POPUP_SINGLE_INPUT");
		
		ConfigButtons();
		ConfigSingleInput();
		ConfigLargeOne();
		ConfigSmallOne();
	}
	
	/// <summary>
	/// Configs the buttons.
	/// </summary>
	private void ConfigButtons()
	{
		// Routes each shared button's click to a handler here by method name.
		GameObject btnGO = null;
		
		btnGO = Utils.FindChildByName(buttonGO, "BTN_CANCEL"); 
		GameObject goCancel = btnGO;
		cancelBTN = btnGO.GetComponent<UIButton>();
		cancelBTN.scriptWithMethodToInvoke = this;
		cancelBTN.methodToInvoke = "OnCancel";
		
		btnGO = Utils.FindChildByName(buttonGO, "BTN_CONFIRM"); 
		GameObject goConfirm = btnGO;
		confirmBTN = btnGO.GetComponent<UIButton>();
		confirmBTN.scriptWithMethodToInvoke = this;
		confirmBTN.methodToInvoke = "OnConfirm";
		
		btnGO = Utils.FindChildByName(buttonGO, "BTN_SMALL_CANCEL"); 
		GameObject goSmCancel = btnGO;
		smCancelBTN = btnGO.GetComponent<UIButton>();
		smCancelBTN.scriptWithMethodToInvoke = this;
		smCancelBTN.methodToInvoke = "OnSmallCancel";
		
		btnGO = Utils.FindChildByName(buttonGO, "BTN_SMALL_CONFIRM"); 
		GameObject goSmConfirm = btnGO;
		smConfirmBTN = btnGO.GetComponent<UIButton>();
		smConfirmBTN.scriptWithMethodToInvoke = this;
		smConfirmBTN.methodToInvoke = "OnSmallConfirm";
	
		btnGO = Utils.FindChildByName(buttonGO, "BTN_YES"); 
		GameObject goYes = btnGO;
		yesBTN = btnGO.GetComponent<UIButton>();
		yesBTN.scriptWithMethodToInvoke = this;
		yesBTN.methodToInvoke = "OnYes";
				
		btnGO = Utils.FindChildByName(buttonGO, "BTN_NO"); 
		GameObject goNo = btnGO;
		noBTN = btnGO.GetComponent<UIButton>();
		noBTN.scriptWithMethodToInvoke = this;
		noBTN.methodToInvoke = "OnNo";
		
		// Registers each button pair with the base navigation list, each pointing at its partner
		// and naming the handler that OnItemSelect later Invokes.
		AddNavButton(goCancel, null, goConfirm, null, null, "OnCancel");
		AddNavButton(goConfirm, goCancel, null, null, null, "OnConfirm");
		
		AddNavButton(goSmCancel, null, goSmConfirm, null, null, "OnSmallCancel");
		AddNavButton(goSmConfirm, goSmCancel, null, null, null, "OnSmallConfirm");
		
		AddNavButton(goNo, null, goYes, null, null, "OnNo");
		AddNavButton(goYes, goNo, null, null, null, "OnYes");	
	}
	
	/// <summary>
	/// Configs the single input.
	/// </summary>
	private void ConfigSingleInput()
	{
		GameObject aObj = null;
		
		// Clicking the input area only raises openKeyBoard; the keyboard itself opens in
		// FixedUpdate.
		aObj = Utils.FindChildByName(popupInputGO, "INPUT_AREA");
		GameObject goInput = aObj;
		inputArea = aObj.GetComponent<UIButton>();
		inputArea.scriptWithMethodToInvoke = this;
		inputArea.methodToInvoke = "OnEditName";
		
		aObj = Utils.FindChildByName(popupInputGO, "INPUT_TEXT");
		singleInputText = aObj.GetComponent<SpriteText>();
		 
		aObj = Utils.FindChildByName(popupInputGO, "TITLE_TEXT");
		singleTitleText = aObj.GetComponent<SpriteText>();
		
		GameObject goConfirm = Utils.FindChildByName(buttonGO, "BTN_CONFIRM");
		
		// Links the input area to the confirm button so gamepad navigation can move from one to
		// the other.
		AddNavButton(goInput, null, null, null, goConfirm, "OnEditName");		
	}

	/// <summary>
	/// Configs the large one.
	/// </summary>
	private void ConfigLargeOne()
	{
		GameObject aObj = null;
		
		// Only the background and close button are cached here; their click targets are set by
		// each Show call.
		aObj = Utils.FindChildByName(popupLargeGO, "BG_LAYER");
		lBGLayer = aObj.GetComponent<UIButton>();
		
		aObj = Utils.FindChildByName(popupLargeGO, "BTN_CLOSE");
		lCloseBtn = aObj.GetComponent<UIButton>();
		
		aObj = Utils.FindChildByName(popupLargeGO, "TITLE_TEXT");
		largeTitleText = aObj.GetComponent<SpriteText>();
		lTitlePos = largeTitleText.transform.position;
		
		aObj = Utils.FindChildByName(popupLargeGO, "BODY_TEXT");
		largeBodyText = aObj.GetComponent<SpriteText>();
		
	}
	
	/// <summary>
	/// Configs the small one.
	/// </summary>
	private void ConfigSmallOne()
	{
		GameObject aObj = null;
		
		aObj = Utils.FindChildByName(popupSmallGO, "BG_LAYER");
		sBGLayer = aObj.GetComponent<UIButton>();
		
		aObj = Utils.FindChildByName(popupSmallGO, "BTN_CLOSE");
		sCloseBtn = aObj.GetComponent<UIButton>();
		
		aObj = Utils.FindChildByName(popupSmallGO, "TITLE_TEXT");
		smallTitleText = aObj.GetComponent<SpriteText>();
		sTitlePos = smallTitleText.transform.position;
		
		aObj = Utils.FindChildByName(popupSmallGO, "BODY_TEXT");
		smallBodyText = aObj.GetComponent<SpriteText>();
	}
	
	/// <summary>
	/// Wires the login form's name, password and remember-me controls and sets the checkbox from
	/// the stored preference.
	/// </summary>
	private void ConfigTwitter()
	{
		GameObject aObj = null;
		
		aObj = Utils.FindChildByName(popupTwitterGO, "INPUT_NAME_AREA");
		userNameBTN = aObj.GetComponent<UIButton>();
		userNameBTN.scriptWithMethodToInvoke = this;
		userNameBTN.methodToInvoke = "OnNameOpen";
		
		aObj = Utils.FindChildByName(popupTwitterGO, "INPUT_PWD_AREA");
		pwdBTN = aObj.GetComponent<UIButton>();
		pwdBTN.scriptWithMethodToInvoke = this;
		pwdBTN.methodToInvoke = "OnPwdOpen";
		
		aObj = Utils.FindChildByName(popupTwitterGO, "NAME_INPUT_TEXT");
		userNameText = aObj.GetComponent<SpriteText>();
		
		aObj = Utils.FindChildByName(popupTwitterGO, "PWD_INPUT_TEXT");
		pwdText = aObj.GetComponent<SpriteText>();
		
		aObj = Utils.FindChildByName(popupTwitterGO, "CHECK_MARK");
		rememberInfo = aObj.GetComponent<UIStateToggleBtn>();
		rememberInfo.scriptWithMethodToInvoke = this;
		rememberInfo.methodToInvoke = "OnToggleMark";
		
		SyncToggleMark();
	}
	
	private void OnExitApp()
	{
        PlaySoundById(UISound.CONTINUE_SOUND);
		Application.Quit();
	}
	
	private void OnXperiaUpdate()
	{
		// While a popup is up and nothing is highlighted, picks a highlight on every controller
		// update.
		if (IsPopupActive() && currentNav == null)
		{
			FindNextNav();
		}
	}
	
	private void FindNextNav()
	{
		// Highlights the first entry in the navigation list whose owner has a SpriteRoot that is
		// not hidden, so the buttons hidden by the current Show call are skipped.
		foreach (UIButtonNavigation nav in navButtonList)
		{
			SpriteRoot sprite = nav.owner.GetComponent<SpriteRoot>();
			
			if ((sprite != null) && !sprite.IsHidden())
			{
				currentNav = nav;
				currentNav.owner.SendMessage("SetControlState", UIButton.CONTROL_STATE.OVER);
				break;
			}
		}
	}
	
	private void OnGamePadOpen()
	{
		// just for this popup
		if (navButtonList.Count > 0 && IsPopupActive())
		{
			FindNextNav();
		}
	}
	
	private void OnGamePadClose()
	{
		// Returns the highlighted button to UP but keeps currentNav, so OnChangeNavigation can
		// continue from it.
		if (navButtonList.Count > 0 && currentNav != null && IsPopupActive())
		{
			currentNav.owner.SendMessage("SetControlState", UIButton.CONTROL_STATE.UP);
		}
	}
	
	private void OnItemSelect()
	{
		if (IsPopupActive())
		{
			print("OnItemSelect-> " + currentPopUp);
			
			// Info popups show no navigation buttons, so select always closes them via OnDone;
			// other popups Invoke the highlighted button's handler by name after 0.2 seconds.
			if (currentPopUp == PopupType.InfoPopup)
			{
				Invoke("OnDone", 0.2f);
			}
			else if (currentNav != null)
			{
    			Invoke(currentNav.callBack, 0.2f);		
			}
		}
	}
	
	private void OnChangeNavigation(XperiaNavDirection direction)
	{
		// just for this popup
		if (navButtonList.Count > 0 && currentNav != null && IsPopupActive())
		{
			// Asks the base class for the neighbour in that direction; if there is none the
			// highlight stays where it is.
			UIButtonNavigation newNav = GetNavigationObject(currentNav.owner, direction);
			
			if (newNav != null)
			{
				currentNav.owner.SendMessage("SetControlState", UIButton.CONTROL_STATE.UP);
				currentNav = newNav;
				currentNav.owner.SendMessage("SetControlState", UIButton.CONTROL_STATE.OVER);
			}
			else
			{
				print("OnChangeNavigation -> " + direction + " no Nav!");
			}
		}
	}
	
    public void HidePopup()
	{
		// Hides the prefab without clearing isActive or calling back.
		prefabGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
	}
	
    public void ShowSmallInfoPopup(string txtMsg, string title, MonoBehaviour callBackMono, string onDone, bool onlyClose = false)
	{
		// Order matters in every Show call: the whole prefab is unhidden first, then the button
		// group and unused sections are hidden, and reversing this would leave every part visible.
		isActive = true;
		
		smallBodyText.Text   = txtMsg.ToUpper();
		smallTitleText.Text  = title.ToUpper();
		tragetDone  = onDone;
		targetMono	= callBackMono;
		
		prefabGO.BroadcastMessage("Hide", false, SendMessageOptions.DontRequireReceiver);
		
		buttonGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
		
		popupInputGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);	 	
		popupSmallGO.BroadcastMessage("Hide", false, SendMessageOptions.DontRequireReceiver);	
		popupLargeGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);	
		
		// With onlyClose false a tap on the background also closes via OnDone; with true the
		// background does nothing and only the close button closes the popup.
		if(!onlyClose)
		{
			sBGLayer.scriptWithMethodToInvoke = this;
			sBGLayer.methodToInvoke 		  = "OnDone";
		}
		else
		{
			sBGLayer.methodToInvoke 		  = "";
		}
		
		currentPopUp = PopupType.InfoPopup;

		//explicitly set event
		sCloseBtn.scriptWithMethodToInvoke = this;
		sCloseBtn.methodToInvoke = "OnDone";
	}
	
	public void ShowSmallConfirmPopup(string txtMsg, string title, MonoBehaviour callBackMono, string onConfirm, string onCancel)
	{
		isActive = true;
		
		sTitleXOffset = 0f;
		
		smallBodyText.Text     = txtMsg.ToUpper(); 
		smallTitleText.Text    = title.ToUpper();
		targetMono = callBackMono;
		targetConfirmFunc	= onConfirm;
		targetCancelFunc    = onCancel;
		
		currentPopUp = PopupType.QueryPopUp;
		sBGLayer.methodToInvoke = "";
	
		prefabGO.BroadcastMessage("Hide", false, SendMessageOptions.DontRequireReceiver);
		
		buttonGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
		
		popupInputGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);	 	
		popupSmallGO.BroadcastMessage("Hide", false, SendMessageOptions.DontRequireReceiver);	
		popupLargeGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
		
		// The close button is hidden again after the section unhide, and only the small confirm
		// and cancel buttons are shown.
		sCloseBtn.SendMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
		smConfirmBTN.SendMessage("Hide", false, SendMessageOptions.DontRequireReceiver);
		smCancelBTN.SendMessage("Hide", false, SendMessageOptions.DontRequireReceiver);
		
		// With the keypad visible, both buttons are reset to UP to clear any stale highlight, then
		// FindNextNav highlights the first visible one.
		if (RRXperiaController.KeypadVisible)
		{
			smConfirmBTN.SendMessage("SetControlState", UIButton.CONTROL_STATE.UP, SendMessageOptions.DontRequireReceiver);
			smCancelBTN.SendMessage("SetControlState", UIButton.CONTROL_STATE.UP, SendMessageOptions.DontRequireReceiver);
			
			FindNextNav();
		}
	}
	
	/// <summary>
	/// Large info popup; callBackMono and onDone may be null, and OnDone then only closes.
	/// </summary>
	public void ShowLargeInfoPopup(string txtMsg, string title, MonoBehaviour callBackMono = null, string onDone = null)
	{
		isActive = true;
		
		largeBodyText.Text   = txtMsg.ToUpper();
		largeTitleText.Text  = title.ToUpper();
		tragetDone 	= onDone;
		targetMono	= callBackMono;
		
		prefabGO.BroadcastMessage("Hide", false, SendMessageOptions.DontRequireReceiver);
		buttonGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
		
		popupInputGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);	 	
		popupSmallGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);	
		popupLargeGO.BroadcastMessage("Hide", false, SendMessageOptions.DontRequireReceiver);
		
		currentPopUp = PopupType.InfoPopup;
		
		// Both the background and the close button dismiss this popup through OnDone.
		lBGLayer.scriptWithMethodToInvoke = this;
		lBGLayer.methodToInvoke 		  = "OnDone";

		lCloseBtn.scriptWithMethodToInvoke = this;
		lCloseBtn.methodToInvoke 		  = "OnDone";
	}
	
	public void ShowLargeConfirmPopup(string txtMsg, string title, MonoBehaviour callBackMono, string onConfirm, string onCancel)
	{
		isActive = true;
		
		lTitleXOffset = 0f;
		
		largeBodyText.Text   = txtMsg.ToUpper();
		largeTitleText.Text  =  title.ToUpper();
		targetMono = callBackMono;
		targetConfirmFunc	= onConfirm;
		targetCancelFunc    = onCancel;
		
		currentPopUp = PopupType.QueryPopUp;
		// Background taps are disabled so only the confirm and cancel buttons can close a query.
		lBGLayer.methodToInvoke = "";
        
		prefabGO.BroadcastMessage("Hide", false, SendMessageOptions.DontRequireReceiver);	
		buttonGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
		
		popupInputGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);	 	
		popupSmallGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);	
		popupLargeGO.BroadcastMessage("Hide", false, SendMessageOptions.DontRequireReceiver);
		
		lCloseBtn.SendMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
		cancelBTN.SendMessage("Hide", false, SendMessageOptions.DontRequireReceiver);
		confirmBTN.SendMessage("Hide", false, SendMessageOptions.DontRequireReceiver);
		
		if (RRXperiaController.KeypadVisible)
		{
			cancelBTN.SendMessage("SetControlState", UIButton.CONTROL_STATE.UP, SendMessageOptions.DontRequireReceiver);
			confirmBTN.SendMessage("SetControlState", UIButton.CONTROL_STATE.UP, SendMessageOptions.DontRequireReceiver);
			
			FindNextNav();
		}
	}
	
	public void ShowLargeYesNoPopup(string txtMsg, string title, MonoBehaviour callBackMono, string onYes, string onNo)
	{
		isActive = true;
		
		lTitleXOffset = 0f;
		
		largeBodyText.Text   = txtMsg.ToUpper();
		largeTitleText.Text  =  title.ToUpper();
		targetMono = callBackMono;
		targetYesFunc    	= onYes;
		targetNoFunc    	= onNo;
		
        currentPopUp = PopupType.QueryPopUp;
		// Yes and no use their own target fields, which OnYes and OnNo send without an argument.
		lBGLayer.methodToInvoke = "";
        
		prefabGO.BroadcastMessage("Hide", false, SendMessageOptions.DontRequireReceiver);	
		buttonGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
		
		popupInputGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);	 	
		popupSmallGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);	
		popupLargeGO.BroadcastMessage("Hide", false, SendMessageOptions.DontRequireReceiver);
		
		lCloseBtn.SendMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
		yesBTN.SendMessage("Hide", false, SendMessageOptions.DontRequireReceiver);
		noBTN.SendMessage("Hide", false, SendMessageOptions.DontRequireReceiver);
		
		if (RRXperiaController.KeypadVisible)
		{
			yesBTN.SendMessage("SetControlState", UIButton.CONTROL_STATE.UP, SendMessageOptions.DontRequireReceiver);
			noBTN.SendMessage("SetControlState", UIButton.CONTROL_STATE.UP, SendMessageOptions.DontRequireReceiver);	
			
			FindNextNav();
		}
	}
	
	public void ShowTwitterLogIn(MonoBehaviour callBackMono, string onConfirm, string onCancel)
	{
		isTwitterInput = true;
		// Pre-fills the form from stored preferences, falling back to NAME and PASSWORD, and
		// requests the keyboard for the name field straight away.
		string name = PlayerPrefs.GetString(CONST.KEY_TWITTER_NAME, "NAME");
		string pwd  = PlayerPrefs.GetString(CONST.KEY_TWITTER_PWD, "PASSWORD");
		
		openKeyBoard = true;
		spText = userNameText;
		
		textInput = name;
		
		userNameText.Text  = name.ToUpper();
		pwdText.Text 	 = pwd.ToUpper();
		
		twCallBackMono 		= callBackMono;
		twConfirmCallBack   = onConfirm;
		twCancelCallBack  	= onCancel;
		
		// Points the shared confirm and cancel buttons at this controller so OnConfirm and
		// OnCancel run the Twitter handlers, which then call the outer caller.
		targetMono          = this;
		targetConfirmFunc	= "OnTwitterConfirm";
		targetCancelFunc    = "OnTwitterCancel";
		
		prefabGO.BroadcastMessage("Hide", false, SendMessageOptions.DontRequireReceiver);
		
		buttonGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
		
		popupInputGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);	 	
		popupSmallGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);	
		popupLargeGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
		
		// Shows the large confirm and cancel buttons while every section group stays hidden.
		lCloseBtn.SendMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
		cancelBTN.SendMessage("Hide", false, SendMessageOptions.DontRequireReceiver);
		confirmBTN.SendMessage("Hide", false, SendMessageOptions.DontRequireReceiver);
		
	}
	
	private void OnNameOpen()
	{
		PlaySoundById(UISound.CLICK_SOUND);
		// Reseeds the keyboard with the stored name rather than the displayed upper-cased text and
		// directs the result to the name field.
		textInput = PlayerPrefs.GetString(CONST.KEY_TWITTER_NAME, "NAME");
		spText = userNameText;
		userNameText.Text = textInput.ToUpper();
		openKeyBoard = true;
	}
	
	private void OnPwdOpen()
	{
		PlaySoundById(UISound.CLICK_SOUND);
		// Same as OnNameOpen but for the password key and field.
		textInput = PlayerPrefs.GetString(CONST.KEY_TWITTER_PWD, "PASSWORD");
		spText = pwdText;
		pwdText.Text = textInput.ToUpper();
		openKeyBoard = true;
	}
	
	private void OnToggleMark()
	{
		PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
		// Flips the stored flag, which defaults to 1: a stored 0 becomes 1 and any other value
		// becomes 0, then the checkbox is refreshed.
		int isRememberMe = PlayerPrefs.GetInt(CONST.KEY_REMEMBER_TWITTER_INFO, 1);
		isRememberMe = (isRememberMe == 0)? 1 : 0;
		PlayerPrefs.SetInt(CONST.KEY_REMEMBER_TWITTER_INFO, isRememberMe);
		SyncToggleMark();
	}
	
	private void SyncToggleMark()
	{
		int isRememberMe = PlayerPrefs.GetInt(CONST.KEY_REMEMBER_TWITTER_INFO, 1);
		
		// Only a stored 1 shows ON, so a key that was never set displays ON.
		if (isRememberMe == 1)
		{
			rememberInfo.SetToggleState("ON");
		}
		else
		{
			rememberInfo.SetToggleState("OFF");
		}
	}
	
	private void OnTwitterConfirm()
	{
		PlaySoundById(UISound.CLICK_SOUND);
		// close popup
		prefabGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
		if (twCallBackMono != null && twConfirmCallBack != null)
		{
			// Stored values win, and the upper-cased on-screen text is only a fallback; the caller
			// gets one string joined by a comma, such as "bob,x" for name "bob" and password "x".
			string name = PlayerPrefs.GetString(CONST.KEY_TWITTER_NAME, userNameText.Text);
			string pwd  = PlayerPrefs.GetString(CONST.KEY_TWITTER_PWD,  pwdText.Text);
			twCallBackMono.SendMessage(twConfirmCallBack, name + "," + pwd);	
		}
	}
	
	private void OnTwitterCancel()
	{
		PlaySoundById(UISound.CLICK_SOUND);
		// close popup
		prefabGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
		if (twCallBackMono != null && twCancelCallBack != null)
		{
			twCallBackMono.SendMessage(twCancelCallBack);	
		}
	}
	
	/// <summary>
	/// Takes the name of the user, now cancel is optional
	/// </summary>
	public void TakeUserName(string txtMsg, MonoBehaviour callBackMono, string yesCallBack, string cancelCallBack, bool hideCancel = false)
	{
		// Opens the single-line entry seeded with the upper-cased txtMsg; the keyboard opens on
		// the next FixedUpdate.
		isActive = true;
		isTwitterInput = false;
		
		textInput = txtMsg.ToUpper();
		openKeyBoard = true;
		
		singleInputText.Text    = textInput.ToUpper();
		spText = singleInputText;
	
		targetMono = callBackMono;
		targetConfirmFunc   = yesCallBack;
		targetCancelFunc    = cancelCallBack;
		
		currentPopUp = PopupType.InputPopup;
        
		prefabGO.BroadcastMessage("Hide", false, SendMessageOptions.DontRequireReceiver);	
		
		buttonGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
		
		popupInputGO.BroadcastMessage("Hide", false, SendMessageOptions.DontRequireReceiver);	 	
		popupSmallGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);	
		popupLargeGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);	
	 
		// Cancel is shown first and hidden again only when hideCancel is true, so by default both
		// buttons appear.
		cancelBTN.SendMessage("Hide", false, SendMessageOptions.DontRequireReceiver);
		confirmBTN.SendMessage("Hide", false, SendMessageOptions.DontRequireReceiver);
		
		if (hideCancel)
		{
			cancelBTN.SendMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
		}
		
		if (RRXperiaController.KeypadVisible)
		{
			FindNextNav();
		}
	}
	
	private void OnEditName()
	{
			// Reopens the keyboard seeded with the current textInput.
			openKeyBoard = true;
	}
	
	private void MakePopupActive()
	{
		isActive = true;
	}
	
	public bool IsPopupActive()
	{
		return isActive;
	}
	
    public void OnDone()
	{
		// Closes an info popup, resets both title offsets and calls tragetDone on the target
		// without an argument.
		isActive = false;
		sTitleXOffset = 0f;
		lTitleXOffset = 0f;
		PlaySoundById(UISound.CLICK_SOUND);
		prefabGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
		if (targetMono != null && tragetDone != null)
		{
			targetMono.SendMessage(tragetDone);
		}
	}
	
	private void OnConfirm()
	{
		isActive = false;
		PlaySoundById(UISound.CLICK_SOUND);
		prefabGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
		if (targetMono != null && targetConfirmFunc != null)
		{
			// Passes textInput with the confirm callback, which carries the entered name from
			// TakeUserName.
			targetMono.SendMessage(targetConfirmFunc, textInput);
		}
	}
	
	private void OnCancel()
	{
		isActive = false;
        PlaySoundById(UISound.CLICK_SOUND);
		prefabGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
		if (targetMono != null && targetCancelFunc != null)
		{
			targetMono.SendMessage(targetCancelFunc);
		}
	}
	
	private void OnYes()
	{
		isActive = false;
		prefabGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
		if (targetMono != null && targetYesFunc != null)
		{
			// Yes closes and calls back without the click sound the other handlers play.
			targetMono.SendMessage(targetYesFunc);
		}
	}
	
	private void OnNo()
	{
		isActive = false;
        PlaySoundById(UISound.CLICK_SOUND);
		prefabGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
		if (targetMono != null && targetNoFunc != null)
		{
			targetMono.SendMessage(targetNoFunc);
		}
	}
	
	private void OnSmallCancel()
	{
		isActive = false;
        PlaySoundById(UISound.CLICK_SOUND);
		prefabGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
		if (targetMono != null && targetCancelFunc != null)
		{
			targetMono.SendMessage(targetCancelFunc);
		}
	}
	
	private void OnSmallConfirm()
	{
		isActive = false;
		PlaySoundById(UISound.CLICK_SOUND);
		prefabGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
		if (targetMono != null && targetConfirmFunc != null)
		{
			// Unlike OnConfirm, the small confirm passes no argument.
			targetMono.SendMessage(targetConfirmFunc);
		}
	}
  
    public void FixedUpdate()
    {		    
        //openKeyBoard
		if (openKeyBoard)
		{
			openKeyBoard = false;
        	keyboard = iPhoneKeyboard.Open(textInput, iPhoneKeyboardType.ASCIICapable);
		}
		
		// Once the keyboard reports done, its text is processed exactly once, because the handle
		// is cleared below.
		if (keyboard != null && keyboard.done)
		{
            textInput = keyboard.text;
            // Password input is kept out of the log.
            if (spText != pwdText)
            {
                print("Keyboard Text: " + textInput);
            }
			if (!isTwitterInput)
			{
			    string validName = string.Empty;
				
			    // Non-login input is split on runs of non-word characters and the pieces are
			    // rejoined, leaving only letters, digits and underscores: "Bob Smith!" gives
			    // "BobSmith".
			    string[] words = Regex.Split(textInput, @"\W+" );

			    foreach (string word in words) 
			    {
			        print (word);
			        if(word.Length > 0)
			        {
			           validName += word;
			        }
			    }
			
			    // The joined name is cut to 14 characters: "Alexander the Great" becomes
			    // "AlexandertheGreat" (17) and then "AlexandertheGr".
			    if(validName.Length > 14)
			    {
			        textInput = validName.Substring(0, 14);
			    }
			    else
			    {
			        textInput = validName;
			  	}
			}
			else
			{
				// Login input is stored unchanged under the key for whichever field spText points
				// at.
				if (spText == userNameText)
				{
					PlayerPrefs.SetString(CONST.KEY_TWITTER_NAME, textInput);
				}
				else
				{
					PlayerPrefs.SetString(CONST.KEY_TWITTER_PWD, textInput);
				}
			}
			keyboard = null;
			
            // The display shows the result upper-cased, while textInput keeps the original case
            // for OnConfirm.
            spText.Text = textInput.ToUpper();
		}
	}
}
