/*
 * Runs the equipment screen where the player browses boards, trucks and wheels, one panel at a
 * time, and saves the chosen unlocked item into the current profile. Start finds the UI objects,
 * wires button callbacks by method name, and restores the last panel from PlayerPrefs. Each panel
 * change slides the old panel out, then calls the next SlideIn after simulationTime; that SlideIn
 * sets currentState and runs the matching Sync method. Arrow buttons, swipes and gamepad
 * navigation all step a list index and call Sync. Sync recomputes isLocked, which then gates
 * Continue, Buy, tab switches and navigation jumps.
 */
using UnityEngine;

public class SkateboardRoomHandler : UIController
{
	/// <summary>
	/// The panel on screen. Only the SlideIn methods set it, so during the delay after a SlideOut
	/// it still names the panel that is leaving.
	/// </summary>
	private SkateShopState currentState;
	/// <summary>
	/// Lock status of the item currently shown in the active panel. It is recomputed by every Sync
	/// call and read by IsLocked, by the tab handlers and by gamepad navigation.
	/// </summary>
	private bool isLocked;
	
	
	private GameObject profileGO;
	private GameObject buttonsGO;
	private GameObject boardGO;
	private GameObject trucksGO;
	private GameObject wheelsGO;
	/// <summary>
	/// The selection is written straight into this profile object by the Sync methods, but only
	/// when the shown item is unlocked.
	/// </summary>
	private PlayerProfile currentProfile;
	private GameObject lockPadGO;
	
	
	private GameObject titleGO;
	private UIStateToggleBtn titleBTN;
	private SpriteText expText;
	private GameObject backBTN;
	private GameObject continueBTN;

	private UIStateToggleBtn boardBTN;
	private UIStateToggleBtn trucksBTN;
	private UIStateToggleBtn wheelsBTN;
	private RRUIButton buyPtsBTN;
	/// <summary>
	/// Tab and panel buttons kept as GameObjects so they can serve as gamepad navigation targets in
	/// ConfigButtons and OnChangeNavigation.
	/// </summary>
	private GameObject _boardGo;
	private GameObject _truckGo;
	private GameObject _wheelGo;
	private GameObject _boardUnolock;
	private GameObject _truckUnolock;
	private GameObject _wheelUnolock;
	private GameObject _truckPlus;
	private GameObject _truckMin;

	/// <summary>
	/// Given in base-layout units and scaled once in Start. For example, with a width ratio of 2, x
	/// 69 becomes 138 and width 357 becomes 714. Swipe end points are tested against the scaled
	/// rectangle.
	/// </summary>
	private Rect swipeArea = new Rect(69, 78, 357, 341);
	private bool startedTouch;
	private Vector2 touchStartPoint, touchEndPoint;

	/// <summary>
	/// PlayerPrefs key holding the panel to open when the scene starts.
	/// </summary>
	private string SKATEBOARD_ROOM_STATE = "SKATEBOARD_ROOM_STATE";
	/// <summary>
	/// Local-space distance that sliding elements start from or move to. simulationTime is both the
	/// tween length and the Invoke delay before the next panel slides in, so the new panel starts
	/// only once the old one has finished moving.
	/// </summary>
	private float xOffSet = 20;
	private float simulationTime = 0.5f;
	
	/// <summary>
	/// The *Index fields are item ids; product and description children are named id + 1. The
	/// *ListIndex fields are positions in the PLAYER_CONST visible lists. For example, if
	/// VISIBLE_BOARD is [0, 2, 5] and boardListIndex is 1, then boardIndex is 2 and the child shown
	/// is "3".
	/// </summary>
	private int boardIndex;
	private int truckIndex;
	private int wheelIndex;
	private int boardListIndex;
	private int wheelListIndex;
	private int truckListIndex;
	/// <summary>
	/// Counts SyncBoard calls, starting at 1, and sets how often the board-selection voice line
	/// plays.
	/// </summary>
	private int boardChangeCount = 1;
	
	/// <summary>
	/// The three prefab names are assigned before base.Awake, so they are already set when the base
	/// Awake runs.
	/// </summary>
	public override void Awake() 
	{
		prefab480 = "SKATE_MOD_480";
		prefab960 = "SKATE_MOD_960";
		prefab1024 = "SKATE_MOD_1024";
		
		base.Awake();
	}
	
	// Use this for initialization
	override public void Start ()
	{
		// prefabGO is read only after base.Start has run.
		base.Start();
		
		currentProfile = PlayerProfileManager.GetInstance().GetCurrentProfile();
		profileGO = Utils.FindChildByName(prefabGO, "PROFILE_INFO");
		buttonsGO = Utils.FindChildByName(prefabGO, "BUTTONS");
		boardGO = Utils.FindChildByName(prefabGO, "UPGRADE_BOARD");
		trucksGO = Utils.FindChildByName(prefabGO, "UPGRADE_TRUCKS");
		wheelsGO = Utils.FindChildByName(prefabGO, "UPGRADE_WHEELS");
		
		// Order matters here. ConfigCommon finds lockPadGO and titleBTN, and ConfigButtons
		// searches inside the three panel objects found above. All panel configs must finish
		// before any SlideIn, because Sync uses their titles, product lists and description lists.
		ConfigCommon();
		ConfigProfile();
		ConfigButtons();
		
		ConfigBaord();
		ConfigTrucks();
		ConfigWheels();
		
		// Scales the swipe rectangle from layout units to screen units, as described on the field.
		swipeArea.x *= CONST.WIDTH_RATIO;
		swipeArea.y *= CONST.HEIGHT_RATIO;
		swipeArea.width *= CONST.WIDTH_RATIO;
		swipeArea.height *= CONST.HEIGHT_RATIO;
		
		// The stored int is cast to the enum. Any value other than BoardSelection or
		// TrucksSelection opens the wheels panel.
		SkateShopState shopState = (SkateShopState)PlayerPrefs.GetInt(SKATEBOARD_ROOM_STATE, 0);
		if (shopState == SkateShopState.BoardSelection)
		{
			BoardSelectionSlideIn();
		}
		else if (shopState == SkateShopState.TrucksSelection)
		{
			TruckSelectionSlideIn();
		}
		else
		{
			WheelSelectionSlideIn();
		}
		
		// Resets the stored panel to boards, so the next load opens boards unless OnBuyPts saves
		// another panel before leaving.
		PlayerPrefs.SetInt(SKATEBOARD_ROOM_STATE, (int)SkateShopState.BoardSelection);
	}
	
	private void ConfigCommon()
	{
		lockPadGO = Utils.FindChildByName(prefabGO, "LOCK_PAD");
		
		titleGO = Utils.FindChildByName(prefabGO, "TITLES");
		// Input is disabled on the title toggle. It only shows BOARD, TRUCKS or WHEELS, set from
		// code by the SlideIn methods.
		titleBTN = titleGO.GetComponent<UIStateToggleBtn>();
		titleBTN.controlIsEnabled = false;
	}
	
	private void ConfigProfile()
	{
		GameObject uiGO = null;
		SpriteText text = null;
		uiGO = Utils.FindChildByName(profileGO, "NAME");
		text = uiGO.GetComponent<SpriteText>();
		text.Text = "NAME: " + currentProfile.Name;
		
		uiGO = Utils.FindChildByName(profileGO, "PTS");
		// expText is kept as a field, while the name text is set once and dropped.
		expText = uiGO.GetComponent<SpriteText>();
		expText.Text = currentProfile.ExpPoint.ToString() + " EXP";
	}
	
	/// <summary>
	/// Each button stores this script and a method name string, so renaming any handler below means
	/// updating the matching string here and in the AddNavButton calls.
	/// </summary>
	private void ConfigButtons()
	{
		GameObject uiGO = null;
		RRUIButton btnButton = null;
		
		uiGO = Utils.FindChildByName(buttonsGO, "BTN_BACK");
		GameObject backGO = uiGO;
		backBTN = uiGO;
		btnButton = uiGO.GetComponent<RRUIButton>();
		btnButton.scriptWithMethodToInvoke = this;
		btnButton.methodToInvoke = "OnBack";
		
		uiGO = Utils.FindChildByName(buttonsGO, "BTN_CONTINUE");
		GameObject continueGO = uiGO;
		continueBTN = uiGO;
		btnButton = uiGO.GetComponent<RRUIButton>();
		btnButton.scriptWithMethodToInvoke = this;
		btnButton.methodToInvoke = "OnContinue";
	
		uiGO = Utils.FindChildByName(buttonsGO, "BOARD_BTN");
		_boardGo = uiGO;
		boardBTN = uiGO.GetComponent<UIStateToggleBtn>();
		boardBTN.scriptWithMethodToInvoke = this;
		boardBTN.methodToInvoke = "OnBoard";
		
		uiGO = Utils.FindChildByName(buttonsGO, "TRUCKS_BTN");
		_truckGo = uiGO;
		trucksBTN = uiGO.GetComponent<UIStateToggleBtn>();
		trucksBTN.scriptWithMethodToInvoke = this;
		trucksBTN.methodToInvoke = "OnTrucks";
		
		uiGO = Utils.FindChildByName(buttonsGO, "WHEELS_BTN");
		_wheelGo = uiGO;
		wheelsBTN = uiGO.GetComponent<UIStateToggleBtn>();
		wheelsBTN.scriptWithMethodToInvoke = this;
		wheelsBTN.methodToInvoke = "OnWheels";
		
		uiGO = Utils.FindChildByName(buttonsGO, "BTN_LEFT_ARROW");
		GameObject leftGO = uiGO;
		btnButton = uiGO.GetComponent<RRUIButton>();
		btnButton.scriptWithMethodToInvoke = this;
		btnButton.methodToInvoke = "OnLeftArrow";
		
		uiGO = Utils.FindChildByName(buttonsGO, "BTN_RIGHT_ARROW");
		GameObject rightGO = uiGO;
		btnButton = uiGO.GetComponent<RRUIButton>();
		btnButton.scriptWithMethodToInvoke = this;
		btnButton.methodToInvoke = "OnRightArrow";
		
		uiGO = Utils.FindChildByName(buttonsGO, "BTN_BUY_PTS");
		GameObject buyGO = uiGO;
		buyPtsBTN = uiGO.GetComponent<RRUIButton>();
		buyPtsBTN.scriptWithMethodToInvoke = this;
		buyPtsBTN.methodToInvoke = "OnBuyPts";
		
		_boardUnolock = Utils.FindChildByName(boardGO, "BTN_UNLOCK");
		_truckUnolock = Utils.FindChildByName(trucksGO, "BTN_UNLOCK");
		_wheelUnolock = Utils.FindChildByName(wheelsGO, "BTN_UNLOCK");
		_truckMin = Utils.FindChildByName(trucksGO, "BTN_MINUS");
		_truckPlus = Utils.FindChildByName(trucksGO, "BTN_PLUS");
		
		// Registers gamepad navigation. rightGO, _truckPlus and _truckMin each appear in several
		// entries, each naming a neighbour from a different panel. The last argument is the
		// callback name that OnItemSelect sends.
		AddNavButton(continueGO, backGO, null, _boardGo, null, "OnContinue");
		
		AddNavButton(_boardGo, null, _truckGo, null, rightGO, "OnBoard");
		AddNavButton(_truckGo, _boardGo, _wheelGo, null, rightGO, "OnTrucks");
		AddNavButton(_wheelGo, _truckGo, null, null, rightGO, "OnWheels");
		AddNavButton(_truckPlus, _truckMin, null, _truckUnolock, continueGO, "OnNextTightness");
		AddNavButton(_truckPlus, _truckMin, null, _truckGo, continueGO, "OnNextTightness");
		AddNavButton(_truckMin, null, _truckPlus, _truckUnolock, continueGO, "OnPrevTightness");
		AddNavButton(_truckMin, null, _truckPlus, _truckGo, continueGO, "OnPrevTightness");
		
		AddNavButton(backGO, null, continueGO, buyGO, null, "OnBack");
		AddNavButton(buyGO, null, null, leftGO, backGO, "OnBuyPts");
		AddNavButton(leftGO, null, rightGO, null, buyGO, "OnLeftArrow");
		
		AddNavButton(rightGO, leftGO, _boardUnolock, _boardGo, continueGO, "OnRightArrow");
		AddNavButton(rightGO, leftGO, _truckUnolock, _boardGo, continueGO, "OnRightArrow");
		AddNavButton(rightGO, leftGO, _truckMin, _boardGo, continueGO, "OnRightArrow");
		AddNavButton(rightGO, leftGO, _wheelUnolock, _boardGo, continueGO, "OnRightArrow");
		
		AddNavButton(_boardUnolock, rightGO, null, _boardGo, continueGO, "OnUnlockBaord");
		AddNavButton(_truckUnolock, rightGO, null, _truckGo, continueGO, "OnUnlockTrucks");
		AddNavButton(_wheelUnolock, rightGO, null, _wheelGo, continueGO, "OnUnlockWheels");
		
	}
	
	/// <summary>
	/// Subscribes to controller events. These subscriptions must stay paired with the removals in
	/// OnDisable so a disabled screen stops receiving them. If the keypad is already visible, the
	/// first highlight is run half a second later through Invoke rather than at once.
	/// </summary>
	private void OnEnable()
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
	
	private void OnDisable() 
	{
		RRXperiaController.xperiaNavigationChanged -= OnChangeNavigation;
		RRXperiaController.xperiaPadOpened -= OnGamePadOpen;
		RRXperiaController.xperiaPadClosed -= OnGamePadClose;
		RRXperiaController.xperiaSelect -= OnItemSelect;
		RRXperiaController.xperiaReturn -= OnBack;	
		RRXperiaController.xperiaDeviceBack -= OnBack;	
	}

	
	
	private void OnGamePadOpen()
	{
		// Highlights the entry at navIndex and makes it currentNav. Nothing happens if there are
		// no entries or a popup is open.
		if (navButtonList.Count > 0 && !PopUpController.GetInstance().IsPopupActive())
		{	
			currentNav = (UIButtonNavigation)navButtonList[navIndex];
			currentNav.owner.SendMessage("SetControlState", 1);
		}
	}
	
	private void OnGamePadClose()
	{
		// Removes the highlight from currentNav, which must have been set by OnGamePadOpen or by
		// navigation first.
		if (navButtonList.Count > 0 && !PopUpController.GetInstance().IsPopupActive())
		{
			currentNav.owner.SendMessage("SetControlState", 0);
		}
	}
	
	/// <summary>
	/// Runs the focused entry's action by sending its callback name to this GameObject, so the name
	/// must match a method on a component here. Nothing runs while a popup is open.
	/// </summary>
	private void OnItemSelect()
	{
		print ("OnItemSelect -> currentNav.callBack");
		if (!PopUpController.GetInstance().IsPopupActive())
		{
			SendMessage(currentNav.callBack);
		}
	}
	
	/// <summary>
	/// Moves gamepad focus in the given direction, with one special case for Up from Continue.
	/// Focus does nothing while a popup is open or when no entries are registered.
	/// </summary>
	private void OnChangeNavigation(XperiaNavDirection direction)
	{
		if (navButtonList.Count > 0 && !PopUpController.GetInstance().IsPopupActive())
		{	
			// Up from Continue jumps into the active panel. For boards or wheels, an unlocked item
			// focuses the tab and runs its callback at once (the tab just stays ON), while a
			// locked item highlights its unlock button. For trucks, focus always goes to the
			// unlock button when locked or to the plus button when unlocked, and only the
			// highlight is set.
			if (currentNav.callBack == "OnContinue" && direction == XperiaNavDirection.Up)
			{
				bool willGoStraightToFunc = true;
				UIButtonNavigation nextNav = null;
				if (currentState == SkateShopState.BoardSelection)
				{
					if (isLocked)
					{
						willGoStraightToFunc = false;
						nextNav =  GetNavigationObject(_boardUnolock);
					}
					else
					{
						nextNav = GetNavigationObject(_boardGo);
					}
				}
				else if (currentState == SkateShopState.TrucksSelection)
				{
					if (isLocked)
					{
						nextNav = GetNavigationObject(_truckUnolock);
					}
					else
					{
						nextNav = GetNavigationObject(_truckPlus);
					}
					willGoStraightToFunc = false;
				}
				else
				{
					if (isLocked)
					{
						willGoStraightToFunc = false;
						nextNav = GetNavigationObject(_wheelUnolock);
					}
					else
					{
						nextNav = GetNavigationObject(_wheelGo);
					}
				}
				
				currentNav.owner.SendMessage("SetControlState", 0);
				currentNav = nextNav;
				
				if (willGoStraightToFunc)
				{
					OnItemSelect();
				}
				else
				{
					currentNav.owner.SendMessage("SetControlState", 1);
				}
				
			}
			else
			{
				// Ordinary move to the registered neighbour. Toggle tabs are never given
				// SetControlState 0, because their ON/OFF state is their visible marker.
				UIButtonNavigation navObj = GetNavigationObject(currentNav.owner, direction);
				if (navObj != null)
				{
					UIStateToggleBtn toggleButton = currentNav.owner.GetComponent<UIStateToggleBtn>();
					if (toggleButton)
					{
					}
					else
					{
						currentNav.owner.SendMessage("SetControlState", 0);	
					}
					currentNav = navObj;
					UIStateToggleBtn nextToggleButton = currentNav.owner.GetComponent<UIStateToggleBtn>();
					// Landing on a tab runs its callback at once, which switches panels. There is
					// one exception: when the item is locked and focus comes from a non-tab
					// button, focus moves without running the callback. Moving between tabs while
					// locked still calls it, and IsLocked then shows the lock popup.
					if (nextToggleButton)
					{
						if (isLocked && !toggleButton)
						{
						}
						else
						{
							OnItemSelect();
						}
					}
					else
					{
						currentNav.owner.SendMessage("SetControlState", 1);
					}
				}
				else
				{
					print ("OnChangeNavigation -> " + direction.ToString() + " no Nav!");
				}
			}
		}
	}
	
	/// <summary>
	/// Has side effects: when the current item is locked it plays the lock sound and opens the
	/// locked-info popup before returning true. Callers therefore both test and inform with one
	/// call; read isLocked directly to check without feedback.
	/// </summary>
	private bool IsLocked()
	{
		if (isLocked == true)
		{
			PlaySoundById(UISound.LOCKED_SOUND);
			PopUpController.GetInstance().ShowLargeInfoPopup(EN_LANG.LOCKED_INFO, EN_LANG.LOCK_TEXT, this);
			
			return true;
		}
		return false;
	}

	private void OnBuyPts()
	{
		if (IsLocked() == false)
		{
			PlaySoundById(UISound.CLICK_SOUND);
			// Saves the active panel so that Start reopens it when this scene is loaded again.
			PlayerPrefs.SetInt(SKATEBOARD_ROOM_STATE, (int)currentState);
			StartCoroutine(LoadLevelByName(CONST.SKATE_SHOP));
		}
	}
	
	/// <summary>
	/// Also bound to the controller's return and device-back events. An open info popup is closed,
	/// with no popup the character scene loads, and any other popup only plays the lock sound.
	/// </summary>
	private void OnBack()
	{	
		if (PopUpController.GetInstance().IsPopupActive() == true 
			&& PopUpController.GetInstance().currentPopUp == PopupType.InfoPopup)
		{
			PopUpController.GetInstance().OnDone();
		}
		else if (!PopUpController.GetInstance().IsPopupActive())
		{
			PlaySoundById(UISound.BACK_SOUND);
			StartCoroutine(LoadLevelByName(CONST.CHARA_MOD));
		}
		else
		{
			PlaySoundById(UISound.LOCKED_SOUND);
		}
	}
	
	private void OnContinue()
	{
		// Blocked while the shown item is locked or a scene load is already under way. The
		// destination depends on the game mode.
		if (IsLocked() == false && UIController.isLoading == false)
		{
			SkatingVoiceOverHandler.Instance.PlayBoardConfirmSFX();
			PlaySoundById(UISound.CONTINUE_SOUND);
			
			if (CONST.GAME_MODE == GameMode.MultiPlayer)
			{
				StartCoroutine(LoadLevelByName(CONST.MULTI_PLAYER));
			}
			else
			{
				StartCoroutine(LoadLevelByName(CONST.LEVEL_SELECTION));	
			}
		}
	}

	/// <summary>
	/// When the item is locked, the panel stays and the board tab is set back to ON or OFF to match
	/// the panel still shown. Otherwise the current panel slides out towards boards; on the boards
	/// panel already, the tab is only held ON.
	/// </summary>
	private void OnBoard()
	{
		if (IsLocked())
		{
			if (currentState == SkateShopState.BoardSelection)
			{
				boardBTN.SetToggleState("ON");
			}
			else
			{	
				boardBTN.SetToggleState("OFF");
			}
		}
		else if (currentState == SkateShopState.TrucksSelection)
		{
			PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
			TruckSelectionSlideOut(SkateShopState.BoardSelection);
		}
		else if (currentState == SkateShopState.WheelsSelection)
		{
			PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
			WheelSelectionSlideOut(SkateShopState.BoardSelection);
		}
		else
		{
			boardBTN.SetToggleState("ON");
		}
	}

	/// <summary>
	/// Same pattern as OnBoard, targeting the trucks panel.
	/// </summary>
	private void OnTrucks()
	{	
		if (IsLocked())
		{
			if (currentState == SkateShopState.TrucksSelection)
			{
				trucksBTN.SetToggleState("ON");
			}
			else
			{	
				trucksBTN.SetToggleState("OFF");
			}
		}
		else if (currentState == SkateShopState.BoardSelection)
		{
			PlaySoundById(UISound.CHANGE_SELECTION_SOUND); 
			BoardSelectionSlideOut(SkateShopState.TrucksSelection);
		}
		else if (currentState == SkateShopState.WheelsSelection)
		{
			PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
			WheelSelectionSlideOut(SkateShopState.TrucksSelection);
		}
		else
		{
			trucksBTN.SetToggleState("ON");
		}
	}

	/// <summary>
	/// Same pattern as OnBoard, targeting the wheels panel.
	/// </summary>
	private void OnWheels()
	{
		if (IsLocked())
		{
			if (currentState == SkateShopState.WheelsSelection)
			{
				wheelsBTN.SetToggleState("ON");
			}
			else
			{	
				wheelsBTN.SetToggleState("OFF");
			}
		}
		else if (currentState == SkateShopState.BoardSelection)
		{
			PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
			BoardSelectionSlideOut(SkateShopState.WheelsSelection);
		}
		else if (currentState == SkateShopState.TrucksSelection)
		{
			PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
			TruckSelectionSlideOut(SkateShopState.WheelsSelection);
		}
		else
		{
			wheelsBTN.SetToggleState("ON");
		}
	}
	
	/// <summary>
	/// Steps the active panel's list back one item. Update also reaches this through SendMessage on
	/// a swipe.
	/// </summary>
	private void OnLeftArrow()
	{	
		PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
		
		if (currentState == SkateShopState.BoardSelection)
		{
			PrevBoard();
		}
		else if (currentState == SkateShopState.TrucksSelection)
		{
			PrevTruck();
		}
		else if (currentState == SkateShopState.WheelsSelection)
		{
			PrevWheel();
		}
	}
	
	/// <summary>
	/// Steps the active panel's list forward one item. Update also reaches this on a swipe.
	/// </summary>
	private void OnRightArrow()
	{	
		PlaySoundById(UISound.CHANGE_SELECTION_SOUND);

		if (currentState == SkateShopState.BoardSelection)
		{
			NextBoard();
		}
		else if (currentState == SkateShopState.TrucksSelection)
		{
			NextTruck();
		}
		else if (currentState == SkateShopState.WheelsSelection)
		{
			NextWheel();
		}
	}
	
	/// <summary>
	/// Reads only the first touch. A swipe counts when the finger lifts inside swipeArea and its
	/// horizontal travel exceeds CONST.LONG_SWIPE_DX; the start point may lie outside. For example,
	/// a start x of 300 and an end x of 150 give dx = -150, which, if over the threshold, calls
	/// OnRightArrow and shows the next item.
	/// </summary>
	public override void Update ()
	{ 
		if (Input.touchCount > 0)
		{
			Touch ourFinger = Input.touches[0];
			
			if (ourFinger.phase == TouchPhase.Began)
			{
				startedTouch = true;
				touchStartPoint = ourFinger.position;
			}
			if (ourFinger.phase == TouchPhase.Canceled)
			{
				startedTouch = false;
			}
			
			if (ourFinger.phase == TouchPhase.Ended)
			{
				Vector2 swipeDelta = ourFinger.position - touchStartPoint;
				if (swipeArea.Contains(ourFinger.position))
				{
					if (Mathf.Abs(swipeDelta.x) > CONST.LONG_SWIPE_DX)
					{
						if (!PopUpController.GetInstance().IsPopupActive())
						{
							if (swipeDelta.x > 0)
							{
								// A positive dx (a swipe to the right) goes to the previous item,
								// like a page being pulled back.
								SendMessage("OnLeftArrow");
							}
							else
							{
								SendMessage("OnRightArrow");						
							}
						}
					}
				}
			}
		}
	}
	
	
	
	
	private GameObject bUnlockGO;
	private GameObject bOwnedGO;
	
	private SpriteText boardTitle;
	private GameObject boardProductGO;
	private GameObject boardUICompoGO;
	private GameObject boardDescGO;
	
	/// <summary>
	/// Wires the board panel's unlock button and caches the title text, product list and
	/// description list. The description list lives under UI_COMPO, not directly under the panel.
	/// </summary>
	private void ConfigBaord()
	{
		GameObject uiGo = null;
		RRUIButton btn = null;
		
		bOwnedGO = Utils.FindChildByName(boardGO, "OWNED");
		
		uiGo = Utils.FindChildByName(boardGO, "BTN_UNLOCK");
		btn = uiGo.GetComponent<RRUIButton>();
		btn.scriptWithMethodToInvoke = this;
		btn.methodToInvoke = "OnUnlockBaord";
		bUnlockGO = uiGo;
		
		uiGo = Utils.FindChildByName(boardGO, "TITLE_TEXT");
		boardTitle = uiGo.GetComponent<SpriteText>();
		boardProductGO = Utils.FindChildByName(boardGO, "PRODUCT_LIST");
		boardUICompoGO = Utils.FindChildByName(boardGO, "UI_COMPO");
		boardDescGO = Utils.FindChildByName(boardUICompoGO, "DESC_LIST");
	}
	
	private void OnUnlockBaord()
	{
		PlaySoundById(UISound.CLICK_SOUND);
		// The hint text is indexed by item id, so BOARD_HOWTO needs an entry for every board id
		// that can be shown.
		PopUpController.GetInstance().ShowLargeInfoPopup(EN_LANG.BOARD_HOWTO[boardIndex], EN_LANG.TIPS_TITLE, this);
	}
	
	private GameObject tUnlockGO;
	private GameObject tOwnedGO;
	
	private SpriteText trucksTitle;
	private GameObject trucksProductGO;
	private GameObject trucksUICompoGO;
	private GameObject trucksDescGO;
	private GameObject trucksTightNessGO;

	/// <summary>
	/// Minus, plus and a tap on the tightness toggle itself all change tightness; the tap moves
	/// forward like plus.
	/// </summary>
	private void ConfigTrucks()
	{
		GameObject uiGo = null;
		RRUIButton btn = null;
		UIStateToggleBtn tightnessBTN = null;
		
		tOwnedGO = Utils.FindChildByName(trucksGO, "OWNED");
		
		uiGo = Utils.FindChildByName(trucksGO, "BTN_UNLOCK");
		btn = uiGo.GetComponent<RRUIButton>();
		btn.scriptWithMethodToInvoke = this;
		btn.methodToInvoke = "OnUnlockTrucks";
		tUnlockGO = uiGo;
		
		uiGo = Utils.FindChildByName(trucksGO, "TITLE_TEXT");
		trucksTitle = uiGo.GetComponent<SpriteText>();
		trucksProductGO = Utils.FindChildByName(trucksGO, "PRODUCT_LIST");
		trucksUICompoGO = Utils.FindChildByName(trucksGO, "UI_COMPO");
		trucksDescGO = Utils.FindChildByName(trucksUICompoGO, "DESC_LIST");
		trucksTightNessGO = Utils.FindChildByName(trucksUICompoGO, "TIGHTNESS");
		
		uiGo = Utils.FindChildByName(trucksUICompoGO, "BTN_MINUS");
		btn = uiGo.GetComponent<RRUIButton>();
		btn.scriptWithMethodToInvoke = this;
		btn.methodToInvoke = "OnPrevTightness";
		
		uiGo = Utils.FindChildByName(trucksUICompoGO, "BTN_PLUS");
		btn = uiGo.GetComponent<RRUIButton>();
		btn.scriptWithMethodToInvoke = this;
		btn.methodToInvoke = "OnNextTightness";
		
		tightnessBTN = trucksTightNessGO.GetComponent<UIStateToggleBtn>();
		tightnessBTN.scriptWithMethodToInvoke = this;
		tightnessBTN.methodToInvoke = "OnNextTightness";
	}
	
	private void OnUnlockTrucks()
	{
		PlaySoundById(UISound.CLICK_SOUND);
		// TRUCK_HOWTO is indexed by truck id in the same way as the board hints.
		PopUpController.GetInstance().ShowLargeInfoPopup(EN_LANG.TRUCK_HOWTO[truckIndex], EN_LANG.TIPS_TITLE, this);
	}
	
	private void OnPrevTightness()
	{
		PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
		// Tightness is read from PlayerPrefs with a default of 2, so it is one global setting, not
		// stored per truck. Adding maxLevel before % keeps the operand non-negative. For example,
		// if MAX_LEVEL is 3, level 0 becomes (0 - 1 + 3) % 3 = 2.
		int level = PlayerPrefs.GetInt(CONST.KEY_TRUCKS_TYPE, 2);
		int maxLevel = (int)TruckLevel.MAX_LEVEL;
		level = (level - 1 + maxLevel) % maxLevel;
		
		SetTrucks((TruckLevel)level);
	}
	
	private void OnNextTightness()
	{
		PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
		int level = PlayerPrefs.GetInt(CONST.KEY_TRUCKS_TYPE, 2);
		int maxLevel = (int)TruckLevel.MAX_LEVEL;
		// Wraps forward. For example, with maxLevel 3, level 2 becomes 0.
		level = (level + 1) % maxLevel;
		
		SetTrucks((TruckLevel)level);
	}
	
	/// <summary>
	/// Shows the level by setting the toggle to the enum member's name, so the toggle's state names
	/// must match TruckLevel's names. It then saves the level.
	/// </summary>
	private void SetTrucks(TruckLevel level)
	{	
		UIStateToggleBtn btnToggle = null;
		btnToggle = trucksTightNessGO.GetComponent<UIStateToggleBtn>();
		btnToggle.SetToggleState(level.ToString());
		
		PlayerPrefs.SetInt(CONST.KEY_TRUCKS_TYPE, (int)level);
	}
	
	private GameObject wUnlockGO;
	private GameObject wOwnedGO;
	
	private SpriteText wheelsTitle;
	private GameObject wheelsProductGO;
	private GameObject wheelsUICompoGO;
	private GameObject wheelsDescGO;
	
	/// <summary>
	/// Wires the wheel panel's unlock button and caches its title, product list and description
	/// list, in the same layout as the board panel.
	/// </summary>
	private void ConfigWheels()
	{
		GameObject uiGo = null;
		RRUIButton btn = null;
		
		wOwnedGO = Utils.FindChildByName(wheelsGO, "OWNED");
		
		uiGo = Utils.FindChildByName(wheelsGO, "BTN_UNLOCK");
		btn = uiGo.GetComponent<RRUIButton>();
		btn.scriptWithMethodToInvoke = this;
		btn.methodToInvoke = "OnUnlockWheels";
		wUnlockGO = uiGo;
		
		uiGo = Utils.FindChildByName(wheelsGO, "TITLE_TEXT");
		wheelsTitle = uiGo.GetComponent<SpriteText>();
		wheelsProductGO = Utils.FindChildByName(wheelsGO, "PRODUCT_LIST");
		wheelsUICompoGO = Utils.FindChildByName(wheelsGO, "UI_COMPO");
		wheelsDescGO = Utils.FindChildByName(wheelsUICompoGO, "DESC_LIST");
	}
	
	private void OnUnlockWheels()
	{
		PlaySoundById(UISound.CLICK_SOUND);
		// WHEEL_HOWTO is indexed by wheel id in the same way as the board hints.
		PopUpController.GetInstance().ShowLargeInfoPopup(EN_LANG.WHEEL_HOWTO[wheelIndex], EN_LANG.TIPS_TITLE, this);
	}
	
	/// <summary>
	/// Shows only the board panel, sets the tabs and title, and loads the id from the profile. If
	/// that id is not in VISIBLE_BOARD, IndexOf gives -1: the next item is then (-1 + 1) % max = 0
	/// and the previous one is max - 2. Shared elements are snapped to their offset and tweened
	/// back to 0. The state is set before SyncBoard.
	/// </summary>
	private void BoardSelectionSlideIn()
	{	
		boardGO.BroadcastMessage("Hide", false, SendMessageOptions.DontRequireReceiver);
		trucksGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
		wheelsGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
		
		boardBTN.SetToggleState("ON");
		trucksBTN.SetToggleState("OFF");
		wheelsBTN.SetToggleState("OFF");
		titleBTN.SetToggleState("BOARD");
		
		boardIndex = currentProfile.BoardIndex;
		boardListIndex = PLAYER_CONST.VISIBLE_BOARD.IndexOf(boardIndex);
		
		backBTN.transform.localPosition = new Vector3(-xOffSet, backBTN.transform.localPosition.y, backBTN.transform.localPosition.z);
		iTween.MoveTo(backBTN, iTween.Hash( "x", 0, "islocal", true, "time", simulationTime, "easeType", "linear"));
		titleGO.transform.localPosition = new Vector3(-xOffSet, titleGO.transform.localPosition.y, titleGO.transform.localPosition.z);
		iTween.MoveTo(titleGO, iTween.Hash("x", 0, "islocal", true, "time", simulationTime, "easeType", "linear"));
		boardProductGO.transform.localPosition = new Vector3(boardProductGO.transform.localPosition.x, xOffSet, boardProductGO.transform.localPosition.z);
		iTween.MoveTo(boardProductGO, iTween.Hash("y", 0, "islocal", true, "time", simulationTime, "easeType", "spring"));
		boardUICompoGO.transform.localPosition = new Vector3(xOffSet, boardUICompoGO.transform.localPosition.y, boardUICompoGO.transform.localPosition.z);
		iTween.MoveTo(boardUICompoGO, iTween.Hash("x", 0, "islocal", true, "time", simulationTime, "easeType", "linear"));
		continueBTN.transform.localPosition = new Vector3(xOffSet, continueBTN.transform.localPosition.y, continueBTN.transform.localPosition.z);
		iTween.MoveTo(continueBTN, iTween.Hash( "x", 0, "islocal", true, "time", simulationTime, "easeType", "linear"));
		
		currentState = SkateShopState.BoardSelection;
		SyncBoard();
	}
	
	/// <summary>
	/// Sets the tabs at once, schedules the matching SlideIn after simulationTime, and tweens the
	/// board elements away. A nextState other than trucks or wheels only tweens out, with nothing
	/// scheduled. Arrow presses during the delay still act on the board list because currentState
	/// has not changed yet.
	/// </summary>
	private void BoardSelectionSlideOut(SkateShopState nextState)
	{
		if (nextState == SkateShopState.TrucksSelection)
		{
			boardBTN.SetToggleState("OFF");
			trucksBTN.SetToggleState("ON");
			wheelsBTN.SetToggleState("OFF");
			Invoke("TruckSelectionSlideIn", simulationTime);
		}
		else if (nextState == SkateShopState.WheelsSelection)
		{
			boardBTN.SetToggleState("OFF");
			trucksBTN.SetToggleState("OFF");
			wheelsBTN.SetToggleState("ON");
			Invoke("WheelSelectionSlideIn", simulationTime);
		}
		iTween.MoveTo(backBTN, iTween.Hash( "x", -xOffSet, "islocal", true, "time", simulationTime, "easeType", "linear"));
		iTween.MoveTo(titleGO, iTween.Hash("x", -xOffSet, "islocal", true, "time", simulationTime, "easeType", "linear"));
		iTween.MoveTo(boardProductGO, iTween.Hash("y", xOffSet, "islocal", true, "time", simulationTime, "easeType", "spring"));
		iTween.MoveTo(boardUICompoGO, iTween.Hash("x", xOffSet, "islocal", true, "time", simulationTime, "easeType", "linear"));
		iTween.MoveTo(continueBTN, iTween.Hash( "x", xOffSet, "islocal", true, "time", simulationTime, "easeType", "linear"));
	}
	
	/// <summary>
	/// Same sequence as BoardSelectionSlideIn, for the trucks panel and VISIBLE_TRUCK.
	/// </summary>
	private void TruckSelectionSlideIn()
	{
		boardGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
		trucksGO.BroadcastMessage("Hide", false, SendMessageOptions.DontRequireReceiver);
		wheelsGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
		
		boardBTN.SetToggleState("OFF");
		trucksBTN.SetToggleState("ON");
		wheelsBTN.SetToggleState("OFF");
		titleBTN.SetToggleState("TRUCKS");
		
		truckIndex = currentProfile.TruckIndex;
		truckListIndex = PLAYER_CONST.VISIBLE_TRUCK.IndexOf(truckIndex);
		
		backBTN.transform.localPosition = new Vector3(-xOffSet, backBTN.transform.localPosition.y, backBTN.transform.localPosition.z);
		iTween.MoveTo(backBTN, iTween.Hash( "x", 0, "islocal", true, "time", simulationTime, "easeType", "linear"));
		titleGO.transform.localPosition = new Vector3(-xOffSet, titleGO.transform.localPosition.y, titleGO.transform.localPosition.z);
		iTween.MoveTo(titleGO, iTween.Hash("x", 0, "islocal", true, "time", simulationTime, "easeType", "linear"));
		trucksProductGO.transform.localPosition = new Vector3(trucksProductGO.transform.localPosition.x, xOffSet, trucksProductGO.transform.localPosition.z);
		iTween.MoveTo(trucksProductGO, iTween.Hash("y", 0, "islocal", true, "time", simulationTime, "easeType", "spring"));
		trucksUICompoGO.transform.localPosition = new Vector3(xOffSet, trucksUICompoGO.transform.localPosition.y, trucksUICompoGO.transform.localPosition.z);
		iTween.MoveTo(trucksUICompoGO, iTween.Hash("x", 0, "islocal", true, "time", simulationTime, "easeType", "linear"));
		continueBTN.transform.localPosition = new Vector3(xOffSet, continueBTN.transform.localPosition.y, continueBTN.transform.localPosition.z);
		iTween.MoveTo(continueBTN, iTween.Hash( "x", 0, "islocal", true, "time", simulationTime, "easeType", "linear"));
		
		currentState = SkateShopState.TrucksSelection;
		SyncTruck();
	}
	
	/// <summary>
	/// Mirror of BoardSelectionSlideOut for the trucks panel.
	/// </summary>
	private void TruckSelectionSlideOut(SkateShopState nextState)
	{
		if (nextState == SkateShopState.BoardSelection)
		{
			boardBTN.SetToggleState("ON");
			trucksBTN.SetToggleState("OFF");
			wheelsBTN.SetToggleState("OFF");
			Invoke("BoardSelectionSlideIn", simulationTime);
		}
		else if (nextState == SkateShopState.WheelsSelection)
		{
			boardBTN.SetToggleState("OFF");
			trucksBTN.SetToggleState("OFF");
			wheelsBTN.SetToggleState("ON");
			Invoke("WheelSelectionSlideIn", simulationTime);
		}
		iTween.MoveTo(backBTN, iTween.Hash( "x", -xOffSet, "islocal", true, "time", simulationTime, "easeType", "linear"));
		iTween.MoveTo(titleGO, iTween.Hash("x", -xOffSet, "islocal", true, "time", simulationTime, "easeType", "linear"));
		iTween.MoveTo(trucksProductGO, iTween.Hash("y", xOffSet, "islocal", true, "time", simulationTime, "easeType", "spring"));
		iTween.MoveTo(trucksUICompoGO, iTween.Hash("x", xOffSet, "islocal", true, "time", simulationTime, "easeType", "linear"));
		iTween.MoveTo(continueBTN, iTween.Hash( "x", xOffSet, "islocal", true, "time", simulationTime, "easeType", "linear"));
	}
	
	/// <summary>
	/// Same sequence as BoardSelectionSlideIn, for the wheels panel and VISIBLE_WHEEL.
	/// </summary>
	private void WheelSelectionSlideIn()
	{
		boardGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
		trucksGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
		wheelsGO.BroadcastMessage("Hide", false, SendMessageOptions.DontRequireReceiver);
		
		boardBTN.SetToggleState("OFF");
		trucksBTN.SetToggleState("OFF");
		wheelsBTN.SetToggleState("ON");
		titleBTN.SetToggleState("WHEELS");
		
		wheelIndex = currentProfile.WheelIndex;
		wheelListIndex = PLAYER_CONST.VISIBLE_WHEEL.IndexOf(wheelIndex);
		
		backBTN.transform.localPosition = new Vector3(-xOffSet, backBTN.transform.localPosition.y, backBTN.transform.localPosition.z);
		iTween.MoveTo(backBTN, iTween.Hash( "x", 0, "islocal", true, "time", simulationTime, "easeType", "linear"));
		titleGO.transform.localPosition = new Vector3(-xOffSet, titleGO.transform.localPosition.y, titleGO.transform.localPosition.z);
		iTween.MoveTo(titleGO, iTween.Hash("x", 0, "islocal", true, "time", simulationTime, "easeType", "linear"));
		wheelsProductGO.transform.localPosition = new Vector3(wheelsProductGO.transform.localPosition.x, xOffSet, wheelsProductGO.transform.localPosition.z);
		iTween.MoveTo(wheelsProductGO, iTween.Hash("y", 0, "islocal", true, "time", simulationTime, "easeType", "spring"));
		wheelsUICompoGO.transform.localPosition = new Vector3(xOffSet, wheelsUICompoGO.transform.localPosition.y, wheelsUICompoGO.transform.localPosition.z);
		iTween.MoveTo(wheelsUICompoGO, iTween.Hash("x", 0, "islocal", true, "time", simulationTime, "easeType", "linear"));
		continueBTN.transform.localPosition = new Vector3(xOffSet, continueBTN.transform.localPosition.y, continueBTN.transform.localPosition.z);
		iTween.MoveTo(continueBTN, iTween.Hash( "x", 0, "islocal", true, "time", simulationTime, "easeType", "linear"));
		
		currentState = SkateShopState.WheelsSelection;
		SyncWheel();
	}
	
	/// <summary>
	/// Mirror of BoardSelectionSlideOut for the wheels panel.
	/// </summary>
	private void WheelSelectionSlideOut(SkateShopState nextState)
	{
		if (nextState == SkateShopState.BoardSelection)
		{
			boardBTN.SetToggleState("ON");
			trucksBTN.SetToggleState("OFF");
			wheelsBTN.SetToggleState("OFF");
			Invoke("BoardSelectionSlideIn", simulationTime);
		}
		else if (nextState == SkateShopState.TrucksSelection)
		{
			boardBTN.SetToggleState("OFF");
			trucksBTN.SetToggleState("ON");
			wheelsBTN.SetToggleState("OFF");
			Invoke("TruckSelectionSlideIn", simulationTime);
		}
		iTween.MoveTo(backBTN, iTween.Hash( "x", -xOffSet, "islocal", true, "time", simulationTime, "easeType", "linear"));
		iTween.MoveTo(titleGO, iTween.Hash("x", -xOffSet, "islocal", true, "time", simulationTime, "easeType", "linear"));
		iTween.MoveTo(wheelsProductGO, iTween.Hash("y", xOffSet, "islocal", true, "time", simulationTime, "easeType", "spring"));
		iTween.MoveTo(wheelsUICompoGO, iTween.Hash("x", xOffSet, "islocal", true, "time", simulationTime, "easeType", "linear"));
		iTween.MoveTo(continueBTN, iTween.Hash( "x", xOffSet, "islocal", true, "time", simulationTime, "easeType", "linear"));
	}
	
	/// <summary>
	/// Wraps within the visible list. For example, with 4 entries, position 0 goes back to 3. Each
	/// visible list needs at least one entry, since the modulo divides by its count.
	/// </summary>
	private void PrevBoard()
	{
		int max = PLAYER_CONST.VISIBLE_BOARD.Count;
		boardListIndex = (boardListIndex - 1 + max) % max;
		boardIndex = PLAYER_CONST.VISIBLE_BOARD[boardListIndex];
		SyncBoard();
	}
	
	private void NextBoard()
	{
		int max = PLAYER_CONST.VISIBLE_BOARD.Count;
		boardListIndex = (boardListIndex + 1) % max;
		boardIndex = PLAYER_CONST.VISIBLE_BOARD[boardListIndex];
		SyncBoard();
	}
	
	
	/// <summary>
	/// Wraps within VISIBLE_TRUCK in the same way as the board list.
	/// </summary>
	private void PrevTruck()
	{
		int max = PLAYER_CONST.VISIBLE_TRUCK.Count;
		truckListIndex = (truckListIndex  - 1 + max) % max;
		truckIndex = PLAYER_CONST.VISIBLE_TRUCK[truckListIndex];
		SyncTruck();
	}
	
	private void NextTruck()
	{
		int max = PLAYER_CONST.VISIBLE_TRUCK.Count;
		truckListIndex = (truckListIndex  + 1) % max;
		truckIndex = PLAYER_CONST.VISIBLE_TRUCK[truckListIndex];
		SyncTruck();
	}
	
	/// <summary>
	/// Wraps within VISIBLE_WHEEL in the same way as the board list.
	/// </summary>
	private void PrevWheel()
	{
		int max = PLAYER_CONST.VISIBLE_WHEEL.Count;
		wheelListIndex = (wheelListIndex - 1 + max) % max;
		wheelIndex = PLAYER_CONST.VISIBLE_WHEEL[wheelListIndex];
		SyncWheel();
	}
	
	private void NextWheel()
	{
		int max = PLAYER_CONST.VISIBLE_WHEEL.Count;
		wheelListIndex = (wheelListIndex + 1) % max;
		wheelIndex = PLAYER_CONST.VISIBLE_WHEEL[wheelListIndex];
		SyncWheel();
	}
	
	/// <summary>
	/// Hides every product and description, then shows the child named id + 1; for example, board 0
	/// shows "1". A locked board shows the lock pad and unlock button and leaves the profile
	/// untouched, so the profile keeps the last unlocked pick. An unlocked board is saved to the
	/// profile at once, with no separate confirm step.
	/// </summary>
	private void SyncBoard()
	{
		GameObject uiGO = null;
		
		boardProductGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
		boardDescGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
		uiGO = Utils.FindChildByName(boardProductGO, (boardIndex + 1).ToString());
		uiGO.BroadcastMessage("Hide", false, SendMessageOptions.DontRequireReceiver);
		uiGO = Utils.FindChildByName(boardDescGO, (boardIndex + 1).ToString());
		uiGO.BroadcastMessage("Hide", false, SendMessageOptions.DontRequireReceiver);

		isLocked = currentProfile.IsBoardLocked(boardIndex);	
		
		boardTitle.Text = PLAYER_CONST.GetBoardTitle(boardIndex);
	
		if (isLocked)
		{	
			lockPadGO.SendMessage("Hide", false);
			
			bOwnedGO.SendMessage("Hide", true);
			bUnlockGO.SendMessage("Hide", false);
		}
		else
		{
			lockPadGO.SendMessage("Hide", true);
			
			bOwnedGO.SendMessage("Hide", false);
			bUnlockGO.SendMessage("Hide", true);
			currentProfile.BoardIndex = boardIndex;
		}
		
		// The counter starts at 1, and the opening SlideIn counts as one change. For example, with
		// SKATE_BOARD_VO_COUNT at 3, the line plays on the 3rd, 6th and later multiple calls.
		if (boardChangeCount % CONST.SKATE_BOARD_VO_COUNT == 0)
		{
			SkatingVoiceOverHandler.Instance.PlayBoardSelectionSFX();
		}
		boardChangeCount++;
	}
	
	private void SyncTruck()
	{
		GameObject uiGO = null;
		
		trucksProductGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
		trucksDescGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
		uiGO = Utils.FindChildByName(trucksProductGO, (truckIndex + 1).ToString());
		uiGO.BroadcastMessage("Hide", false, SendMessageOptions.DontRequireReceiver);
		uiGO = Utils.FindChildByName(trucksDescGO, (truckIndex + 1).ToString());
		uiGO.BroadcastMessage("Hide", false, SendMessageOptions.DontRequireReceiver);
		
		isLocked = currentProfile.IsTruckLocked(truckIndex);	
		trucksTitle.Text = PLAYER_CONST.GetTruckTitle(truckIndex);
		
		// Re-applies the stored tightness each time, so the toggle always shows the saved level
		// after a truck change.
		TruckLevel truckLv = (TruckLevel)PlayerPrefs.GetInt(CONST.KEY_TRUCKS_TYPE, 2);
		SetTrucks(truckLv);
		
		if (isLocked)
		{	
			lockPadGO.SendMessage("Hide", false);
			
			tOwnedGO.SendMessage("Hide", true);
			tUnlockGO.SendMessage("Hide", false);
		}
		else
		{
			lockPadGO.SendMessage("Hide", true);
			
			tOwnedGO.SendMessage("Hide", false);
			tUnlockGO.SendMessage("Hide", true);
			currentProfile.TruckIndex = truckIndex;
		}
	}
	
	/// <summary>
	/// Same steps as SyncBoard for wheels, with no voice line and no tightness.
	/// </summary>
	private void SyncWheel()
	{
		GameObject uiGO = null;
		
		wheelsProductGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
		wheelsDescGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
		uiGO = Utils.FindChildByName(wheelsProductGO, (wheelIndex + 1).ToString());
		uiGO.BroadcastMessage("Hide", false, SendMessageOptions.DontRequireReceiver);
		uiGO = Utils.FindChildByName(wheelsDescGO, (wheelIndex + 1).ToString());
		uiGO.BroadcastMessage("Hide", false, SendMessageOptions.DontRequireReceiver);

		isLocked = currentProfile.IsWheelLocked(wheelIndex);		
		wheelsTitle.Text = PLAYER_CONST.GetWheelTitle(wheelIndex);
		
		if (isLocked)
		{	
			lockPadGO.SendMessage("Hide", false);
			
			wOwnedGO.SendMessage("Hide", true);
			wUnlockGO.SendMessage("Hide", false);
		}
		else
		{
			lockPadGO.SendMessage("Hide", true);
			
			wOwnedGO.SendMessage("Hide", false);
			wUnlockGO.SendMessage("Hide", true);
			currentProfile.WheelIndex = wheelIndex;
		}
	}
	
}
