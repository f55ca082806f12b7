using UnityEngine;

/// <summary>
/// Lets the player drag the analog stick and the grab, grind, kick and ollie buttons to new screen
/// positions, stores each offset in player prefs and restores the offsets later; InitializeEditMode
/// must run before any other instance method, since it fills every element field.
/// </summary>
public class SkatingEditModeHandler : MonoBehaviour {
	/// <summary>
	/// Set to the running handler by InitializeEditMode; it stays null until then.
	/// </summary>
	public static SkatingEditModeHandler INSTANCE = null;
	
	/// <summary>
	/// Screen position of the last touch read in UpdateUIForEditMode, with the origin at the
	/// bottom-left as Unity touch positions use.
	/// </summary>
	private Vector3 inputPos;
	
	private Transform stick;
	
	private Transform stickBase;
	
	private GameObject UI_ELEMENTS_GO;
	
	private GUI_INFO stickBaseGuiInfo;
	
	private GUI_INFO stickGuiInfo;
	
	private bool isStickTouched;
	
	/// <summary>
	/// True while at least one finger is down; the stick and button flags above and below are
	/// cleared only when no touches remain.
	/// </summary>
	private bool isTouched;
	
	/// <summary>
	/// Screen area holding the action buttons; a stick drag is refused while the touch is inside
	/// it.
	/// </summary>
	private Rect ButtonUIBlock;
	
	/// <summary>
	/// Narrower area on the button side where a touch may move a pressed button; a touch outside it
	/// never moves a button.
	/// </summary>
	private Rect ButtonEditBlock;
	
	/// <summary>
	/// Top strip from y 380 to 480 before scaling; since touch y grows upward, this is the top of
	/// the screen, and touches there are ignored.
	/// </summary>
	private Rect UpperUIBlock = new Rect(0, 380, 827, 100);
	
	/// <summary>
	/// Edge strip on the side opposite the buttons, 100 units wide; the stick may not be dragged
	/// into it.
	/// </summary>
	public Rect SideUIBlock;
	
	/// <summary>
	/// Cleared by UpdateEditMode so the next UpdateUIForEditMode measures the element centres
	/// again.
	/// </summary>
	public bool uiInitialized;
	
	public Rect BottomUIBlock;
	
	private const int EDGE_RESTRICTION = 100;
	
	private GUI_INFO grabButtonInfo;
	
	private GUI_INFO grindButtonInfo;
	
	private GUI_INFO kickButtonInfo;
	
	private GUI_INFO ollieButtonInfo;
	
	private Transform grabButtonObject;
	
	private Transform grindButtonObject;
	
	private Transform kickButtonObject;
	
	private Transform ollieButtonObject;
	
	private bool isGrabTouched;
	
	private bool isGrindTouched;
	
	private bool isKickTouched;
	
	private bool isOllieTouched;
	
	/// <summary>
	/// Layout indices accepted by SetLayout, each paired with the offset factor below.
	/// </summary>
	private const int LAYOUT_A = 0;
	
	private const int LAYOUT_B = 1;
	
	private const int LAYOUT_C = 2;
	
	private const float LAYOUT_A_FACTOR = 0f;
	
	private const float LAYOUT_B_FACTOR = 0.5f;
	
	private const float LAYOUT_C_FACTOR = 1f;
	
	/// <summary>
	/// Finds the stick, stick base and four buttons under the shared UI root, registers a
	/// press/drag delegate on each, scales UpperUIBlock to the screen and computes the
	/// hand-dependent areas.
	/// </summary>
	public void InitializeEditMode()
	{
		INSTANCE = this;
		UI_ELEMENTS_GO = SkatingGUIHandler.UI_ELEMENTS_GO;
		RRDebug.Log(UI_ELEMENTS_GO.name);
		stick = Utils.FindChildByName(UI_ELEMENTS_GO, "UI_analog_stick").transform;
		stickBase = Utils.FindChildByName(UI_ELEMENTS_GO, "UI_analog_stick_base").transform;
		grabButtonObject = Utils.FindChildByName(UI_ELEMENTS_GO, "UI_hud_grab").transform;
		// Centre points start at zero and are measured later, in UpdateUIForEditMode or the reset
		// methods, with offsets cleared.
		grabButtonInfo = default(GUI_INFO);
		grabButtonInfo.element = grabButtonObject.GetComponent<UIButton>();
		grabButtonInfo.centerPos = Vector3.zero;
		grabButtonInfo.element.AddInputDelegate(GrabButtonDelegate);
		grindButtonObject = Utils.FindChildByName(UI_ELEMENTS_GO, "UI_hud_grind").transform;
		grindButtonInfo = default(GUI_INFO);
		grindButtonInfo.element = grindButtonObject.GetComponent<UIButton>();
		grindButtonInfo.centerPos = Vector3.zero;
		grindButtonInfo.element.AddInputDelegate(GrindButtonDelegate);
		kickButtonObject = Utils.FindChildByName(UI_ELEMENTS_GO, "UI_hud_kick").transform;
		kickButtonInfo = default(GUI_INFO);
		kickButtonInfo.element = kickButtonObject.GetComponent<UIButton>();
		kickButtonInfo.centerPos = Vector3.zero;
		kickButtonInfo.element.AddInputDelegate(KickButtonDelegate);
		ollieButtonObject = Utils.FindChildByName(UI_ELEMENTS_GO, "UI_hud_ollie").transform;
		ollieButtonInfo = default(GUI_INFO);
		ollieButtonInfo.element = ollieButtonObject.GetComponent<UIButton>();
		ollieButtonInfo.centerPos = Vector3.zero;
		ollieButtonInfo.element.AddInputDelegate(OllieButtonDelegate);
		stickBaseGuiInfo = default(GUI_INFO);
		stickBaseGuiInfo.element = stickBase.GetComponent<UIButton>();
		stickBaseGuiInfo.centerPos = Vector3.zero;
		stickBaseGuiInfo.element.AddInputDelegate(stickBaseButtonDelegate);
		stickGuiInfo = default(GUI_INFO);
		stickGuiInfo.element = stick.GetComponent<UIButton>();
		stickGuiInfo.centerPos = Vector3.zero;
		stickGuiInfo.element.AddInputDelegate(stickButtonDelegate);
		// Scaled in place, so each call of this method multiplies the rectangle again.
		UpperUIBlock.x *= CONST.WIDTH_RATIO;
		UpperUIBlock.y *= CONST.HEIGHT_RATIO;
		UpperUIBlock.width *= CONST.WIDTH_RATIO;
		UpperUIBlock.height *= CONST.HEIGHT_RATIO;
		UpdateEditMode();
	}
	
	/// <summary>
	/// Reads the saved hand and rebuilds the three hand-dependent areas and the bottom strip, then
	/// scales them by the screen ratios; for example, with a width ratio of 2, the right-handed
	/// ButtonEditBlock spans x 964 to 1652.
	/// </summary>
	public void UpdateEditMode()
	{
		CONST.PLAYING_HAND = GetHandSettings();
		if (CONST.PLAYING_HAND == PlayingHand.RightHanded) {
			// Right-handed: buttons sit on the right, ButtonUIBlock covers x 344 to 826 and the
			// edit block x 482 to 826, and the side strip is on the left.
			ButtonUIBlock = new Rect(344, 0, 482, 480);
			ButtonEditBlock = new Rect(482, 0, 344, 480);
			SideUIBlock = new Rect(0, 0, 100, 480);
		} else {
			// Left-handed mirrors this: buttons on the left, x 0 to 482 and 0 to 344, side strip
			// at x 727 to 827.
			ButtonUIBlock = new Rect(0, 0, 482, 480);
			ButtonEditBlock = new Rect(0, 0, 344, 480);
			SideUIBlock = new Rect(727, 0, 100, 480);
		}
		BottomUIBlock = new Rect(0, 0, 827, 100);
		ButtonUIBlock.x *= CONST.WIDTH_RATIO;
		ButtonUIBlock.y *= CONST.HEIGHT_RATIO;
		ButtonUIBlock.width *= CONST.WIDTH_RATIO;
		ButtonUIBlock.height *= CONST.HEIGHT_RATIO;
		ButtonEditBlock.x *= CONST.WIDTH_RATIO;
		ButtonEditBlock.y *= CONST.HEIGHT_RATIO;
		ButtonEditBlock.width *= CONST.WIDTH_RATIO;
		ButtonEditBlock.height *= CONST.HEIGHT_RATIO;
		SideUIBlock.x *= CONST.WIDTH_RATIO;
		SideUIBlock.y *= CONST.HEIGHT_RATIO;
		SideUIBlock.width *= CONST.WIDTH_RATIO;
		SideUIBlock.height *= CONST.HEIGHT_RATIO;
		BottomUIBlock.x *= CONST.WIDTH_RATIO;
		BottomUIBlock.y *= CONST.HEIGHT_RATIO;
		BottomUIBlock.width *= CONST.WIDTH_RATIO;
		BottomUIBlock.height *= CONST.HEIGHT_RATIO;
		// Forces the centres to be measured again on the next edit-mode frame, since the hand may
		// have changed.
		uiInitialized = false;
	}
	
	/// <summary>
	/// Puts every button back at zero offset and the stick at its default for the hand, writes
	/// those defaults to player prefs, saves the hand and rebuilds the areas.
	/// </summary>
	public void resetToDefaultHandPosition(PlayingHand hand)
	{
		CONST.PLAYING_HAND = hand;
		if (CONST.PLAYING_HAND == PlayingHand.RightHanded) {
			grabButtonInfo.element.SetOffset(Vector3.zero);
			grindButtonInfo.element.SetOffset(Vector3.zero);
			kickButtonInfo.element.SetOffset(Vector3.zero);
			ollieButtonInfo.element.SetOffset(Vector3.zero);
			SaveUIData(CONST.KEY_KICK_BUTTON, Vector3.zero);
			SaveUIData(CONST.KEY_OLLIE_BUTTON, Vector3.zero);
			SaveUIData(CONST.KEY_GRIND_BUTTON, Vector3.zero);
			SaveUIData(CONST.KEY_GRAB_BUTTON, Vector3.zero);
			grabButtonInfo.centerPos = grabButtonInfo.element.GetCenterPoint();
			grindButtonInfo.centerPos = grindButtonInfo.element.GetCenterPoint();
			kickButtonInfo.centerPos = kickButtonInfo.element.GetCenterPoint();
			ollieButtonInfo.centerPos = ollieButtonInfo.element.GetCenterPoint();
			grabButtonObject.localScale = new Vector3(1, 1, 1);
			grindButtonObject.localScale = new Vector3(1, 1, 1);
			kickButtonObject.localScale = new Vector3(1, 1, 1);
			ollieButtonObject.localScale = new Vector3(1, 1, 1);
			SaveUIData(CONST.KEY_STICK_BASE_OFFSET, Vector3.zero);
			SaveUIData(CONST.KEY_STICK_OFFSET, Vector3.zero);
			stickBaseGuiInfo.element.SetOffset(GetUIData(CONST.KEY_STICK_BASE_OFFSET));
			stickGuiInfo.element.SetOffset(GetUIData(CONST.KEY_STICK_OFFSET));
			stickBaseGuiInfo.centerPos = stickBaseGuiInfo.element.GetCenterPoint();
			stickGuiInfo.centerPos = stickGuiInfo.element.GetCenterPoint();
		} else {
			grabButtonInfo.element.SetOffset(Vector3.zero);
			grindButtonInfo.element.SetOffset(Vector3.zero);
			kickButtonInfo.element.SetOffset(Vector3.zero);
			ollieButtonInfo.element.SetOffset(Vector3.zero);
			SaveUIData(CONST.KEY_KICK_BUTTON, Vector3.zero);
			SaveUIData(CONST.KEY_OLLIE_BUTTON, Vector3.zero);
			SaveUIData(CONST.KEY_GRIND_BUTTON, Vector3.zero);
			SaveUIData(CONST.KEY_GRAB_BUTTON, Vector3.zero);
			// An x scale of -1 mirrors the buttons for left-handed play.
			grabButtonObject.localScale = new Vector3(-1, 1, 1);
			grindButtonObject.localScale = new Vector3(-1, 1, 1);
			kickButtonObject.localScale = new Vector3(-1, 1, 1);
			ollieButtonObject.localScale = new Vector3(-1, 1, 1);
			stickBaseGuiInfo.element.SetOffset(Vector3.zero);
			stickGuiInfo.element.SetOffset(Vector3.zero);
			// Stick centres are read at zero offset, before the left-hand offset is applied, so
			// later drags are measured from the unmoved position.
			stickBaseGuiInfo.centerPos = stickBaseGuiInfo.element.GetCenterPoint();
			stickGuiInfo.centerPos = stickGuiInfo.element.GetCenterPoint();
			SaveUIData(CONST.KEY_STICK_BASE_OFFSET, CONST.LEFT_HAND_POSITION_OFFSET);
			SaveUIData(CONST.KEY_STICK_OFFSET, CONST.LEFT_HAND_POSITION_OFFSET);
			stickBaseGuiInfo.element.SetOffset(GetUIData(CONST.KEY_STICK_BASE_OFFSET));
			stickGuiInfo.element.SetOffset(GetUIData(CONST.KEY_STICK_OFFSET));
		}
		// Saving before UpdateEditMode matters, because UpdateEditMode reads the hand back from
		// player prefs.
		SaveHandSettings(CONST.PLAYING_HAND);
		UpdateEditMode();
	}
	
	/// <summary>
	/// Switches hand without losing the player's button layout: it sets the mirroring scale, saves
	/// the hand and reapplies the stored button offsets, leaving the stick alone; SyncStickWithHand
	/// moves the stick.
	/// </summary>
	public void setHandPosition(PlayingHand hand)
	{
		CONST.PLAYING_HAND = hand;
		if (CONST.PLAYING_HAND == PlayingHand.RightHanded) {
			grabButtonObject.localScale = new Vector3(1, 1, 1);
			grindButtonObject.localScale = new Vector3(1, 1, 1);
			kickButtonObject.localScale = new Vector3(1, 1, 1);
			ollieButtonObject.localScale = new Vector3(1, 1, 1);
		} else {
			grabButtonObject.localScale = new Vector3(-1, 1, 1);
			grindButtonObject.localScale = new Vector3(-1, 1, 1);
			kickButtonObject.localScale = new Vector3(-1, 1, 1);
			ollieButtonObject.localScale = new Vector3(-1, 1, 1);
		}
		SaveHandSettings(CONST.PLAYING_HAND);
		grabButtonInfo.element.SetOffset(GetUIData(CONST.KEY_GRAB_BUTTON));
		grindButtonInfo.element.SetOffset(GetUIData(CONST.KEY_GRIND_BUTTON));
		kickButtonInfo.element.SetOffset(GetUIData(CONST.KEY_KICK_BUTTON));
		ollieButtonInfo.element.SetOffset(GetUIData(CONST.KEY_OLLIE_BUTTON));
		UpdateEditMode();
	}
	
	/// <summary>
	/// Resets the stick to its default for the hand and saves it; it does not change
	/// CONST.PLAYING_HAND or the saved hand.
	/// </summary>
	public void SyncStickWithHand(PlayingHand hand)
	{
		if (hand == PlayingHand.RightHanded) {
			SaveUIData(CONST.KEY_STICK_BASE_OFFSET, Vector3.zero);
			SaveUIData(CONST.KEY_STICK_OFFSET, Vector3.zero);
			stickBaseGuiInfo.element.SetOffset(GetUIData(CONST.KEY_STICK_BASE_OFFSET));
			stickGuiInfo.element.SetOffset(GetUIData(CONST.KEY_STICK_OFFSET));
			stickBaseGuiInfo.centerPos = stickBaseGuiInfo.element.GetCenterPoint();
			stickGuiInfo.centerPos = stickGuiInfo.element.GetCenterPoint();
		} else {
			stickBaseGuiInfo.element.SetOffset(Vector3.zero);
			stickGuiInfo.element.SetOffset(Vector3.zero);
			stickBaseGuiInfo.centerPos = stickBaseGuiInfo.element.GetCenterPoint();
			stickGuiInfo.centerPos = stickGuiInfo.element.GetCenterPoint();
			SaveUIData(CONST.KEY_STICK_BASE_OFFSET, CONST.LEFT_HAND_POSITION_OFFSET);
			SaveUIData(CONST.KEY_STICK_OFFSET, CONST.LEFT_HAND_POSITION_OFFSET);
			stickBaseGuiInfo.element.SetOffset(GetUIData(CONST.KEY_STICK_BASE_OFFSET));
			stickGuiInfo.element.SetOffset(GetUIData(CONST.KEY_STICK_OFFSET));
		}
	}
	
	/// <summary>
	/// Called each frame while editing: on the first call after UpdateEditMode it measures centres,
	/// then it moves whichever element was pressed to the current touch and saves its offset.
	/// </summary>
	public void UpdateUIForEditMode()
	{
		if (!uiInitialized) {
			uiInitialized = true;
			RRDebug.Log("Edit Mode initialized called...");
			// Offsets are cleared before GetCenterPoint so each centre is the element's base
			// position; reading it with a saved offset applied would add that offset twice on the
			// next drag.
			stickBaseGuiInfo.element.SetOffset(Vector3.zero);
			stickGuiInfo.element.SetOffset(Vector3.zero);
			stickBaseGuiInfo.centerPos = stickBaseGuiInfo.element.GetCenterPoint();
			stickGuiInfo.centerPos = stickGuiInfo.element.GetCenterPoint();
			stickBaseGuiInfo.element.SetOffset(GetUIData(CONST.KEY_STICK_BASE_OFFSET));
			stickGuiInfo.element.SetOffset(GetUIData(CONST.KEY_STICK_OFFSET));
			grabButtonInfo.element.SetOffset(Vector3.zero);
			grindButtonInfo.element.SetOffset(Vector3.zero);
			kickButtonInfo.element.SetOffset(Vector3.zero);
			ollieButtonInfo.element.SetOffset(Vector3.zero);
			grabButtonInfo.centerPos = grabButtonInfo.element.GetCenterPoint();
			grindButtonInfo.centerPos = grindButtonInfo.element.GetCenterPoint();
			kickButtonInfo.centerPos = kickButtonInfo.element.GetCenterPoint();
			ollieButtonInfo.centerPos = ollieButtonInfo.element.GetCenterPoint();
			grabButtonInfo.element.SetOffset(GetUIData(CONST.KEY_GRAB_BUTTON));
			grindButtonInfo.element.SetOffset(GetUIData(CONST.KEY_GRIND_BUTTON));
			kickButtonInfo.element.SetOffset(GetUIData(CONST.KEY_KICK_BUTTON));
			ollieButtonInfo.element.SetOffset(GetUIData(CONST.KEY_OLLIE_BUTTON));
		}
		// With several fingers down, the last touch in the list is the one used.
		if (Input.touchCount > 0) {
			for (int i = 0; i < Input.touchCount; ++i) {
				inputPos = Input.GetTouch(i).position;
				isTouched = true;
			}
		} else {
			// Lifting all fingers ends every drag; the delegates only ever set these flags.
			isTouched = false;
			isStickTouched = false;
			isGrabTouched = false;
			isGrindTouched = false;
			isKickTouched = false;
			isOllieTouched = false;
		}
		if (isTouched) {
			// Touches in the top strip are skipped for the frame, even if a button or the stick is
			// held.
			if (UpperUIBlock.Contains(inputPos)) {
				return;
			}
			if (ButtonEditBlock.Contains(inputPos)) {
				// When several flags are set, grab takes precedence, then grind, kick and ollie;
				// only one element moves per frame.
				if (isGrabTouched) {
					// The touch is turned into a world point 10 units in front of the button's
					// camera; offset = that point minus the button's base centre.
					Vector3 mousePos = grabButtonInfo.element.renderCamera.ScreenToWorldPoint(new Vector3(inputPos.x, inputPos.y, 10));
					if (CONST.PLAYING_HAND == PlayingHand.RightHanded) {
						grabButtonInfo.element.SetOffset(mousePos - grabButtonInfo.centerPos);
						SaveUIData(CONST.KEY_GRAB_BUTTON, mousePos - grabButtonInfo.centerPos);
					} else {
						// Negating x matches the -1 x scale of the mirrored buttons, so the stored
						// offset works in their flipped space.
						Vector3 pos = new Vector3(-mousePos.x, mousePos.y, mousePos.z) - grabButtonInfo.centerPos;
						grabButtonInfo.element.SetOffset(pos);
						SaveUIData(CONST.KEY_GRAB_BUTTON, pos);
					}
				} else {
					if (isGrindTouched) {
						Vector3 mousePos = grindButtonInfo.element.renderCamera.ScreenToWorldPoint(new Vector3(inputPos.x, inputPos.y, 10));
						if (CONST.PLAYING_HAND == PlayingHand.RightHanded) {
							grindButtonInfo.element.SetOffset(mousePos - grindButtonInfo.centerPos);
							SaveUIData(CONST.KEY_GRIND_BUTTON, mousePos - grindButtonInfo.centerPos);
						} else {
							Vector3 pos = new Vector3(-mousePos.x, mousePos.y, mousePos.z) - grindButtonInfo.centerPos;
							grindButtonInfo.element.SetOffset(pos);
							SaveUIData(CONST.KEY_GRIND_BUTTON, pos);
						}
					} else {
						if (isKickTouched) {
							Vector3 mousePos = kickButtonInfo.element.renderCamera.ScreenToWorldPoint(new Vector3(inputPos.x, inputPos.y, 10));
							if (CONST.PLAYING_HAND == PlayingHand.RightHanded) {
								kickButtonInfo.element.SetOffset(mousePos - kickButtonInfo.centerPos);
								SaveUIData(CONST.KEY_KICK_BUTTON, mousePos - kickButtonInfo.centerPos);
							} else {
								Vector3 pos = new Vector3(-mousePos.x, mousePos.y, mousePos.z) - kickButtonInfo.centerPos;
								kickButtonInfo.element.SetOffset(pos);
								SaveUIData(CONST.KEY_KICK_BUTTON, pos);
							}
						} else {
							if (isOllieTouched) {
								Vector3 mousePos = ollieButtonInfo.element.renderCamera.ScreenToWorldPoint(new Vector3(inputPos.x, inputPos.y, 10));
								if (CONST.PLAYING_HAND == PlayingHand.RightHanded) {
									ollieButtonInfo.element.SetOffset(mousePos - ollieButtonInfo.centerPos);
									SaveUIData(CONST.KEY_OLLIE_BUTTON, mousePos - ollieButtonInfo.centerPos);
								} else {
									Vector3 pos = new Vector3(-mousePos.x, mousePos.y, mousePos.z) - ollieButtonInfo.centerPos;
									ollieButtonInfo.element.SetOffset(pos);
									SaveUIData(CONST.KEY_OLLIE_BUTTON, pos);
								}
							}
						}
					}
				}
			} else {
				// The stick moves only outside the edit block and outside the button, side, bottom
				// and top areas.
				if (isStickTouched && !ButtonUIBlock.Contains(inputPos) && !SideUIBlock.Contains(inputPos) && !BottomUIBlock.Contains(inputPos) && !UpperUIBlock.Contains(inputPos)) {
					Vector3 mousePos = stickBaseGuiInfo.element.renderCamera.ScreenToWorldPoint(new Vector3(inputPos.x, inputPos.y, 10));
					stickBaseGuiInfo.element.SetOffset(mousePos - stickBaseGuiInfo.centerPos);
					// Base and stick each get an offset from their own centre, so both land on the
					// same world point and stay aligned.
					stickGuiInfo.element.SetOffset(mousePos - stickGuiInfo.centerPos);
					SaveUIData(CONST.KEY_STICK_BASE_OFFSET, mousePos - stickBaseGuiInfo.centerPos);
					SaveUIData(CONST.KEY_STICK_OFFSET, mousePos - stickGuiInfo.centerPos);
				}
			}
		}
	}
	
	/// <summary>
	/// Applies one of three preset button arrangements: it first resets to the saved hand's
	/// defaults, then spreads grab, grind and kick by a factor and saves the layout index.
	/// </summary>
	public void SetLayout(int index)
	{
		RRDebug.Log("set layout index" + index);
		float factor = 0;
		Vector3 pos;
		PlayingHand hand = GetHandSettings();
		// The reset also puts ollie at zero offset, and ollie is not moved below, so it stays
		// there in every layout.
		resetToDefaultHandPosition(hand);
		if (index == LAYOUT_A) {
			factor = LAYOUT_A_FACTOR;
		} else {
			if (index == LAYOUT_B) {
				factor = LAYOUT_B_FACTOR;
			} else {
				// An index other than 0, 1 or 2 keeps factor 0, which gives layout A's positions,
				// yet that index is still saved.
				if (index == LAYOUT_C) {
					factor = LAYOUT_C_FACTOR;
				}
			}
		}
		// With layout B (factor 0.5), grab is offset to (-0.5, 0), grind to (-1/3, 1/3) and kick
		// to (0, 0.5).
		pos = new Vector3(-factor, 0, 0);
		grabButtonInfo.element.SetOffset(pos);
		SaveUIData(CONST.KEY_GRAB_BUTTON, pos);
		pos = new Vector3(-(factor * 2) / 3, (factor * 2) / 3, 0);
		grindButtonInfo.element.SetOffset(pos);
		SaveUIData(CONST.KEY_GRIND_BUTTON, pos);
		pos = new Vector3(0, factor, 0);
		kickButtonInfo.element.SetOffset(pos);
		SaveUIData(CONST.KEY_KICK_BUTTON, pos);
		PlayerPrefs.SetInt(CONST.KEY_UI_LAYOUT, index);
	}
	
	/// <summary>
	/// PRESS and DRAG both mark the stick as held; other events leave the flag as it is.
	/// </summary>
	void stickBaseButtonDelegate(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.DRAG) {
			isStickTouched = true;
		} else {
			if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS) {
				isStickTouched = true;
			}
		}
	}
	
	void stickButtonDelegate(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.DRAG) {
			isStickTouched = true;
		} else {
			if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS) {
				isStickTouched = true;
			}
		}
	}
	
	/// <summary>
	/// Offsets are stored per key as a Vector3 through PlayerPrefsX; GetUIData reads them back the
	/// same way.
	/// </summary>
	public static void SaveUIData(string key, Vector3 pos)
	{
		PlayerPrefsX.SetVector3(key, pos);
	}
	
	public static Vector3 GetUIData(string key)
	{
		return PlayerPrefsX.GetVector3(key);
	}
	
	/// <summary>
	/// Any value other than RightHanded is stored as LeftHanded.
	/// </summary>
	public static void SaveHandSettings(PlayingHand value)
	{
		RRDebug.Log("save settings " + value);
		if (value == PlayingHand.RightHanded) {
			PlayerPrefs.SetInt(CONST.KEY_UI_PLAYING_HAND, (int)PlayingHand.RightHanded);
		} else {
			PlayerPrefs.SetInt(CONST.KEY_UI_PLAYING_HAND, (int)PlayingHand.LeftHanded);
		}
	}
	
	/// <summary>
	/// Returns RightHanded when no hand has been saved yet.
	/// </summary>
	public static PlayingHand GetHandSettings()
	{
		return (PlayingHand)PlayerPrefs.GetInt(CONST.KEY_UI_PLAYING_HAND, (int)PlayingHand.RightHanded);
	}
	
	/// <summary>
	/// Marks grab as held on PRESS or DRAG; UpdateUIForEditMode clears it once no touch remains.
	/// </summary>
	void GrabButtonDelegate(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.DRAG) {
			isGrabTouched = true;
		} else {
			if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS) {
				isGrabTouched = true;
			}
		}
	}
	
	void GrindButtonDelegate(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.DRAG) {
			isGrindTouched = true;
		} else {
			if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS) {
				isGrindTouched = true;
			}
		}
	}
	
	void KickButtonDelegate(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.DRAG) {
			isKickTouched = true;
		} else {
			if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS) {
				isKickTouched = true;
			}
		}
	}
	
	void OllieButtonDelegate(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.DRAG) {
			isOllieTouched = true;
		} else {
			if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS) {
				isOllieTouched = true;
			}
		}
	}
}
