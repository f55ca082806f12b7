/*
 * Polls Unity input once per frame and turns it into static events that any script may subscribe
 * to; the object survives scene loads through DontDestroyOnLoad. KeypadVisible is the shared
 * state: while it is false, the first arrow, Return or X key only opens the pad and is consumed
 * that frame. Navigation, select and return events flow only once it is true, while the back and
 * menu keys are raised either way.
 */
using UnityEngine;

// The Xperia Play pad: turns the pad's keys into events. The pad counts as slid open from its first key.
// Arrows navigate, Return or the X button (JoystickButton0) selects, the circle button (JoystickButton1)
// returns, Escape is the device's back key and Menu its menu key, raised on the key's release.
public class RRXperiaController : MonoBehaviour {

	public delegate void XperiaNavigationHandler(XperiaNavDirection direction);
	public delegate void XperiaNavigationAction();

	public static event XperiaNavigationHandler xperiaNavigationChanged;
	public static event XperiaNavigationAction xperiaPadOpened;
	public static event XperiaNavigationAction xperiaPadClosed;
	public static event XperiaNavigationAction xperiaSelect;
	public static event XperiaNavigationAction xperiaReturn;
	public static event XperiaNavigationAction xperiaDeviceBack;
	public static event XperiaNavigationAction xperiaDeviceMenu;
	public static event XperiaNavigationAction xperiaPause;
	public static event XperiaNavigationAction xperiaResume;
	public static event XperiaNavigationAction xperiaUpdate;

	/// <summary>
	/// Static and shared, settable from outside through SetKeypadVisible; it starts false, so the
	/// first key press opens the pad.
	/// </summary>
	public static bool KeypadVisible = false;
	/// <summary>
	/// Refreshed at the top of every Update from the Horizontal and Vertical axes, each in Unity's
	/// -1 to 1 range.
	/// </summary>
	public static Vector2 LeftStick = Vector2.zero;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	void Update()
	{
		LeftStick = new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));

		if (!KeypadVisible && (Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.LeftArrow)
			|| Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.JoystickButton0)))
		{
			SetKeypadVisible(true);
			// Returning here ends the frame early: the opening key raises no navigation or select,
			// and xperiaUpdate is skipped for that frame.
			return;
		}

		// Back and menu fire on release and even while the pad is closed.
		if (Input.GetKeyUp(KeyCode.Escape))
			Raise(xperiaDeviceBack);
		if (Input.GetKeyUp(KeyCode.Menu))
			Raise(xperiaDeviceMenu);

		// Several keys down in one frame each raise their own event, in the order Left, Right, Up,
		// Down, select, return.
		if (KeypadVisible)
		{
			if (Input.GetKeyDown(KeyCode.LeftArrow))
				Navigate(XperiaNavDirection.Left);
			if (Input.GetKeyDown(KeyCode.RightArrow))
				Navigate(XperiaNavDirection.Right);
			if (Input.GetKeyDown(KeyCode.UpArrow))
				Navigate(XperiaNavDirection.Up);
			if (Input.GetKeyDown(KeyCode.DownArrow))
				Navigate(XperiaNavDirection.Down);
			if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.JoystickButton0))
				Raise(xperiaSelect);
			if (Input.GetKeyDown(KeyCode.JoystickButton1))
				Raise(xperiaReturn);
		}

		// Fires on every frame that did not open the pad, after the key events.
		Raise(xperiaUpdate);
	}

	public static void SetKeypadVisible(bool visible)
	{
		// Because of this guard, the opened and closed events fire only on a real change, and
		// repeated calls do nothing.
		if (KeypadVisible == visible)
			return;
		KeypadVisible = visible;
		Raise(visible ? xperiaPadOpened : xperiaPadClosed);
	}

	void OnApplicationPause(bool paused)
	{
		// A paused value of true raises xperiaPause, and false raises xperiaResume.
		Raise(paused ? xperiaPause : xperiaResume);
	}

	static void Navigate(XperiaNavDirection direction)
	{
		if (xperiaNavigationChanged != null)
			xperiaNavigationChanged(direction);
	}

	/// <summary>
	/// The event's delegate arrives as a value, so an event with no subscribers is null and is
	/// skipped.
	/// </summary>
	static void Raise(XperiaNavigationAction action)
	{
		if (action != null)
			action();
	}
}
