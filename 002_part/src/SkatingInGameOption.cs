/*
 * The in-game pause menu. Start finds four panels in the loaded prefab, binds each button to a
 * handler by method name, builds keypad navigation links, hides every panel except the game option
 * one, pauses the game, mutes skating effects and puts the GUI in edit mode. Each button shows one
 * panel and hides the rest by broadcasting "Hide". Each settings toggle reads its value from
 * PlayerPrefs, moves to the next value, shows the child button for that value and saves it. Keypad
 * events move currentNav along the links and run the selected entry's callback through
 * SendMessage.
 */
using UnityEngine;

public class SkatingInGameOption : UIController {
	
	/// <summary>
	/// Set to MainOption by OnMainOption and to AdjustOption by OnAdjustControl.
	/// </summary>
	public  InGameOptionState	currentState;
	
	/// <summary>
	/// Panel roots found by child name in Start. Each is shown or hidden as a whole by broadcasting
	/// "Hide" to all its children.
	/// </summary>
	GameObject			    	adjustOptionGO;
	GameObject			    	gameOptionGO;
	GameObject			    	navigationGO;
	GameObject			    	positionGO;
	
	SkatingEngine				engine;
	
	/// <summary>
	/// True while the trick list is open. While it is set, OnItemSelect and OnChangeNavigation
	/// ignore keypad input, until OnViewTrickClose clears it.
	/// </summary>
	bool						trickIsViewing;
	GameObject					trickGo;

	public override void Awake(){
		// Prefab names for the three screen sizes, assigned before base.Awake runs.
		prefab480 = "UI_INGAME_OPTION_480";
		prefab960 = "UI_INGAME_OPTION_960";
		prefab1024 = "UI_INGAME_OPTION_1024";
		
		base.Awake();
	}
	
	public override void Start () {
		base.Start();
		
		// These lookups search prefabGO, so they come after base.Start.
		adjustOptionGO = Utils.FindChildByName(prefabGO, "ADJUST_CONTROL");
		gameOptionGO = Utils.FindChildByName(prefabGO, "GAME_OPTION");
		navigationGO = Utils.FindChildByName(prefabGO, "NAVIGATION");
		positionGO = Utils.FindChildByName(prefabGO, "POSITION");
		
		// Each Config method reads only its own panel field, so the panels must be found first.
		// Hiding comes after wiring so the lookups still see every child.
		ConfigPosition();
		ConfigNavigation();
		ConfigGameOption();
		ConfigAdjustControl();
		
		positionGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
		navigationGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
		adjustOptionGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
		
		// Used only by OnMainMenu in FreeSkate mode.
		engine = (SkatingEngine)FindObjectOfType(typeof(SkatingEngine));
		
		// The game stays paused while the menu is open. OnMainMenu and OnReStart set the time
		// scale back to 1 before leaving the scene.
		GameController.INSTANCE.PauseGame();
		SkatingSoundHandler.INSTANCE.mute_sktingFX(true);
		
		SkatingGUIHandler.INSTANCE.ChangeUIMode(CONST.EDIT_MODE);
	
	}
	
	/// <summary>
	/// Binds the five main buttons by method name. The fourth and fifth AddNavButton arguments link
	/// each button to the one before and after it, with null at both ends of the chain.
	/// </summary>
	void ConfigGameOption(){
		UIButton		uiButton				= null;
		GameObject 		buttonGO 				= null;			
		
		buttonGO = Utils.FindChildByName(gameOptionGO, "BTN_MAIN_MENU");
		GameObject btn1 = buttonGO;
		uiButton = buttonGO.GetComponent<UIButton>();
		uiButton.scriptWithMethodToInvoke = this;
		uiButton.methodToInvoke = "OnMainMenu";
		
		buttonGO = Utils.FindChildByName(gameOptionGO, "BTN_RESTART");
		GameObject btn2 = buttonGO;
		uiButton = buttonGO.GetComponent<UIButton>();
		uiButton.scriptWithMethodToInvoke = this;
		uiButton.methodToInvoke = "OnReStart";
		
		buttonGO = Utils.FindChildByName(gameOptionGO, "BTN_VIEW_TRICK");
		GameObject btn3 = buttonGO;
		uiButton = buttonGO.GetComponent<UIButton>();
		uiButton.scriptWithMethodToInvoke = this;
		uiButton.methodToInvoke = "OnViewTrick";
		
		buttonGO = Utils.FindChildByName(gameOptionGO, "BTN_ADJUST_CONTROL");
		GameObject btn4 = buttonGO;
		uiButton = buttonGO.GetComponent<UIButton>();
		uiButton.scriptWithMethodToInvoke = this;
		uiButton.methodToInvoke = "OnAdjustControl";
		
		buttonGO = Utils.FindChildByName(gameOptionGO, "BTN_RESUME");
		GameObject btn5 = buttonGO;
		uiButton = buttonGO.GetComponent<UIButton>();
		uiButton.scriptWithMethodToInvoke = this;
		uiButton.methodToInvoke = "OnResumeGame";
		
		AddNavButton(btn1, null, null, null, btn2, "OnMainMenu");
		AddNavButton(btn2, null, null, btn1, btn3, "OnReStart");
		AddNavButton(btn3, null, null, btn2, btn4, "OnViewTrick");
		AddNavButton(btn4, null, null, btn3, btn5, "OnAdjustControl");
		AddNavButton(btn5, null, null, btn4, null, "OnResumeGame");
	}
	
	/// <summary>
	/// Restores normal time, then leaves. FreeSkate hands the exit to the engine's "exit_game";
	/// every other mode runs ExitGame on this object.
	/// </summary>
	void OnMainMenu(){
		
		GameController.INSTANCE.AdjustTimeScale(1);
		
		PlaySoundById(UISound.CLICK_SOUND);
		
		if(CONST.GAME_MODE == GameMode.FreeSkate){
			engine.SendMessage("exit_game");
		}else{
			this.SendMessage("ExitGame");
		}
		
	}
	
	/// <summary>
	/// Saves "quited" as the game state, then picks the next scene. Career in the Lite app loads
	/// the upgrade scene, full Career loads level selection, and any other mode loads the
	/// multiplayer scene.
	/// </summary>
	void ExitGame(){
		PlayerPrefs.SetString(CONST.KEY_GAME_STATE,"quited");
		
		if(CONST.GAME_MODE == GameMode.Career){
			
			if(CONST.AppTypeLite == AppType.Lite){
				Application.LoadLevel(CONST.UPGRADE_LITE);
			}else{
				Application.LoadLevel(CONST.LEVEL_SELECTION);
			}
		}else{
			Application.LoadLevel(CONST.MULTI_PLAYER);
		}
	}
	
	/// <summary>
	/// Reloads the scene saved under KEY_CURRENT_SCENE. If that key was never set, it falls back to
	/// the main menu.
	/// </summary>
	void OnReStart(){
		
		GameController.INSTANCE.AdjustTimeScale(1);
		
		PlaySoundById(UISound.CLICK_SOUND);
		
		string currentScene = PlayerPrefs.GetString(CONST.KEY_CURRENT_SCENE, CONST.MAIN_MENU);
		RRDebug.Log(currentScene);
		Application.LoadLevel(currentScene);
		
	}
	
	void OnViewTrick (){
		PlaySoundById(UISound.CLICK_SOUND);
		
		trickIsViewing = true;
		trickGo = CONST.ShowTrickList();
		// The trick list is parented under this menu object.
		trickGo.transform.parent = transform;
	}
	
	/// <summary>
	/// Keypad input was ignored while the list was open, so the remembered entry is highlighted
	/// again here.
	/// </summary>
	void OnViewTrickClose(){
		trickIsViewing = false;
		
		if(currentNav != null){
			currentNav.owner.SendMessage("SetControlState", NavControlState.Selected);
		}
	}
	
	/// <summary>
	/// Shows only the game option panel.
	/// </summary>
	public  void OnMainOption(){
		
		currentState = InGameOptionState.MainOption;
		
		PlaySoundById(UISound.CLICK_SOUND);
		
		positionGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
		gameOptionGO.BroadcastMessage("Hide", false, SendMessageOptions.DontRequireReceiver);
		navigationGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
		adjustOptionGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Shows the adjust panel and refreshes the opacity and hand buttons from saved values, with
	/// defaults 3 and 0. SetOpacity also applies the opacity to the GUI and saves it again.
	/// </summary>
	void OnAdjustControl(){
		
		currentState = InGameOptionState.AdjustOption;
		
		PlaySoundById(UISound.CLICK_SOUND);
		
		positionGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
		gameOptionGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
		navigationGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
		adjustOptionGO.BroadcastMessage("Hide", false, SendMessageOptions.DontRequireReceiver);
		
		OpacityLevel level = (OpacityLevel)PlayerPrefs.GetInt(CONST.KEY_UI_OPACITY, 3);
		SetOpacity(level);
		
		PlayingHand hand = (PlayingHand)PlayerPrefs.GetInt(CONST.KEY_UI_PLAYING_HAND, 0);
		SetHand(hand);
	}
	
	void OnResumeGame(){
		
		PlaySoundById(UISound.CLICK_SOUND);
		
		SkatingGUIHandler.INSTANCE.resume_game();
		
	}
	
	#region Adjust Control
	
	/// <summary>
	/// Each of these holds one child button per value, and only the child for the current value is
	/// visible.
	/// </summary>
	GameObject	opacityGO;
	GameObject	handGO;
	
	/// <summary>
	/// All four opacity children call NextOpacity, because only the visible one can be pressed and
	/// it moves to the next level. Only one opacity child and one hand child are visible at a time,
	/// so each neighbor gets one link per variant. For example, BTN_NAVIGATION is added four times,
	/// with a different opacity child as its next link each time.
	/// </summary>
	void ConfigAdjustControl(){
		UIButton		uiButton				= null;
		GameObject 		buttonGO 				= null;		
		
		buttonGO = Utils.FindChildByName(adjustOptionGO, "BTN_POSITION");
		GameObject btn1 = buttonGO;
		uiButton = buttonGO.GetComponent<UIButton>();
		uiButton.scriptWithMethodToInvoke = this;
		uiButton.methodToInvoke = "OnAdjustPosition";
		
		buttonGO = Utils.FindChildByName(adjustOptionGO, "BTN_NAVIGATION");
		GameObject btn2 = buttonGO;
		uiButton = buttonGO.GetComponent<UIButton>();
		uiButton.scriptWithMethodToInvoke = this;
		uiButton.methodToInvoke = "OnNavigation";
		
		opacityGO = Utils.FindChildByName(adjustOptionGO, "OPACITY");
		
		buttonGO = Utils.FindChildByName(opacityGO, "HIGH");
		GameObject btn3 = buttonGO;
		uiButton = buttonGO.GetComponent<UIButton>();
		uiButton.scriptWithMethodToInvoke = this;
		uiButton.methodToInvoke = "NextOpacity";
		
		buttonGO = Utils.FindChildByName(opacityGO, "LOW");
		GameObject btn4 = buttonGO;
		uiButton = buttonGO.GetComponent<UIButton>();
		uiButton.scriptWithMethodToInvoke = this;
		uiButton.methodToInvoke = "NextOpacity";
		
		buttonGO = Utils.FindChildByName(opacityGO, "MAX");
		GameObject btn5 = buttonGO;
		uiButton = buttonGO.GetComponent<UIButton>();
		uiButton.scriptWithMethodToInvoke = this;
		uiButton.methodToInvoke = "NextOpacity";
		
		buttonGO = Utils.FindChildByName(opacityGO, "MED");
		GameObject btn6 = buttonGO;
		uiButton = buttonGO.GetComponent<UIButton>();
		uiButton.scriptWithMethodToInvoke = this;
		uiButton.methodToInvoke = "NextOpacity";
		
		handGO = Utils.FindChildByName(adjustOptionGO, "HNADED");
		
		buttonGO = Utils.FindChildByName(handGO, "LEFT_BTN");
		GameObject btn7 = buttonGO;
		uiButton = buttonGO.GetComponent<UIButton>();
		uiButton.scriptWithMethodToInvoke = this;
		uiButton.methodToInvoke = "OnLeftHand";				

		buttonGO = Utils.FindChildByName(handGO, "RIGHT_BTN");
		GameObject btn8 = buttonGO;
		uiButton = buttonGO.GetComponent<UIButton>();
		uiButton.scriptWithMethodToInvoke = this;
		uiButton.methodToInvoke = "OnRightHand";				
		
		buttonGO = Utils.FindChildByName(adjustOptionGO, "BTN_RESUME");
		GameObject btn9 = buttonGO;
		uiButton = buttonGO.GetComponent<UIButton>();
		uiButton.scriptWithMethodToInvoke = this;
		uiButton.methodToInvoke = "OnResumeGame";
		
		AddNavButton(btn1, null, null, null, btn2, "OnAdjustPosition");
		
		AddNavButton(btn2, null, null, btn1, btn3, "OnNavigation");
		AddNavButton(btn2, null, null, btn1, btn4, "OnNavigation");
		AddNavButton(btn2, null, null, btn1, btn5, "OnNavigation");
		AddNavButton(btn2, null, null, btn1, btn6, "OnNavigation");
		
		AddNavButton(btn3, null, null, btn2, btn7, "NextOpacity");
		AddNavButton(btn3, null, null, btn2, btn8, "NextOpacity");
		
		AddNavButton(btn4, null, null, btn2, btn7, "NextOpacity");
		AddNavButton(btn4, null, null, btn2, btn8, "NextOpacity");
		
		AddNavButton(btn5, null, null, btn2, btn7, "NextOpacity");
		AddNavButton(btn5, null, null, btn2, btn8, "NextOpacity");
		
		AddNavButton(btn6, null, null, btn2, btn7, "NextOpacity");
		AddNavButton(btn6, null, null, btn2, btn8, "NextOpacity");
		
		AddNavButton(btn7, null, null, btn3, btn9, "OnLeftHand");
		AddNavButton(btn7, null, null, btn4, btn9, "OnLeftHand");
		AddNavButton(btn7, null, null, btn5, btn9, "OnLeftHand");
		AddNavButton(btn7, null, null, btn6, btn9, "OnLeftHand");
		
		
		AddNavButton(btn8, null, null, btn3, btn9, "OnRightHand");
		AddNavButton(btn8, null, null, btn4, btn9, "OnRightHand");
		AddNavButton(btn8, null, null, btn5, btn9, "OnRightHand");
		AddNavButton(btn8, null, null, btn6, btn9, "OnRightHand");
		
		AddNavButton(btn9, null, null, btn7, null, "OnResumeGame");
		AddNavButton(btn9, null, null, btn8, null, "OnResumeGame");
		
	}
	
	/// <summary>
	/// Shows the position panel and marks the saved layout. Selecting this entry with the keypad
	/// plays the locked sound instead (see OnItemSelect).
	/// </summary>
	void OnAdjustPosition(){
		PlaySoundById(UISound.CLICK_SOUND);
		
		positionGO.BroadcastMessage("Hide", false, SendMessageOptions.DontRequireReceiver);
		gameOptionGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
		navigationGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
		adjustOptionGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
		
		int index = PlayerPrefs.GetInt(CONST.KEY_UI_LAYOUT , 0); 
		SetLayout(index);
	}
	
	void OnNavigation(){
		PlaySoundById(UISound.CLICK_SOUND);
		
		positionGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
		gameOptionGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
		navigationGO.BroadcastMessage("Hide", false, SendMessageOptions.DontRequireReceiver);
		adjustOptionGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
		
		SteeringSystem system = (SteeringSystem)PlayerPrefs.GetInt(CONST.KEY_STEERING_MODE, 0);
		SetSteer(system);
		
		int val = PlayerPrefs.GetInt(CONST.KEY_STICK_LOCK, 0);
		SetPType((ToggleValue)val);
		
		int truck = PlayerPrefs.GetInt(CONST.KEY_TRUCKS_TYPE, 2);
		SetTrucks((TruckLevel)(truck));
	}
	
	/// <summary>
	/// Each hand button shows the current hand, so pressing the left one switches to right-handed.
	/// SetHand only swaps which button is visible; the new hand goes to SkatingEditModeHandler. The
	/// pressed button is now hidden, so when the keypad is showing, the newly shown button becomes
	/// the selected entry.
	/// </summary>
	void OnLeftHand(){
		PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
		
		GameObject newNav = SetHand(PlayingHand.RightHanded);
		
		SkatingEditModeHandler.INSTANCE.setHandPosition(PlayingHand.RightHanded);
		SkatingEditModeHandler.INSTANCE.SyncStickWithHand(PlayingHand.RightHanded);
		
		if(RRXperiaController.KeypadVisible){
			currentNav = GetNavigationObject(newNav);
			currentNav.owner.SendMessage("SetControlState", NavControlState.Selected);
		}
	}
	
	void OnRightHand(){
		PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
        
		GameObject newNav = SetHand(PlayingHand.LeftHanded);
		
		SkatingEditModeHandler.INSTANCE.setHandPosition(PlayingHand.LeftHanded);
		SkatingEditModeHandler.INSTANCE.SyncStickWithHand(PlayingHand.LeftHanded);
		
		if(RRXperiaController.KeypadVisible){
			currentNav = GetNavigationObject(newNav);
			currentNav.owner.SendMessage("SetControlState", NavControlState.Selected);
		}
	}
	
	/// <summary>
	/// Hides both hand buttons, shows the one for the given hand, and returns it so the caller can
	/// select it.
	/// </summary>
	GameObject SetHand(PlayingHand hand){
		
		GameObject buttonGO = null;

		handGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
		
		if(hand == PlayingHand.RightHanded){
			buttonGO = Utils.FindChildByName(handGO, "RIGHT_BTN");
		}else{
			buttonGO = Utils.FindChildByName(handGO, "LEFT_BTN");
		}
		
		buttonGO.SendMessage("Hide", false);
		
		return buttonGO;

	}
	
	/// <summary>
	/// The child is looked up by the enum name, so the children under OPACITY must be named after
	/// the OpacityLevel values. Applies the level to the GUI and saves it.
	/// </summary>
	GameObject SetOpacity(OpacityLevel level){
		
		GameObject buttonGO = null;
		
		opacityGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
		buttonGO = Utils.FindChildByName(opacityGO, level.ToString());
		buttonGO.SendMessage("Hide", false);
		
		SkatingGUIHandler.INSTANCE.set_opacity(level);
		PlayerPrefs.SetInt(CONST.KEY_UI_OPACITY, (int)level);
		
		return buttonGO;
	}
	
	/// <summary>
	/// Cycles through four levels. The default 3 with nothing saved gives (3+1)%4 = 0; the next
	/// press gives 1.
	/// </summary>
	void NextOpacity(){
		
		GameObject newNav = null;
		
		PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
        
		int current = PlayerPrefs.GetInt(CONST.KEY_UI_OPACITY, 3);
		int totalPoss = 4;
		current = (current + 1) % totalPoss;
		
		newNav = SetOpacity((OpacityLevel)current);
		
		if(RRXperiaController.KeypadVisible){
			currentNav = GetNavigationObject(newNav);
			currentNav.owner.SendMessage("SetControlState", NavControlState.Selected);
		}
		
	}
	
	#endregion Adjust Control
	
	#region Navigation
	
	GameObject 			pTypeGO;
	GameObject			steerGO;
	GameObject			truckGO;
	
	/// <summary>
	/// Finds the three toggle groups (steering, position type, trucks) and their variant buttons.
	/// Only one variant per group is visible, so links are built for every pairing. Steering links
	/// down to each position type. Each position type links up to each steering variant and down to
	/// each truck variant. Each truck variant links up to each position type and down to confirm,
	/// and confirm links back up to the trucks.
	/// </summary>
	void ConfigNavigation(){
		UIButton		uiButton				= null;
		GameObject 		buttonGO 				= null;			
		UIButton[] 		toggle 					= null;
		UIButton[] 		pType 					= null;
		UIButton[] 		truck 					= null;

		pTypeGO = Utils.FindChildByName(navigationGO, "POSITION");
		pType = pTypeGO.GetComponentsInChildren<UIButton>();
		
		steerGO = Utils.FindChildByName(navigationGO, "STEERING");
		toggle = steerGO.GetComponentsInChildren<UIButton>();
		
		truckGO = Utils.FindChildByName(navigationGO, "TRUCKS");
		truck = truckGO.GetComponentsInChildren<UIButton>();
		
		GameObject btnCnfirm = Utils.FindChildByName(navigationGO, "BTN_CONFIRM");
		
		//Build toggle NAV control
		foreach(UIButton t in toggle){
			t.scriptWithMethodToInvoke = this;
			t.methodToInvoke = "OnSteeringToggle";

			foreach(UIButton t2 in pType){
				AddNavButton(t.gameObject, null, null, null, t2.gameObject, "OnSteeringToggle");
			}
		}
		
		foreach(UIButton t in pType){
			t.scriptWithMethodToInvoke = this;
			t.methodToInvoke = "OnPositionType";

			foreach(UIButton t1 in truck){
				foreach(UIButton t2 in toggle){
					AddNavButton(t.gameObject, null, null, t2.gameObject, t1.gameObject, "OnPositionType");
				}
			}
		}
		
		foreach(UIButton t1 in truck){
			t1.scriptWithMethodToInvoke = this;
			t1.methodToInvoke = "OnTrucksToggle";

			foreach(UIButton t2 in pType){
				AddNavButton(t1.gameObject, null, null, t2.gameObject, btnCnfirm, "OnTrucksToggle");
				AddNavButton(btnCnfirm, null, null, t1.gameObject, null, "OnNavigationConfirm");
			}
		}		
		
		uiButton = btnCnfirm.GetComponent<UIButton>();
		uiButton.scriptWithMethodToInvoke = this;
		uiButton.methodToInvoke = "OnNavigationConfirm";
	}
	
	/// <summary>
	/// Flips the stick lock between two values: 0 becomes 1 and 1 becomes 0.
	/// </summary>
	void OnPositionType(){
		
		GameObject newNav = null;
		
		PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
		
		int current = PlayerPrefs.GetInt(CONST.KEY_STICK_LOCK, 0);
		int totalPoss = 2;
		current = (current + 1) % totalPoss;
		
		newNav = SetPType((ToggleValue)current);
		
		if(RRXperiaController.KeypadVisible){
			currentNav = GetNavigationObject(newNav);
			currentNav.owner.SendMessage("SetControlState", NavControlState.Selected);
		}
	}
	
	/// <summary>
	/// ON shows the "AUTO" child and any other value shows "LOCKED". Saves the value as an int and
	/// asks the GUI to resync the stick lock.
	/// </summary>
	GameObject SetPType(ToggleValue type){
		
		string typeStr = string.Empty;
		
		if(type == ToggleValue.ON){
			typeStr = "AUTO";
		}else{
			typeStr = "LOCKED";
		}
		
		GameObject buttonGO = null;

		pTypeGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
		
		buttonGO = Utils.FindChildByName(pTypeGO, typeStr);
		buttonGO.SendMessage("Hide", false);
		
		PlayerPrefs.SetInt(CONST.KEY_STICK_LOCK, (int)type);
		
		SkatingGUIHandler.INSTANCE.sync_stick_lock();
		
		return buttonGO;

	}
	
	/// <summary>
	/// Every toggle already saved its setting, so confirm only goes back to the adjust panel.
	/// </summary>
	void OnNavigationConfirm(){
		OnAdjustControl();
	}
	
	/// <summary>
	/// Cycles through five truck levels, with default 2. Level 4 wraps to 0.
	/// </summary>
	void OnTrucksToggle(){
		
		GameObject newNav = null;
		
		PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
		
		int current = PlayerPrefs.GetInt(CONST.KEY_TRUCKS_TYPE, 2);
		int totalPoss = 5;
		current = (current + 1) % totalPoss;
		
		newNav = SetTrucks((TruckLevel)current);
		
		if(RRXperiaController.KeypadVisible){
			currentNav = GetNavigationObject(newNav);
			currentNav.owner.SendMessage("SetControlState", NavControlState.Selected);
		}
	}
	
	/// <summary>
	/// The child is looked up by the TruckLevel name. Saves the level and derives the global
	/// steering value from it.
	/// </summary>
	GameObject SetTrucks(TruckLevel level){
			
		GameObject buttonGO = null;
		
		truckGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
		
		buttonGO = Utils.FindChildByName(truckGO, level.ToString());
		buttonGO.SendMessage("Hide", false);
		
		PlayerPrefs.SetInt(CONST.KEY_TRUCKS_TYPE, (int)level);
		
		// A lower level gives stronger steering. Level 0 gives 5/1 = 5 times STEERING_FACTOR, the
		// default level 2 gives 5/3 ≈ 1.67 times, and level 4 gives 1 times.
		CONST.STEERING_VALUE = ((5.0f / ((int)level +1)) * CONST.STEERING_FACTOR);
		
		RRDebug.Log("CONST.STEERING_VALUE-> " + CONST.STEERING_VALUE);
			
		return buttonGO;

	}
	
	/// <summary>
	/// TILT switches to STICK, and any other saved value switches to TILT.
	/// </summary>
	void OnSteeringToggle(){
		
		GameObject newNav = null;
		
		PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
		
		SteeringSystem current = (SteeringSystem)PlayerPrefs.GetInt(CONST.KEY_STEERING_MODE, 0);
		
		if(current == SteeringSystem.TILT){
			newNav = SetSteer(SteeringSystem.STICK);
		}else{
			newNav = SetSteer(SteeringSystem.TILT);
		}
		
		if(RRXperiaController.KeypadVisible){
			currentNav = GetNavigationObject(newNav);
			currentNav.owner.SendMessage("SetControlState", NavControlState.Selected);
		}

	}
	
	/// <summary>
	/// The child under STEERING is looked up by the enum name. Passes the mode to the GUI and saves
	/// it.
	/// </summary>
	GameObject SetSteer(SteeringSystem steer){
		string steerStr = steer.ToString();
		
		GameObject buttonGO = null;

		steerGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
		
		buttonGO = Utils.FindChildByName(steerGO, steerStr);
		buttonGO.SendMessage("Hide", false);
		
		SkatingGUIHandler.INSTANCE.change_steer(steer);
		
		PlayerPrefs.SetInt(CONST.KEY_STEERING_MODE, (int)steer);
		
		return buttonGO;
	}
	
	#endregion Navigation
	
	#region Position
	
	/// <summary>
	/// The PRESET_LAYOUT container. Its children LAYOUT_1 to LAYOUT_3 stand for layout indices 0 to
	/// 2.
	/// </summary>
	GameObject			layoutGO;
	
	void ConfigPosition(){
		UIButton		uiButton				= null;
		GameObject 		buttonGO 				= null;			
		UIButton[] 		layout 					= null;

		buttonGO = Utils.FindChildByName(positionGO, "PRESET_LAYOUT");
		layoutGO = buttonGO;
		layout = buttonGO.GetComponentsInChildren<UIButton>();
		
		foreach(UIButton t in layout){
			t.scriptWithMethodToInvoke = this;
			t.methodToInvoke = "OnLayoutToggle";
		}

		buttonGO = Utils.FindChildByName(positionGO, "BTN_DEFAULT");
		uiButton = buttonGO.GetComponent<UIButton>();
		uiButton.scriptWithMethodToInvoke = this;
		uiButton.methodToInvoke = "OnResetDefault";

		buttonGO = Utils.FindChildByName(positionGO, "BTN_CONFIRM");
		uiButton = buttonGO.GetComponent<UIButton>();
		uiButton.scriptWithMethodToInvoke = this;
		uiButton.methodToInvoke = "OnResetConfirm";
	}
	
	/// <summary>
	/// Cycles the saved index through 0, 1, 2. For example, 2 gives (2+1)%3 = 0, which shows
	/// "LAYOUT_1". The new index goes to SkatingEditModeHandler; this method does not write it to
	/// PlayerPrefs itself.
	/// </summary>
	void OnLayoutToggle(){
		
		PlaySoundById(UISound.CHANGE_SELECTION_SOUND);
		
		int index = PlayerPrefs.GetInt(CONST.KEY_UI_LAYOUT , 0);
		index = (index + 1) % 3;
		
		SetLayout(index);
		
		SkatingEditModeHandler.INSTANCE.SetLayout(index);
	}
	
	/// <summary>
	/// Hides every layout child and shows the one for the index: index 0 shows "LAYOUT_1".
	/// </summary>
	void SetLayout(int index){
		string typeStr =  "LAYOUT_" + (index + 1);
		
		GameObject buttonGO = null;

		layoutGO.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
		
		buttonGO = Utils.FindChildByName(layoutGO, typeStr);
		buttonGO.SendMessage("Hide", false);
	}
	
	#endregion Position
	
	/// <summary>
	/// Destroys only the loaded prefab instance, not this component.
	/// </summary>
	public void DoCleabup(){
		Destroy(prefabGO);
	}
	
	/// <summary>
	/// Sends the saved layout index to the edit mode handler again.
	/// </summary>
	void OnResetDefault(){
		
		PlaySoundById(UISound.CLICK_SOUND);
		
		int index = PlayerPrefs.GetInt(CONST.KEY_UI_LAYOUT , 0);
		SkatingEditModeHandler.INSTANCE.SetLayout(index);
	}
	
	/// <summary>
	/// Goes back to the adjust panel.
	/// </summary>
	void OnResetConfirm(){
		OnAdjustControl();
	}

	#region Navigation
	
	/// <summary>
	/// The events are static, so each handler added here is removed again in OnDisable. OnEnable
	/// runs before Start, where the nav links are added, so when the keypad is already open the
	/// first selection waits 0.5 seconds.
	/// </summary>
	void OnEnable(){
		
		RRXperiaController.xperiaNavigationChanged += OnChangeNavigation;
		RRXperiaController.xperiaPadOpened += OnGamePadOpen;
		RRXperiaController.xperiaPadClosed += OnGamePadClose;
		RRXperiaController.xperiaSelect += OnItemSelect;
		RRXperiaController.xperiaUpdate += OnXperiaUpdate;
		
		if(RRXperiaController.KeypadVisible){
			Invoke("OnGamePadOpen", 0.5f);
		}
	}
	
	void OnDisable(){
		
		RRXperiaController.xperiaNavigationChanged -= OnChangeNavigation;
		RRXperiaController.xperiaPadOpened -= OnGamePadOpen;
		RRXperiaController.xperiaPadClosed -= OnGamePadClose;
		RRXperiaController.xperiaSelect -= OnItemSelect;
		RRXperiaController.xperiaUpdate -= OnXperiaUpdate;
	}
	
	/// <summary>
	/// Selects the first entry in navButtonList whose owner has a visible SpriteRoot. If there is
	/// none, currentNav stays as it was.
	/// </summary>
	void FindNextNav(){
		foreach (UIButtonNavigation nav in navButtonList) {
			SpriteRoot sprite = nav.owner.GetComponent<SpriteRoot>();
			if(sprite != null && !sprite.IsHidden()){
				currentNav = nav;
				currentNav.owner.SendMessage("SetControlState", NavControlState.Selected);
				break;
			}
		}
	}
	
	/// <summary>
	/// Picks a new entry when nothing is selected or when the selected button was hidden, as
	/// happens after a press switches panels.
	/// </summary>
	void OnXperiaUpdate(){
		
		if (currentNav == null) {
			FindNextNav();
		}else{//Nav is half selected when pressing a nav button which changes the group 
			SpriteRoot sprite = currentNav.owner.GetComponent<SpriteRoot>();
			if(sprite != null && sprite.IsHidden()){
				FindNextNav();
			}
		}
		
	}
	
	/// <summary>
	/// Selects an entry only when links exist and no popup is open.
	/// </summary>
	void OnGamePadOpen(){
		
		if(navButtonList.Count > 0 && !PopUpController.GetInstance().IsPopupActive()){
			FindNextNav();
		}
	}
	
	/// <summary>
	/// Clears the highlight and the selection, so the next pad open starts again from FindNextNav.
	/// </summary>
	void OnGamePadClose(){
		
		if(navButtonList.Count > 0 && currentNav != null && !PopUpController.GetInstance().IsPopupActive()){
			currentNav.owner.SendMessage("SetControlState", NavControlState.Normal);
			currentNav = null;
		}
	}
	
	/// <summary>
	/// Runs the selected entry's callback on this object by name. The entry is set back to Normal
	/// first, because the callback may hide it or select another. Position adjustment is always
	/// refused with the locked sound, and nothing runs while the trick list is open.
	/// </summary>
	void OnItemSelect(){
		
		print("OnItemSelect -> currentNav.callBack");
		
		if(currentNav != null && !PopUpController.GetInstance().IsPopupActive()){
			if(currentNav.callBack == "OnAdjustPosition"){
				//its permanent lock - well it more natural this way
				PlaySoundById(UISound.LOCKED_SOUND);
			}else{
				if(!trickIsViewing){
					currentNav.owner.SendMessage("SetControlState", NavControlState.Normal);
					SendMessage(currentNav.callBack);
				}
			}
		}
		
	}
	
	/// <summary>
	/// Moves the selection along the link in that direction. A null result means no link exists, so
	/// the selection stays where it is.
	/// </summary>
	void OnChangeNavigation(XperiaNavDirection direction){
		
		if(navButtonList.Count > 0 && currentNav != null && !PopUpController.GetInstance().IsPopupActive() && !trickIsViewing){
			
			UIButtonNavigation temp = GetNavigationObject(currentNav.owner, direction);
			
			if(temp != null){
				currentNav.owner.SendMessage("SetControlState", NavControlState.Normal);
				currentNav = temp;
				currentNav.owner.SendMessage("SetControlState", NavControlState.Selected);
			}else{
				print("OnChangeNavigation -> " + direction + " no Nav!");
			}
		}
	}
	
	#endregion Navigation

	/// <summary>
	/// The two states written to currentState.
	/// </summary>
	public enum InGameOptionState{
		MainOption,
		AdjustOption
	};
}
