// Stand-in for the engine's Input: touches, keys, axes, acceleration and the on-screen keyboard, all set
// by the host for each frame.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public float deltaTime;
		public int tapCount;
		public TouchPhase phase;
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Menu = 319,
		Mouse0 = 323, Mouse1 = 324,
		JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4, JoystickButton5,
		JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9, JoystickButton10, JoystickButton11,
		JoystickButton12, JoystickButton13, JoystickButton14, JoystickButton15, JoystickButton16, JoystickButton17,
		JoystickButton18, JoystickButton19
	}

	public class Gyroscope
	{
		public bool enabled;
		public Vector3 rotationRate;
		public Vector3 gravity = new Vector3(0, -1, 0);
		public Vector3 userAcceleration;
		public Quaternion attitude = Quaternion.identity;
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static Touch[] touchList = new Touch[0];
		public static Vector3 acceleration = new Vector3(0, -1, 0);
		public static bool multiTouchEnabled = true;
		public static readonly Gyroscope gyro = new Gyroscope();
		public static Vector3 mousePosition;

		public static Touch[] touches { get { return touchList.ToArray(); } }
		public static int touchCount { get { return touchList.Length; } }
		public static Touch GetTouch(int i) { return touchList[i]; }
		public static bool anyKey { get { return held.Count > 0 || touchList.Length > 0; } }
		public static bool anyKeyDown { get { return down.Count > 0; } }
		public static bool GetKey(KeyCode k) { return held.Contains(k); }
		public static bool GetKeyDown(KeyCode k) { return down.Contains(k); }
		public static bool GetKeyUp(KeyCode k) { return up.Contains(k); }
		public static bool GetKey(string k) { return GetKey(KeyOf(k)); }
		public static bool GetKeyDown(string k) { return GetKeyDown(KeyOf(k)); }
		public static bool GetKeyUp(string k) { return GetKeyUp(KeyOf(k)); }
		public static bool GetMouseButton(int b) { return held.Contains(KeyCode.Mouse0 + b); }
		public static bool GetMouseButtonDown(int b) { return down.Contains(KeyCode.Mouse0 + b); }
		public static bool GetMouseButtonUp(int b) { return up.Contains(KeyCode.Mouse0 + b); }
		/// <summary>
		/// This stub always returns false, whatever the name. Unity instead reports the state of
		/// the named button from its input settings.
		/// </summary>
		public static bool GetButton(string name) { return false; }
		public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0f; }
		/// <summary>
		/// Returns the same value the host set for GetAxis. Unity's raw axis skips the smoothing
		/// that its GetAxis applies.
		/// </summary>
		public static float GetAxisRaw(string name) { return GetAxis(name); }

		static KeyCode KeyOf(string k)
		{
			switch (k) { case "up": return KeyCode.UpArrow; case "down": return KeyCode.DownArrow; case "left": return KeyCode.LeftArrow; case "right": return KeyCode.RightArrow; case "escape": return KeyCode.Escape; case "space": return KeyCode.Space; }
			return (KeyCode)System.Enum.Parse(typeof(KeyCode), k, true);
		}

		// ---- the host's side ----
		public static void PressKey(KeyCode k) { if (held.Add(k)) down.Add(k); }
		public static void ReleaseKey(KeyCode k) { if (held.Remove(k)) up.Add(k); }
		public static void SetAxis(string name, float value) { axes[name] = value; }
		public static void SetTouches(params Touch[] t) { touchList = t; }
		internal static void EndFrame() { down.Clear(); up.Clear(); }
		internal static void Reset()
		{
			held.Clear(); down.Clear(); up.Clear(); axes.Clear(); touchList = new Touch[0];
			acceleration = new Vector3(0, -1, 0);
			iPhoneKeyboard.Reset();
		}
	}

	public enum iPhoneKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }

	/// <summary>The on-screen keyboard; the host finishes the open one with the typed text.</summary>
	public class iPhoneKeyboard
	{
		public string text;
		public bool done;
		public bool active = true;
		public bool wasCanceled;
		public static bool hideInput;
		static iPhoneKeyboard open;

		public static iPhoneKeyboard Open(string text) { return Open(text, iPhoneKeyboardType.Default); }
		public static iPhoneKeyboard Open(string text, iPhoneKeyboardType type) { return Open(text, type, true, false, false, false, ""); }
		public static iPhoneKeyboard Open(string text, iPhoneKeyboardType type, bool autocorrection) { return Open(text, type, autocorrection, false, false, false, ""); }
		public static iPhoneKeyboard Open(string text, iPhoneKeyboardType type, bool autocorrection, bool multiline) { return Open(text, type, autocorrection, multiline, false, false, ""); }
		public static iPhoneKeyboard Open(string text, iPhoneKeyboardType type, bool autocorrection, bool multiline, bool secure) { return Open(text, type, autocorrection, multiline, secure, false, ""); }
		public static iPhoneKeyboard Open(string text, iPhoneKeyboardType type, bool autocorrection, bool multiline, bool secure, bool alert) { return Open(text, type, autocorrection, multiline, secure, alert, ""); }
		/// <summary>
		/// Only the starting text is kept. Type, autocorrection, multiline, secure, alert and
		/// placeholder are all ignored here, whereas Unity opens the on-screen keyboard with them.
		/// </summary>
		public static iPhoneKeyboard Open(string text, iPhoneKeyboardType type, bool autocorrection, bool multiline, bool secure, bool alert, string placeholder)
		{
			open = new iPhoneKeyboard { text = text ?? "" };
			return open;
		}

		/// <summary>Finishes the open keyboard with this text; false when none is open.</summary>
		public static bool Type(string text)
		{
			if (open == null || open.done) return false;
			open.text = text;
			open.done = true;
			open.active = false;
			return true;
		}
		internal static void Reset() { open = null; }
	}
}
