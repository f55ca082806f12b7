/*
 * Turns touch, tilt, keypad and game-controller input into steering, push and trick commands on
 * the SkatingEngine held in gScript, and manages the HUD objects those controls live on. Init
 * loads and wires the HUD prefab, reads saved preferences and leaves the HUD hidden behind the
 * cinematic until StartGame reveals it. update_UI is the entry point for input handling: depending
 * on MODE and CONST.GAME_STATE it hands off to the edit-mode handler, the virtual joystick path,
 * or the keypad/controller path. Those paths share stickOrigin, inputPos, isStickTouched,
 * currentFingerId and activeButton. ChangeUIMode must run before normal-mode touches are filtered,
 * because it builds ButtonUIBlock and forces update_UI to re-read the saved stick offsets.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkatingGUIHandler : MonoBehaviour
{
	/// <summary>
	/// Engine that receives every input result: direction flags, pressures, vRot and the
	/// apply_button calls.
	/// </summary>
	public SkatingEngine gScript;
	public SkatingEditModeHandler editModeHandler;
	/// <summary>
	/// Screen position of the finger that currently owns the stick; it keeps its last value after
	/// that finger lifts.
	/// </summary>
	private Vector3 inputPos;
	
	/// <summary>
	/// Compared against CONST.NORMAL_MODE and CONST.EDIT_MODE to choose between normal play input
	/// and layout editing.
	/// </summary>
	public bool MODE = CONST.NORMAL_MODE;
	private Vector3 stickPosition = Vector3.zero;
	
	/// <summary>
	/// Screen rectangle where touches may not claim the stick. Init scales it by CONST.WIDTH_RATIO
	/// and CONST.HEIGHT_RATIO.
	/// </summary>
	private Rect UpperUI = new Rect(0, 405, 827, 100);
	/// <summary>
	/// Screen rectangle covering the action-button side. ChangeUIMode places it by playing hand,
	/// and touches that start inside it never claim the stick.
	/// </summary>
	private Rect ButtonUIBlock;

	private Transform stick, stickBase;
	private bool isStick = false;
	
	/// <summary>
	/// World-space centre the stick is measured from. update_UI, reset_stick and the recentering
	/// branch move it as the stick base moves.
	/// </summary>
	private Vector3 stickOrigin;
	/// <summary>
	/// Halves the keypad steering angle whenever the full-scale analog axis is not in use.
	/// </summary>
	private float XP_XTRA_STEERING_FACTOR = 0.5f;
	
	/// <summary>
	/// Lets only one on-screen action button act at a time: a press claims it only while it is
	/// NotActive, and only the owning button releases it.
	/// </summary>
	public ButtonInput activeButton = ButtonInput.NotActive;
	private bool[] actionButton = new bool[4];
	
	public static GameObject UI_ELEMENTS_GO;
	public static GameObject UI_TEXT_GO;
	public static GameObject CINEMATIC_GO;
	private bool isStickLock = false;
	/// <summary>
	/// Stick travel radius in world units, clamped against in UpdateUIForNormalMode. Init replaces
	/// it with the iPad or iPhone constant according to screen width.
	/// </summary>
	private float sRadius = 68;

	private bool isTouched = false;
	
	private bool uiInitialized = false;
	private bool isStickTouched = false;
				
	private GUI_INFO stickBaseGuiInfo;
	private GUI_INFO stickGuiInfo;
		
	private UIButton grabBTN;
	private UIButton grindBTN;
	private UIButton kickBTN;
	private UIButton ollieBTN;
	private UIButton stickBTN;
	private UIButton stickBaseBTN;
	

	/// <summary>
	/// Finger id that owns the stick, or -1 if none. It is static, so every instance shares one
	/// owner.
	/// </summary>
	private static int currentFingerId = -1;
	
	public static SkatingGUIHandler INSTANCE;
	private SkatingInGameOption ingameOption;
	
	/// <summary>
	/// Public flag that tracks whether show_UI_pad or hide_UI_pad ran last.
	/// </summary>
	public static bool UIPAD_VISIBLE = true;


	/// <summary>
	/// Must run before update_UI and the button handlers, because every UIButton reference and
	/// GUI_INFO used later is filled in here. It also resets the public p1–p4 hold flags.
	/// </summary>
	public void Init ()
	{
		INSTANCE = this;
		p1 = false;
		p2 = false;
		p3 = false;
		p4 = false;
		isStick = false;
		GameObject go = null;
		
		#region load_UI_elements
		// CONST.GAME_UI selects among four HUD prefab pairs. Any other value falls through to the
		// "other" pair, so a prefab is always loaded.
		if (CONST.GAME_UI == UIType.UIIphone)
			{
				UI_ELEMENTS_GO = Instantiate(Resources.Load("Prefabs/UI/UI_elements_480")) as GameObject;
				UI_TEXT_GO = Instantiate(Resources.Load("Prefabs/UI/UI_text_480")) as GameObject;
			}
			else if (CONST.GAME_UI == UIType.UIRetina)
			{
				UI_ELEMENTS_GO = Instantiate(Resources.Load("Prefabs/UI/UI_elements_960")) as GameObject;
				UI_TEXT_GO = Instantiate(Resources.Load("Prefabs/UI/UI_text_960")) as GameObject;
			}
			else if (CONST.GAME_UI == UIType.UIIpad)
			{
				UI_ELEMENTS_GO = Instantiate(Resources.Load("Prefabs/UI/UI_elements_1024")) as GameObject;
				UI_TEXT_GO = Instantiate(Resources.Load("Prefabs/UI/UI_text_1024")) as GameObject;
			}
			else 
			{
				UI_ELEMENTS_GO = Instantiate(Resources.Load("Prefabs/UI/UI_elements_other")) as GameObject;
				UI_TEXT_GO = Instantiate(Resources.Load("Prefabs/UI/UI_text_other")) as GameObject;				
			}
			
			UI_ELEMENTS_GO.name = "RR_UI_ELEMENTS";
			UI_TEXT_GO.name = "RR_UI_TEXT";
			
			
			// Only x is scaled by DELTA_RATIO; y and z stay at 1.
			UI_TEXT_GO.transform.localScale = new Vector3(CONST.DELTA_RATIO,1,1);
			UI_ELEMENTS_GO.transform.localScale = new Vector3(CONST.DELTA_RATIO,1,1);
			
			
			/* Link UI  */
			
			CINEMATIC_GO = Utils.FindChildByName(UI_ELEMENTS_GO,"CINEMATIC");
			RRDebug.Log(CINEMATIC_GO.name);
			
			
			#endregion
		#region link image
		
			//config the steering 
	
			stick = Utils.FindChildByName(UI_ELEMENTS_GO,"UI_analog_stick").transform;
			stickBase = Utils.FindChildByName(UI_ELEMENTS_GO,"UI_analog_stick_base").transform;
		
			
			
			// centerPos starts at zero and gets its real value on the first update_UI call, once
			// offsets are cleared.
			stickBaseGuiInfo = new GUI_INFO();
            stickBaseGuiInfo.element = stickBase.GetComponent<UIButton>();
			stickBaseGuiInfo.centerPos = new Vector3(0, 0, 0);

			stickBaseGuiInfo.element.scriptWithMethodToInvoke = this;
			stickBaseGuiInfo.element.methodToInvoke = "stickBaseButtonPressed";
			stickBaseGuiInfo.element.AddInputDelegate(stickBaseButtonDelegate);
			
			stickGuiInfo = new GUI_INFO();		
            stickGuiInfo.element = stick.GetComponent<UIButton>();
			stickGuiInfo.centerPos = new Vector3(0, 0, 0);
			
			stickGuiInfo.element.scriptWithMethodToInvoke = this;
			stickGuiInfo.element.methodToInvoke = "stickButtonPressed";	
			stickGuiInfo.element.AddInputDelegate(stickButtonDelegate);		
			
			stickBTN = stick.gameObject.GetComponent<UIButton>();
			stickBaseBTN = stickBase.gameObject.GetComponent<UIButton>();
			
			
			//config the action buttons
			go = Utils.FindChildByName(UI_ELEMENTS_GO,"UI_hud_grab");
			grabBTN = go.GetComponent<UIButton>();
			
			go = Utils.FindChildByName(UI_ELEMENTS_GO,"UI_hud_grind");
			grindBTN = go.GetComponent<UIButton>();
			
			go = Utils.FindChildByName(UI_ELEMENTS_GO,"UI_hud_kick");
			kickBTN = go.GetComponent<UIButton>();
			
			go = Utils.FindChildByName(UI_ELEMENTS_GO,"UI_hud_ollie");
			ollieBTN = go.GetComponent<UIButton>();
			
			grindBTN.AddInputDelegate(grindButtonDelegate);
			grabBTN.AddInputDelegate(grabButtonDelegate);
			kickBTN.AddInputDelegate(kcikButtonDelegate);
			ollieBTN.AddInputDelegate(ollieButtonDelegate);	
			
			
			//Pause Button [UI_timer_hud]
			
			go = Utils.FindChildByName(UI_ELEMENTS_GO,"UI_timer_hud");
			UIButton pauseBtn = go.GetComponent<UIButton>();
			pauseBtn.scriptWithMethodToInvoke = this;
			pauseBtn.methodToInvoke = "pasue_game";
			
			
			// These preference reads come after the button lookups above, because set_opacity
			// colours those buttons.
			sync_stick_lock();

			OpacityLevel opVal = (OpacityLevel)PlayerPrefs.GetInt(CONST.KEY_UI_OPACITY, 3);
			set_opacity(opVal);

			SteeringSystem stype = (SteeringSystem) PlayerPrefs.GetInt(CONST.KEY_STEERING_MODE,0);
			
			CONST.STERRING_TYPE = stype;
			
			// STEERING_VALUE shrinks as the stored truck level rises. With the default level 2 it
			// is 5/3 ≈ 1.67 times STEERING_FACTOR; with level 0 it is 5 times. Every steering
			// angle in this class is multiplied by it.
			CONST.STEERING_VALUE = 5.0f/(PlayerPrefs.GetInt(CONST.KEY_TRUCKS_TYPE,2) +1) * CONST.STEERING_FACTOR;
			  
			RRDebug.Log("CONST.STEERING_VALUE-> "+ CONST.STEERING_VALUE);
			
						
			
			if (CONST.GAME_MODE != GameMode.Career)
			{
				//hide pickup item 
				hide_pickup_item();		
			}
			
			
			// UpperUI is authored in base-resolution units, so it is scaled in place. This scaling
			// must happen only once per instance.
			UpperUI.x *= CONST.WIDTH_RATIO;
			UpperUI.y *= CONST.HEIGHT_RATIO;
			UpperUI.width *= CONST.WIDTH_RATIO;
			UpperUI.height *= CONST.HEIGHT_RATIO;
			
			editModeHandler = gameObject.AddComponent(typeof(SkatingEditModeHandler)) as SkatingEditModeHandler;
			editModeHandler.InitializeEditMode();

		  #endregion	
			
			// Screens wider than 854 pixels use the larger iPad stick radius.
			if(Screen.width > 854)
				sRadius = CONST.IPAD_STICK_RADIUS;
			else sRadius = CONST.IPHONE_STICK_RADIUS;
			
			// Local Data 
			Dictionary<string, string> localData = new Dictionary<string, string>();
			// Each analytics event sends one attribute. Every event gets a fresh dictionary, so no
			// keys carry over between events.
			localData.Add ("Orientation", SkatingEditModeHandler.GetHandSettings().ToString ());
			LocalyticsAndroid.tagEventWithAttributes ("ControlsOrientation", localData);
			
			localData = new Dictionary<string, string>();
			localData.Add ("ControlsOpacity", opVal.ToString ());
			LocalyticsAndroid.tagEventWithAttributes ("ControlsButtonsOpacity", localData);
			
			TruckLevel truckType = (TruckLevel)PlayerPrefs.GetInt(CONST.KEY_TRUCKS_TYPE, 2);
			localData = new Dictionary<string, string>();
			localData.Add ("Settings", truckType.ToString ());
			LocalyticsAndroid.tagEventWithAttributes ("TrucksSettings", localData);
			
			localData = new Dictionary<string, string>();
			localData.Add ("Mode", stype.ToString ());
			LocalyticsAndroid.tagEventWithAttributes ("SteeringMode", localData);
			
			// The stored layout index is zero-based and is reported one-based: index 0 becomes
			// "LAYOUT_1".
			string layout = "LAYOUT_" + (PlayerPrefs.GetInt(CONST.KEY_UI_LAYOUT, 0) + 1);
			
			localData = new Dictionary<string, string>();
			localData.Add ("Layout", layout);
			LocalyticsAndroid.tagEventWithAttributes ("ControlsLayout", localData);
			
			// Hides all HUD elements and text but shows the cinematic group. StartGame reverses
			// this.
			UI_ELEMENTS_GO.BroadcastMessage("Hide",true,SendMessageOptions.DontRequireReceiver);
			UI_TEXT_GO.BroadcastMessage("Hide",true,SendMessageOptions.DontRequireReceiver);	
			CINEMATIC_GO.BroadcastMessage("Hide",false,SendMessageOptions.DontRequireReceiver);	
			
			// Leaves the four pickup-item toggles visible but not clickable.
			disabe_input();
	}
	
	
	
	
	void Start ()
	{
		// Removes every LoadingScreenHandler object in the scene once this component starts.
		LoadingScreenHandler[] toDestroy = (LoadingScreenHandler[])FindObjectsOfType(typeof(LoadingScreenHandler));
		foreach (LoadingScreenHandler child in toDestroy)
		{
			// ...destroy it.
			Destroy(child.gameObject);
		}
	}
	
	/// <summary>
	/// Pause, device menu and device back all go to pasue_game. That method either opens the option
	/// screen or resumes, depending on the current state.
	/// </summary>
	void OnEnable()
	{
			RRXperiaController.xperiaPause += pasue_game;
			RRXperiaController.xperiaResume += resume_game;	
			RRXperiaController.xperiaPadOpened += OnGamePadOpen;	
			RRXperiaController.xperiaPadClosed += OnGamePadClose;	
			 
			RRXperiaController.xperiaDeviceMenu += pasue_game;	
			RRXperiaController.xperiaDeviceBack += pasue_game;	
	}
	
	/// <summary>
	/// Also removes the xperiaReturn and xperiaDeviceMenu → resume_game subscriptions that
	/// pasue_game adds while the option screen is open.
	/// </summary>
	void OnDisable()
	{
			RRXperiaController.xperiaPause -= pasue_game;
			RRXperiaController.xperiaResume -= resume_game;		
			RRXperiaController.xperiaPadOpened -= OnGamePadOpen;		
			RRXperiaController.xperiaPadClosed -= OnGamePadClose;		
			
			RRXperiaController.xperiaDeviceMenu -= pasue_game;		
			RRXperiaController.xperiaDeviceBack -= pasue_game;	
			RRXperiaController.xperiaReturn -= resume_game;
			RRXperiaController.xperiaDeviceMenu -= resume_game;
	}

	private void OnGamePadOpen(){
				
		hide_UI_pad();
	}
	
	private void OnGamePadClose(){
		
		show_UI_pad();
	}


	/// <summary>
	/// Shows the HUD, destroys the cinematic object and starts scoring. If the keypad is already
	/// visible, the touch pad is hidden again right away.
	/// </summary>
	public void StartGame() {
	   
		UI_ELEMENTS_GO.BroadcastMessage("Hide",false,SendMessageOptions.DontRequireReceiver);
		UI_TEXT_GO.BroadcastMessage("Hide",false,SendMessageOptions.DontRequireReceiver);
		
		Destroy (CINEMATIC_GO);
		SkatingScoreHandler.INSTANCE.StartGame();
		
		if(RRXperiaController.KeypadVisible)
			hide_UI_pad();

	}
	
	// buttons
	
	public bool p1 = false;
    public bool p2 = false;
    public bool p3 = false;
    public bool p4 = false;
	
	
	
		/// <summary>
		/// The four action-button handlers share one pattern. PRESS claims activeButton only when
		/// it is free and fires the action once. NO_CHANGE or DRAG fires it again on each event
		/// while the button still owns it. RELEASE, RELEASE_OFF, TAP or MOVE_OFF frees it, but only
		/// if this button is the owner.
		/// </summary>
		private void grindButtonDelegate(ref POINTER_INFO ptr)
		{
			if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS && activeButton == ButtonInput.NotActive) {
				activeButton = ButtonInput.GrindButton;
				gScript.apply_button1();	
			}

			// Holding the button fires apply_button1 on every NO_CHANGE or DRAG event, not just
			// once.
			if ((ptr.evt == POINTER_INFO.INPUT_EVENT.NO_CHANGE || ptr.evt == POINTER_INFO.INPUT_EVENT.DRAG) 
			    &&  activeButton == ButtonInput.GrindButton) {				
				gScript.apply_button1();
			}
			
			// The ownership check means releasing one button cannot free another button's claim.
			if(ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE ||ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF
			   ||ptr.evt == POINTER_INFO.INPUT_EVENT.TAP || ptr.evt == POINTER_INFO.INPUT_EVENT.MOVE_OFF){
				if(activeButton == ButtonInput.GrindButton)
					activeButton = ButtonInput.NotActive;
			}
				
		}
		
	
		private void grabButtonDelegate(ref POINTER_INFO ptr)
		{		
			// Unlike the other buttons, grab cannot be claimed while myStat is "bail". A hold that
			// started before the bail keeps repeating.
			if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS && activeButton == ButtonInput.NotActive && gScript.myStat != "bail") {
				activeButton = ButtonInput.GrabButton;
				gScript.apply_button2();	
			}
	
			if ((ptr.evt == POINTER_INFO.INPUT_EVENT.NO_CHANGE  ||ptr.evt == POINTER_INFO.INPUT_EVENT.DRAG) &&  
			    activeButton ==ButtonInput.GrabButton) {				
				gScript.apply_button2();
			}
			
			if(ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE ||ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF
			   ||ptr.evt == POINTER_INFO.INPUT_EVENT.TAP || ptr.evt == POINTER_INFO.INPUT_EVENT.MOVE_OFF){
				if(activeButton == ButtonInput.GrabButton)
					activeButton = ButtonInput.NotActive;
			}
			
		}
	
	
		/// <summary>
		/// Same claim, hold and release pattern, driving apply_button3.
		/// </summary>
		private void kcikButtonDelegate(ref POINTER_INFO ptr)
		{			
			if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS && activeButton == ButtonInput.NotActive) {
				activeButton = ButtonInput.KickButton;
				gScript.apply_button3();	
			}
	
			if ((ptr.evt == POINTER_INFO.INPUT_EVENT.NO_CHANGE  ||ptr.evt == POINTER_INFO.INPUT_EVENT.DRAG) &&  activeButton == ButtonInput.KickButton) {				
				gScript.apply_button3();
			}
			
			if(ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE ||ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF
			   ||ptr.evt == POINTER_INFO.INPUT_EVENT.TAP || ptr.evt == POINTER_INFO.INPUT_EVENT.MOVE_OFF){
				if(activeButton == ButtonInput.KickButton)
					activeButton = ButtonInput.NotActive;
			}
		}
	
	
		/// <summary>
		/// Same claim, hold and release pattern, driving apply_button4.
		/// </summary>
		private void ollieButtonDelegate(ref POINTER_INFO ptr){
				
			if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS && activeButton == ButtonInput.NotActive) {
				activeButton = ButtonInput.OllieButton;
				gScript.apply_button4();
			}
	
			if ((ptr.evt == POINTER_INFO.INPUT_EVENT.NO_CHANGE  ||ptr.evt == POINTER_INFO.INPUT_EVENT.DRAG) &&  activeButton == ButtonInput.OllieButton) {				
				gScript.apply_button4();
			}
			
			
			if(ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE ||ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF
			   ||ptr.evt == POINTER_INFO.INPUT_EVENT.TAP || ptr.evt == POINTER_INFO.INPUT_EVENT.MOVE_OFF){
				if(activeButton == ButtonInput.OllieButton)
					activeButton = ButtonInput.NotActive;
			}
			
		}
	
	
	/// <summary>
	/// In normal mode, ButtonUIBlock is a 482×480 block at x 344 for right-handed play, or at x 0
	/// otherwise, then scaled. With WIDTH_RATIO 2, the right-handed x becomes 688. In edit mode the
	/// layout is handed to the edit handler instead.
	/// </summary>
	public void ChangeUIMode (bool _mode)
	{
		MODE = _mode;
		
		if (MODE == CONST.NORMAL_MODE)
		{
			if (CONST.PLAYING_HAND == PlayingHand.RightHanded)
				ButtonUIBlock = new Rect (344, 0, 482, 480);
			else
				ButtonUIBlock = new Rect (0, 0, 482, 480);
				
			ButtonUIBlock.x *= CONST.WIDTH_RATIO;
			ButtonUIBlock.y *= CONST.HEIGHT_RATIO;
			ButtonUIBlock.width *= CONST.WIDTH_RATIO;
			ButtonUIBlock.height *= CONST.HEIGHT_RATIO;	
		}
		else
		{
			editModeHandler.UpdateEditMode();
		}	
			
		// Clearing this makes the next update_UI re-measure centres and reapply the saved offsets.
		uiInitialized = false;
	}


	/// <summary>
	/// Runs one input step. On the first call after Init or ChangeUIMode it rebuilds the stick
	/// geometry. Edit-mode layout is handled only while paused. Touch or controller input is read
	/// only while playing; in any other state no input is processed.
	/// </summary>
	public void update_UI ()
	{
		if (!uiInitialized)
		{
			uiInitialized = true;
            // Offsets are cleared before the centres are measured, so centerPos is the element's
            // unshifted centre. Later code turns a world target into an offset as target −
            // centerPos.
            stickBaseGuiInfo.element.SetOffset(Vector3.zero);
            stickGuiInfo.element.SetOffset(Vector3.zero);

            stickBaseGuiInfo.centerPos = stickBaseGuiInfo.element.GetCenterPoint();
            stickGuiInfo.centerPos = stickGuiInfo.element.GetCenterPoint();				
				
			// After the saved offsets are applied, the stick's current centre becomes the origin
			// that distances are measured from.
			stickBaseGuiInfo.element.SetOffset(SkatingEditModeHandler.GetUIData (CONST.KEY_STICK_BASE_OFFSET));
			stickGuiInfo.element.SetOffset(SkatingEditModeHandler.GetUIData (CONST.KEY_STICK_OFFSET));
			stickOrigin = stickGuiInfo.element.GetCenterPoint ();
			
			grabBTN.SetOffset(Vector3.zero);
			grindBTN.SetOffset(Vector3.zero);
			kickBTN.SetOffset(Vector3.zero);
			ollieBTN.SetOffset(Vector3.zero);
			
			//hand setting
			CONST.PLAYING_HAND = SkatingEditModeHandler.GetHandSettings ();
			editModeHandler.setHandPosition(CONST.PLAYING_HAND);

		}
						
		// Edit mode has effect only while the game is paused. Edit mode while playing falls
		// through to normal input.
		if (MODE == CONST.EDIT_MODE && CONST.GAME_STATE == GameState.PAUSED)
		{
			editModeHandler.UpdateUIForEditMode();
		}
		else if (CONST.GAME_STATE == GameState.PLAYING)
		{
			// A visible hardware keypad or a connected controller replaces the touch stick
			// completely.
			if (RRXperiaController.KeypadVisible || PowerVInput.CONNECTED)
			    UpdateXperiaKeyPad();
			else UpdateUIForNormalMode();
		}
	}
	
	
	
	/// <summary>
	/// Runs the virtual joystick. One finger owns the stick; its position either moves the stick
	/// knob or, when it lands away from the knob, recenters the whole stick under it. The method
	/// then updates the action-button flags and, in TILT mode, steers from the accelerometer.
	/// </summary>
	private void UpdateUIForNormalMode ()
	{
		if (Input.touchCount > 0)
		{
			for (int i = 0; i < Input.touchCount; i++)
			{
				Touch touch = Input.GetTouch(i);	
				if (touch.phase == TouchPhase.Began || 
					touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
				{
					Vector3 touchPos = touch.position;
					// A free stick is claimed by the first touch that is outside both UpperUI and
					// ButtonUIBlock. A touch inside either region leaves it free.
					if (currentFingerId == -1)
					{
						// Claiming only records the finger id. The position is read on a later
						// pass of this loop, or on the next call.
						if (UpperUI.Contains(touchPos) || ButtonUIBlock.Contains(touchPos))
						    currentFingerId = -1;
						else currentFingerId = touch.fingerId;
					}
					else 
					{
						if (currentFingerId == touch.fingerId)
						{
							inputPos = touch.position;
									
							if (UpperUI.Contains(inputPos))
							    isTouched = false;
							else
							{		
								if (ButtonUIBlock.Contains(inputPos))
								    isTouched = false;
								else isTouched = true;
								
								// The screen point is projected 10 units in front of the stick's
								// render camera to get a world point comparable with stickOrigin.
								Vector3 stickTmpPos =  stickBaseGuiInfo.element.renderCamera.ScreenToWorldPoint(new Vector3(inputPos.x, inputPos.y, 10));
								
								// A zero z on the origin is replaced by -10 before subtracting, so
								// that distance is measured against that depth.
								if (stickOrigin.z == 0)
								    stickOrigin = new Vector3(stickOrigin.x, stickOrigin.y, -10);
								
								Vector3 distance = stickTmpPos - stickOrigin;
								float magnitude = distance.magnitude;											  
								// The knob counts as grabbed when the finger is within
								// MAGNITUDE_FACTOR world units of the origin. The flag then stays
								// set until the owning finger lifts.
								if ( magnitude < CONST.MAGNITUDE_FACTOR)
								{
									isStickTouched = true;
								}
								
							}
						}
					}
					
				}
				else {
					// A touch in Ended or Canceled phase releases ownership only if it is the
					// owning finger.
					if (touch.fingerId == currentFingerId)
					    currentFingerId = -1;
				} 	
			}
			
			// With touches on screen but none owning the stick, the stick snaps back to its saved
			// layout and direction input is cleared.
			if (currentFingerId == -1)
			{
				isTouched = false;
				isStickTouched = false;
				reset_stick ();
			}
		}
		else
		{
			isTouched = false;
			isStickTouched = false;
			reset_stick ();
			currentFingerId = -1;
		}
				
		// inputPos inside UpperUI skips the knob move entirely, so the stick stays where it last
		// was.
		if (isStickTouched)
		{
			
			if (!UpperUI.Contains(inputPos) )
			{
			Vector3 stickTmpPos = stickBaseGuiInfo.element.renderCamera.ScreenToWorldPoint(new Vector3(inputPos.x, inputPos.y, 10));
				
			if (stickOrigin.z == 0)
			    stickOrigin = new Vector3(stickOrigin.x, stickOrigin.y, -10);
			
			Vector3 distance = stickTmpPos - stickOrigin;
			float magnitude = distance.magnitude;
			// mDist is the touch direction scaled to length sRadius, so origin + mDist is the
			// point on the stick's rim toward the touch.
			Vector3 mDist = distance * (sRadius/magnitude);

			float stickXLimit = stickOrigin.x + mDist.x;
			float stickYLimit = stickOrigin.y + mDist.y;
			
			float stickX = stickTmpPos.x;
			float stickY = stickTmpPos.y;
				
			// Each axis is clamped separately toward that rim point. With origin (0,0) and sRadius
			// 68, a touch at (136,0) gives limit 68, so the knob stops at x 68. A touch at (34,0)
			// also gives limit 68, so the knob stays at 34.
			if(stickX > stickOrigin.x) // increase x  -->>
			{
				if(stickX >= stickXLimit)
				    stickX = stickXLimit;
			}
			else if (stickX < stickOrigin.x)  // and stickX < stickOriginX 
			{	
				if (stickX < stickXLimit)
				    stickX = stickXLimit;				   
			}

			if(stickY > stickOrigin.y)
			{
				if(stickY >= stickYLimit)
				    stickY = stickYLimit;
			}
			else if (stickY < stickOrigin.y) // and stickY < stickOriginY
			{ 
				if (stickY <= stickYLimit)
				    stickY = stickYLimit;
			}
			
			stickPosition.x = stickX;
			stickPosition.y = stickY;
			stickPosition.z = stickTmpPos.z;
			
			Vector3 finalPos = Vector3.zero;
			// Converts the clamped world position into the offset the UIButton expects, relative
			// to its unshifted centre.
			finalPos = stickPosition - stickGuiInfo.centerPos ;
			
            stickGuiInfo.element.SetOffset(finalPos);
			UpdateGameValue(stickX, stickY, stickXLimit, stickYLimit, stickTmpPos.x, stickTmpPos.y);
			}
		}
		else
		{	
			// recenter the joypad		
			if (!isStickLock && isTouched &&
				!editModeHandler.SideUIBlock.Contains(inputPos) && 
				!editModeHandler.BottomUIBlock.Contains(inputPos))	
			{
				// Floating stick: when it is unlocked and a free touch lands outside the knob and
				// outside the side and bottom blocks, the base and knob both jump under the finger
				// and the origin moves with them.
				UIButton stickBaseGUI = stickBaseGuiInfo.element;
				Vector3 newStickBasePos = stickBaseGUI.renderCamera.ScreenToWorldPoint(new Vector3(inputPos.x, inputPos.y, 10));
		
				stickBaseGUI.SetOffset(newStickBasePos - stickBaseGuiInfo.centerPos);
				stickGuiInfo.element.SetOffset(newStickBasePos - stickGuiInfo.centerPos);
				
				stickOrigin = stickGuiInfo.element.GetCenterPoint();
			}
			// Without stick input, the target rotation is the skater's current heading, so no turn
			// is requested.
			gScript.vRot = gScript.m_trans.eulerAngles.y;
		}
		
		
		UpdateButtonControl ();
		
		// Tilt steering is applied after the stick logic and overrides vRot set there, except
		// while bailing. It also overwrites both pressures on every call.
		if (CONST.STERRING_TYPE == SteeringSystem.TILT && !gScript.isMoveingLock)
		{
			Vector3 acce = Input.acceleration;
			// Device x-acceleration maps linearly to up to about 45 degrees per unit g. For
			// example, acce.x 0.5 gives 22.5 × STEERING_VALUE degrees of turn.
			float newAngle = (45.0f)* acce.x * CONST.STEERING_VALUE;
			
			if (gScript.myStat != "bail")
			    gScript.vRot = gScript.cb_root_trans.eulerAngles.y + newAngle;
				
			gScript.pressureX = Mathf.Abs(acce.y);
			gScript.pressureY = Mathf.Abs(acce.x);
		}
	}
	
	/// <summary>
	/// The knob and base handlers only mark the stick as grabbed on PRESS or DRAG. Clearing that
	/// mark is left to the touch loop in UpdateUIForNormalMode.
	/// </summary>
	private void stickButtonDelegate(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.DRAG)
		{
			isStickTouched = true;
		}
		else if(ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
		{
			isStickTouched = true;
		}
		
	}
	
private void stickBaseButtonDelegate(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.DRAG)
		{
			isStickTouched = true;
		}
		else if(ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
		{
			isStickTouched = true;
		}
		
	}
	
	private void stickButtonPressed()
	{
		
	}
	
		private void stickBaseButtonPressed()
	{
	}
	
	
	/// <summary>
	/// Turns the secondary touchpad's left-stick vector, with components in -1..1, into pressures,
	/// steering and direction flags. It uses the same angle rules as UpdateGameValue, but around a
	/// zero origin.
	/// </summary>
	private void UpdateXperiaValue ()
	{
		Vector2 stickPos = RRXperiaController.LeftStick;
		
		// This local zero origin shadows the stickOrigin field, so the limit distances are fixed.
		// The x limit is 1 and the full-vector limit is √2; stick (1,1) gives analogY 1, and
		// (0.5,0) gives analogX 0.5.
		Vector3 stickOrigin = Vector3.zero;
		float stickDistanceX =  Vector3.Distance(new Vector3(stickPos.x, 0, 1), new Vector3(stickOrigin.x, 0, 1));
		float stickLimitDistanceX =  Vector3.Distance(new Vector3(1, 0, 1), new Vector3(stickOrigin.x, 0, 1));
		
		float stickDistance =  Vector3.Distance(new Vector3(stickPos.x, stickPos.y, 1), new Vector3(stickOrigin.x, stickOrigin.y, 1));
		float stickLimitDistance =  Vector3.Distance(new Vector3(1, 1, 1), new Vector3(stickOrigin.x, stickOrigin.y, 1));
		
		float analogX;
		float analogY;
		
		// Zero distances leave the pressure at 0 and avoid dividing by zero.
		if (stickDistanceX > 0 & stickLimitDistanceX > 0){
			analogX = Mathf.Clamp(stickDistanceX / stickLimitDistanceX, 0, 1);
		}
		else analogX = 0;
		
		if (stickDistance > 0 & stickLimitDistance > 0){
			analogY = Mathf.Clamp(stickDistance / stickLimitDistance, 0, 1);
		}
		else analogY = 0;
		
		gScript.pressureX = analogX;
		gScript.pressureY = analogY;
		
		
		Vector3 v1 = new Vector3(stickOrigin.x, stickOrigin.y + sRadius, 1) - new Vector3(stickOrigin.x, stickOrigin.y, 1);
		Vector3 v2 = new Vector3(stickPos.x, stickPos.y, 1) - new Vector3(stickOrigin.x, stickOrigin.y, 1);
		// The angle is measured from straight up: 0 is up, 90 is sideways, 180 is down.
		// Vector3.Angle never reports the side, so the x comparison below supplies it.
		float angle = Vector3.Angle(v1, v2);
				
		bool canRotate = false;	
		// Angles up to 135 allow steering. Angles under 85 with a non-zero deflection also push
		// the skater forward.
		if (angle <= 135)
		{
			if(angle < 85 && stickDistance > 0)
				gScript.push_skater();
			
			canRotate = true;
		}
		else
			canRotate = false;
			
		switch (canRotate && gScript.myStat != "bail" && !gScript.isMoveingLock ? 1 : 0)
		{
			case 1:
				// Because angle is at most 135 here, sAngle is angle/135 in 0..1. An angle of 90
				// gives 0.667, so the steer angle is 30 × STEERING_VALUE degrees.
				float sAngle = Mathf.Clamp(angle/135, 0, 135);
				float steerAngle = Mathf.Lerp(0, 45, sAngle) * CONST.STEERING_VALUE;
			 
			  	if(stickPos.x > stickOrigin.x) // increase x  -->>
				    gScript.vRot = gScript.cb_root_trans.eulerAngles.y + steerAngle;
				else  
			    	gScript.vRot = gScript.cb_root_trans.eulerAngles.y - steerAngle;
			
				break;
				
			case 0: gScript.vRot = gScript.m_trans.eulerAngles.y;
			
				break;
		}
	
		gScript.button_U = false;
		gScript.button_D = false;
		gScript.button_L = false;
		gScript.button_R = false;
		
		// Direction flags: under 45 degrees is U; 45–90 is L or R by side. Exactly 90 sets no
		// flag.
		if (angle < 90)
		{
			if(angle < 45)
				gScript.button_U = true;
			else if (stickPos.x < stickOrigin.x)
				gScript.button_L = true;
			else gScript.button_R = true;
		}
		
		// Above 150 degrees is D only. From 135 to 150 it is D plus L or R. Between 90 and 135 it
		// is L or R alone.
		if(angle > 90)
		{
			if(angle > 150) 
				gScript.button_D = true;
			else
			{
				if(angle >= 135)
					gScript.button_D = true;
				
				if(stickPos.x < stickOrigin.x)
					gScript.button_L = true;
				else gScript.button_R = true;	
			}
		}
	}
	
	/// <summary>
	/// Gets touch-stick results from the clamped knob position (stickX, stickY), its rim limit, and
	/// the raw touch position. analogX is the horizontal share of the rim distance, and analogY is
	/// the full share. Steering direction and the direction flags come from the raw touch angle.
	/// </summary>
	private void UpdateGameValue(float stickX, float stickY, float limitX, float limitY, float touchX, float touchY)
	{
		// A knob halfway to the rim on x, 34 of 68, gives analogX 0.5. On the rim it gives 1.
		float stickDistanceX =  Vector3.Distance(new Vector3(stickX, 0, 1), new Vector3(stickOrigin.x, 0, 1));
		float stickLimitDistanceX =  Vector3.Distance(new Vector3(limitX, 0, 1), new Vector3(stickOrigin.x, 0, 1));
		
		float stickDistance =  Vector3.Distance(new Vector3(stickX, stickY, 1), new Vector3(stickOrigin.x, stickOrigin.y, 1));
		float stickLimitDistance =  Vector3.Distance(new Vector3(limitX, limitY, 1), new Vector3(stickOrigin.x, stickOrigin.y, 1));
		
		float analogX;
		float analogY;
		
		if (stickDistanceX > 0 & stickLimitDistanceX > 0){
			analogX = Mathf.Clamp(stickDistanceX / stickLimitDistanceX, 0, 1);
		}
		else analogX = 0;
		
		if (stickDistance > 0 & stickLimitDistance > 0){
			analogY = Mathf.Clamp(stickDistance / stickLimitDistance, 0, 1);
		}
		else analogY = 0;
		
		// In TILT mode the stick still sets direction flags and may push, but pressures and
		// steering are left to the tilt code.
		if (CONST.STERRING_TYPE == SteeringSystem.STICK) {
			gScript.pressureX = analogX;
			gScript.pressureY = analogY;
		}
		
		// The reference vector points straight up from the origin. The raw touch point, not the
		// clamped knob, sets the angle, so a far-away finger still steers at full angle.
		Vector3 v1 = new Vector3(stickOrigin.x, stickOrigin.y + sRadius, 1) - new Vector3(stickOrigin.x, stickOrigin.y, 1);
		Vector3 v2 = new Vector3(touchX, touchY, 1) - new Vector3(stickOrigin.x, stickOrigin.y, 1);
		float angle = Vector3.Angle(v1, v2);
				
		bool canRotate = false;	
		if (angle <= 135)
		{
			if(angle < 85 && stickDistance > 0)
				gScript.push_skater();
			
			canRotate = true;
		}
		else
			canRotate = false;
			
		// Stick steering requires STICK mode, no bail and no movement lock. Otherwise vRot is set
		// to the current heading.
		switch (canRotate && CONST.STERRING_TYPE == SteeringSystem.STICK && gScript.myStat != "bail" && !gScript.isMoveingLock ? 1 : 0)
		{
			case 1:
				float sAngle = Mathf.Clamp(angle/135, 0, 135);
				float steerAngle = Mathf.Lerp(0, 45, sAngle) * CONST.STEERING_VALUE;
			 
			  	if(stickX > stickOrigin.x) // increase x  -->>
				    gScript.vRot = gScript.cb_root_trans.eulerAngles.y + steerAngle;
				else  
			    	gScript.vRot = gScript.cb_root_trans.eulerAngles.y - steerAngle;
			
				break;
				
			case 0: gScript.vRot = gScript.m_trans.eulerAngles.y;
			
				break;
		}
	
		gScript.button_U = false;
		gScript.button_D = false;
		gScript.button_L = false;
		gScript.button_R = false;
		
		if (angle < 90)
		{
			if(angle < 45)
				gScript.button_U = true;
			else if (touchX < stickOrigin.x)
				gScript.button_L = true;
			else gScript.button_R = true;
		}
		
		if(angle > 90)
		{
			if(angle > 150) 
				gScript.button_D = true;
			else
			{
				if(angle >= 135)
					gScript.button_D = true;
				
				if(touchX < stickOrigin.x)
					gScript.button_L = true;
				else gScript.button_R = true;	
			}
		}
	}
	
	// input handling for buttons 1st, 2nd, 3rd, 4th
	
	private void UpdateButtonControl ()
	{
		// Seconds since each engine action last fired, taken from gScript.last_1 … last_4.
		float time1 = Time.time - gScript.last_1;
		float time2 = Time.time - gScript.last_2;
		float time3 = Time.time - gScript.last_3;
		float time4 = Time.time - gScript.last_4;
		
		// The p1 and p2 flags lapse 0.2 s after their action. Kick and ollie use their own hold
		// times from CONST.
		if (time1 > 0.2)
		    p1 = false;
		if (time2 > 0.2)
		    p2 = false;
		if (time3 > CONST.KICK_HOLD_TIME)
		    p3 = false;
		if (time4 > CONST.OLLIE_HOLD_TIME)
		    p4 = false;
		
		// The pairing is crossed: p1 drives button_2 and p2 drives button_1. p3 and p4 map
		// straight to button_3 and button_4.
		bool pressed = p1;
		if (!pressed)
			gScript.button_2 = false;
		else if (pressed)
		    gScript.button_2 = true;
		
		pressed = p2;
		if (!pressed)
			gScript.button_1 = false;
		else if (pressed)
		    gScript.button_1 = true;
		
		pressed = p3;
		if (!pressed)
			gScript.button_3 = false;
		else if (pressed)
		    gScript.button_3 = true;
		
		pressed = p4;
		if (!pressed)
			gScript.button_4 = false;
		else if (pressed)
		    gScript.button_4 = true;
	}
	
	
	// using the new xperia API
	
	private void UpdateXperiaKeyPad(){
		
		// Handles arrow keys and controller input. Direction keys set the U, D, L and R flags and
		// steer. Analog axes set the pressures. Face buttons fire actions. The secondary touchpad
		// is used only when no direction key is held.
		float steerAngle  = 0;	
		
	    // Stays true only if no direction key is held. It gates the secondary touchpad stick at
	    // the end.
	    bool pushDirection = true;
		bool ACTIVE = false;
		
		if(Input.GetKey(KeyCode.UpArrow) || PowerVInput.GetKey(PowerVKeyCode.UP))
		{
			gScript.button_U = true;
			pushDirection = false;
		}
		else gScript.button_U = false;
		
		if(Input.GetKey(KeyCode.DownArrow) || PowerVInput.GetKey(PowerVKeyCode.DOWN))
		{
			gScript.button_D = true;
			pushDirection = false;
		}
		else gScript.button_D = false;
		
		
		if(Input.GetKey(KeyCode.LeftArrow) ||PowerVInput.GetKey(PowerVKeyCode.LEFT))
		{	
			// Steering is skipped while locked or bailing, but the L flag is still set.
			if (!gScript.isMoveingLock && gScript.myStat != "bail")
			{	
				if (PowerVInput.CONNECTED)
				{
					// The full-range PRO axis steers at full scale. The plain axis is halved:
					// AXIS_X 0.5 gives 22.5 × STEERING_VALUE × 0.5 = 11.25 × STEERING_VALUE
					// degrees.
					if (PowerVInput.IS_MOGA_PRO){
						if (Mathf.Abs(PowerVInput.PRO_AXIS_X) > 0)
      				   	    steerAngle = Mathf.Lerp(0, 45, Mathf.Abs(PowerVInput.PRO_AXIS_X)) * CONST.STEERING_VALUE;
						else steerAngle = Mathf.Lerp(0, 45, Mathf.Abs(PowerVInput.AXIS_X)) * CONST.STEERING_VALUE * XP_XTRA_STEERING_FACTOR;					
					}else{
						steerAngle = Mathf.Lerp(0, 45, Mathf.Abs(PowerVInput.AXIS_X)) * CONST.STEERING_VALUE * XP_XTRA_STEERING_FACTOR;					
					}
				}
				else steerAngle = Mathf.Lerp(0, 45, Mathf.Abs(Input.GetAxis("Horizontal"))) * CONST.STEERING_VALUE * XP_XTRA_STEERING_FACTOR;
				
				gScript.vRot = gScript.cb_root_trans.eulerAngles.y - steerAngle;
			}
			gScript.button_L = true;
			pushDirection = false;
		}
		else gScript.button_L = false;
		
		if(Input.GetKey(KeyCode.RightArrow) || PowerVInput.GetKey(PowerVKeyCode.RIGHT))
		{
			if (!gScript.isMoveingLock && gScript.myStat != "bail")
			{			
				if (PowerVInput.CONNECTED)
				{
					if (PowerVInput.IS_MOGA_PRO){
						if (Mathf.Abs(PowerVInput.PRO_AXIS_X) > 0)
      				   	    steerAngle = Mathf.Lerp(0, 45, Mathf.Abs(PowerVInput.PRO_AXIS_X)) * CONST.STEERING_VALUE;
						else steerAngle = Mathf.Lerp(0, 45, Mathf.Abs(PowerVInput.AXIS_X)) * CONST.STEERING_VALUE * XP_XTRA_STEERING_FACTOR;					
					}else{
						steerAngle = Mathf.Lerp(0, 45, Mathf.Abs(PowerVInput.AXIS_X)) * CONST.STEERING_VALUE * XP_XTRA_STEERING_FACTOR;					
					}
				}
				else steerAngle = Mathf.Lerp(0, 45, Mathf.Abs(Input.GetAxis("Horizontal"))) * CONST.STEERING_VALUE * XP_XTRA_STEERING_FACTOR;
			
				gScript.vRot = gScript.cb_root_trans.eulerAngles.y + steerAngle;
			}
			gScript.button_R = true;
			pushDirection = false;
		}
		else gScript.button_R = false;
		
		// If neither side is held, vRot resets to the current heading. If both are held, the
		// right-turn assignment is written last.
		if (!gScript.button_L && !gScript.button_R)
		{
			gScript.vRot = gScript.m_trans.eulerAngles.y;
		}
		
		// With a controller connected, throttle needs both a non-zero Y axis and the UP key;
		// pressureY then takes the signed axis value. Without a controller, any positive vertical
		// axis pushes.
		if(Input.GetAxis("Vertical") > 0 || Mathf.Abs(PowerVInput.AXIS_Y) > 0)
		{
			if (PowerVInput.CONNECTED)
			{
				if (PowerVInput.GetKey(PowerVKeyCode.UP))// throttle 
				{
					gScript.push_skater();	
					gScript.pressureY = PowerVInput.AXIS_Y;
				}
			}
			else
			{
				gScript.push_skater ();	
			    gScript.pressureY = Mathf.Abs(Input.GetAxis("Vertical"));
			}	
		}
		else gScript.pressureY = 0;
		
		if(Mathf.Abs(Input.GetAxis("Horizontal")) > 0 || Mathf.Abs(PowerVInput.AXIS_X) > 0)
		{
			if (PowerVInput.CONNECTED)
			{
			   	gScript.pressureX = Mathf.Abs(PowerVInput.AXIS_X);
			}
			else
			    gScript.pressureX = Mathf.Abs(Input.GetAxis("Horizontal"));
		}
		else gScript.pressureX = 0;
		
		// A movement lock cancels both pressures after they have been read.
		if (gScript.isMoveingLock)
		{
			gScript.pressureX = gScript.pressureY = 0;
		}
		
		// Unlike the touch buttons, these call the actions directly on every call while held,
		// without claiming activeButton. The circle button is ignored during a bail.
		if (Input.GetKey(KeyCode.JoystickButton3) || PowerVInput.GetKey(PowerVKeyCode.BUTTON_3)) //square
		{				
			ACTIVE = true;
			gScript.apply_button1();
		}

		if (Input.GetKey(KeyCode.JoystickButton0) || PowerVInput.GetKey(PowerVKeyCode.BUTTON_0)) //cross / bottom
		{
			ACTIVE = true;
			gScript.apply_button4();
		}
		
		if (Input.GetKey(KeyCode.JoystickButton2) || PowerVInput.GetKey(PowerVKeyCode.BUTTON_2)) //circle
		{
			if (gScript.myStat != "bail") {
				ACTIVE = true;
				gScript.apply_button2();
			}
		}
		
		if (Input.GetKey(KeyCode.JoystickButton1) || PowerVInput.GetKey(PowerVKeyCode.BUTTON_1)) //triangle / top
		{
			ACTIVE = true;
			gScript.apply_button3();
		}
		
		// With no face button held, any claim left by a touch button is released.
		if(!ACTIVE)
		{
			activeButton = ButtonInput.NotActive;
		}		
		
		// The touchpad stick runs after the key handling, so it overwrites the vRot and direction
		// flags set above.
		if(AndroidInput.touchCountSecondary > 0 && pushDirection)
		{
			UpdateXperiaValue();	
		}
		
		UpdateButtonControl ();

	}

	
	/// <summary>
	/// Maps WASD and H, U, K, J straight to the engine's direction and action flags with full
	/// pressure.
	/// </summary>
	private void keyboard_controls ()
	{
			gScript.pressureX = 1;
			gScript.pressureY = 1;
			
			if(Input.GetKey("w"))
			{
				gScript.button_U = true;
			}else gScript.button_U = false;
			
			if(Input.GetKey("s"))
			{
				gScript.button_D = true;
			}else gScript.button_D = false;
			
			if(Input.GetKey("a"))
			{
				gScript.button_L = true;
			}else gScript.button_L = false;
			
			if(Input.GetKey("d"))
			{
				gScript.button_R = true;
			}else gScript.button_R = false;
			
			if(Input.GetKey("h"))
			{
				gScript.button_1 = true;
			}else gScript.button_1 = false;
			
			if(Input.GetKey("u"))
			{
				gScript.button_2 = true;
			}else gScript.button_2 = false;
			
			if(Input.GetKey("k"))
			{
				gScript.button_3 = true;
			}else gScript.button_3 = false;
			
			if(Input.GetKey("j"))
			{
				gScript.button_4 = true;
			}else gScript.button_4 = false;
					
			
		}
	
	/// <summary>
	/// Shows only the stick and the four action buttons; the rest of the HUD is not changed.
	/// </summary>
	public void show_UI_pad ()
	{
		UIPAD_VISIBLE = true;
		
		stick.SendMessage("Hide",false);
		stickBase.SendMessage("Hide",false);
		grabBTN.SendMessage("Hide",false);
		grindBTN.SendMessage("Hide",false);
		ollieBTN.SendMessage("Hide",false);
		kickBTN.SendMessage("Hide",false);
	}
	
	public void hide_UI_pad ()
	{
		UIPAD_VISIBLE = false;
		
		stick.SendMessage("Hide",true);
		stickBase.SendMessage("Hide",true);
		grabBTN.SendMessage("Hide",true);
		grindBTN.SendMessage("Hide",true);
		ollieBTN.SendMessage("Hide",true);
		kickBTN.SendMessage("Hide",true);
	}
	
	/// <summary>
	/// Clears the direction flags and pressures without moving the stick graphics. reset_stick does
	/// both.
	/// </summary>
	public void reset_values ()
	{
		gScript.button_U = false;
		gScript.button_D = false;
		gScript.button_L = false;
		gScript.button_R = false;
		gScript.pressureX = 0;
		gScript.pressureY = 0;	
	}
	
	/// <summary>
	/// A stored ON sets isStickLock to false, which lets the floating stick recenter. Any other
	/// value sets it to true, which blocks recentering.
	/// </summary>
	public void sync_stick_lock ()
	{
		// LOCK THE STICK 
		ToggleValue toggleStatus = (ToggleValue)PlayerPrefs.GetInt(CONST.KEY_STICK_LOCK, 0);
		if (toggleStatus == ToggleValue.ON) {
			
			isStickLock = false;
		
		} else {
			isStickLock = true;
		}	
	}
		
	/// <summary>
	/// Puts the base and knob back at their saved layout offsets, takes the knob centre as the
	/// origin again, and clears the direction and pressure input.
	/// </summary>
	public void reset_stick ()
	{
				
		stickBaseGuiInfo.element.SetOffset(SkatingEditModeHandler.GetUIData (CONST.KEY_STICK_BASE_OFFSET));
		stickGuiInfo.element.SetOffset(SkatingEditModeHandler.GetUIData (CONST.KEY_STICK_OFFSET));
		stickOrigin = stickGuiInfo.element.GetCenterPoint();
				
		gScript.button_U = false;
		gScript.button_D = false;
		gScript.button_L = false;
		gScript.button_R = false;
		gScript.pressureX = 0;
		gScript.pressureY = 0;
	}

	
	/// <summary>
	/// The same call toggles pause. It opens the option screen only when none is open and the game
	/// is playing. Otherwise it resumes if the keypad is visible or Escape was just released.
	/// </summary>
	public void pasue_game ()
	{
		print("pasue_game ->>>>>>>>>>>>>>>>>");
		
		// While the option screen is open, return and device-menu events also resume. OnDisable
		// and resume_game remove these handlers.
		if (ingameOption == null && CONST.GAME_STATE == GameState.PLAYING)
		{
			ingameOption = gameObject.AddComponent("SkatingInGameOption") as SkatingInGameOption;
			RRXperiaController.xperiaReturn += resume_game;
			RRXperiaController.xperiaDeviceMenu += resume_game;
		}
		else if (RRXperiaController.KeypadVisible || Input.GetKeyUp(KeyCode.Escape))
		{
				resume_game();
		}
	}
	
	
	/// <summary>
	/// Does nothing while a TrickListHandler exists in the scene or no option screen is open.
	/// </summary>
	public void resume_game ()
	{
		RRDebug.Log("resume_game->");
		TrickListHandler tlHandler = (TrickListHandler)FindObjectOfType(typeof(TrickListHandler));
		
		if (ingameOption != null && tlHandler == null)
		{
			// From the adjust sub-screen, resuming only steps back to the main option page. The
			// game resumes only from other states.
			if (ingameOption.currentState == SkatingInGameOption.InGameOptionState.AdjustOption)
			{
					ingameOption.OnMainOption();
			}
			else
			{
				ingameOption.DoCleabup();
				Destroy(ingameOption);
				ingameOption = null;
				GameController.INSTANCE.ResumeGame();
				ChangeUIMode(CONST.NORMAL_MODE);
				//ingame option fx issue
				SkatingSoundHandler.INSTANCE.mute_sktingFX(false);	
				RRXperiaController.xperiaReturn -= resume_game;
				RRXperiaController.xperiaDeviceMenu -= resume_game;
			}
		}
	}
	
	/// <summary>
	/// Stores the level, then sets alpha to (level + 1) / TOTAL_OPACITY. The default level 3 gives
	/// 4 / TOTAL_OPACITY. The knob (stickBTN) is not recoloured.
	/// </summary>
	public void set_opacity (OpacityLevel level)
	{
		PlayerPrefs.SetInt(CONST.KEY_UI_OPACITY, (int)level);
		int op = (int)level + 1;
		
		int total_level =  (int)OpacityLevel.TOTAL_OPACITY;
		float alpha = (float)op/total_level;
		
		
		RRDebug.Log("Op: "+ level.ToString() + " Al: "+ alpha  );
	
		grabBTN.SetColor(new Color(1,1,1,alpha));
		grindBTN.SetColor(new Color(1,1,1,alpha));
		kickBTN.SetColor(new Color(1,1,1,alpha));
		ollieBTN.SetColor(new Color(1,1,1,alpha));
		stickBaseBTN.SetColor(new Color(1,1,1,alpha));
		
	}
	
	
	/// <summary>
	/// Takes effect immediately through CONST.STERRING_TYPE and is saved for the next Init.
	/// </summary>
	public void change_steer (SteeringSystem steer)
	{
		CONST.STERRING_TYPE = steer;
		PlayerPrefs.SetInt(CONST.KEY_STEERING_MODE, (int)steer);
	}
	
	
	/// <summary>
	/// The index is zero-based: index 0 switches on "UI_pickup_item01" by setting its toggle to
	/// state 1.
	/// </summary>
	public void pickup_item (int index)
	{
		string itemName = "UI_pickup_item0"+(index+1);
		
		GameObject go = null;
		UIStateToggleBtn btn = null;
		go = Utils.FindChildByName(UI_ELEMENTS_GO,itemName);
		btn = go.GetComponent<UIStateToggleBtn>();
		btn.SetToggleState(1);

	}
	
	/// <summary>
	/// Outside career mode the four pickup-item toggles are hidden.
	/// </summary>
	private void hide_pickup_item(){
		
		
		string itemName = "UI_pickup_item01";
		GameObject go = null;
		UIStateToggleBtn btn = null;		
		
		itemName = "UI_pickup_item01";
		go = Utils.FindChildByName(UI_ELEMENTS_GO,itemName);
		btn = go.GetComponent<UIStateToggleBtn>();
		btn.Hide(true);
		
		itemName = "UI_pickup_item02";
		go = Utils.FindChildByName(UI_ELEMENTS_GO,itemName);
		btn = go.GetComponent<UIStateToggleBtn>();
		btn.Hide(true);
		
		itemName = "UI_pickup_item03";
		go = Utils.FindChildByName(UI_ELEMENTS_GO,itemName);
		btn = go.GetComponent<UIStateToggleBtn>();
		btn.Hide(true);
		
		itemName = "UI_pickup_item04";
		go = Utils.FindChildByName(UI_ELEMENTS_GO,itemName);
		btn = go.GetComponent<UIStateToggleBtn>();
		btn.Hide(true);
				
	}
	
	/// <summary>
	/// Switches off clicks on the four pickup toggles but leaves them visible.
	/// </summary>
	private void disabe_input ()
	{
		string itemName = "UI_pickup_item01";
		GameObject go = null;
		UIStateToggleBtn btn = null;		
		
		itemName = "UI_pickup_item01";
		go = Utils.FindChildByName(UI_ELEMENTS_GO,itemName);
		btn = go.GetComponent<UIStateToggleBtn>();
		btn.controlIsEnabled = false;
		
		itemName = "UI_pickup_item02";
		go = Utils.FindChildByName(UI_ELEMENTS_GO,itemName);
		btn = go.GetComponent<UIStateToggleBtn>();	
		btn.controlIsEnabled = false;
		
		itemName = "UI_pickup_item03";
		go = Utils.FindChildByName(UI_ELEMENTS_GO,itemName);
		btn = go.GetComponent<UIStateToggleBtn>();
		btn.controlIsEnabled = false;
		
		itemName = "UI_pickup_item04";
		go = Utils.FindChildByName(UI_ELEMENTS_GO,itemName);
		btn = go.GetComponent<UIStateToggleBtn>();	
		btn.controlIsEnabled = false;
	}


}
