// The host's part for the UI controls: `tap` presses and releases a control through its OnInput, and
// `show` lists the visible controls with their state and the visible texts.
using System;
using System.Linq;
using System.Text;
using UnityEngine;

public static partial class Program
{
	// The first active control of that name that is shown and enabled gets a press, a frame, then the tap.
	// PARENT/NAME names a control under an object PARENT (any depth), where several share a name.
	static partial void TapControl(string name, ref bool done)
	{
		AutoSpriteControlBase[] named = UnityEngine.Object.FindObjectsOfType<AutoSpriteControlBase>().Where(c => IsNamed(c.transform, name)).ToArray();
		if (named.Length == 0) return;
		done = true;
		AutoSpriteControlBase control = named.FirstOrDefault(c => c.controlIsEnabled && !c.IsHidden());
		if (control == null) { Console.Error.WriteLine("host: " + name + " is hidden or disabled; tap ignored"); return; }
		if (UIManager.instance != null && UIManager.instance.blockInput) { Console.Error.WriteLine("host: input is blocked; tap ignored"); return; }
		// the press reaches the control at the start of the next frame, as the input manager delivers it
		POINTER_INFO ptr = new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.PRESS };
		Engine.NextFrame(delegate { control.OnInput(ref ptr); });
		Engine.RunFrame();
		ptr.evt = POINTER_INFO.INPUT_EVENT.TAP;
		if (control != null) control.OnInput(ref ptr);
		Engine.RunFrame();
	}

	static partial void ShowControls(StringBuilder b)
	{
		b.AppendLine("controls:");
		foreach (SpriteRoot s in UnityEngine.Object.FindObjectsOfType<SpriteRoot>().Where(s => !s.IsHidden()))
		{
			b.Append("  ").Append(s.name).Append(": ").Append(s.GetType().Name);
			if (s is UIButton) b.Append(" ").Append(((UIButton)s).controlState);
			if (s is UIStateToggleBtn) b.Append(" ").Append(((UIStateToggleBtn)s).StateName);
			if (s is AutoSpriteControlBase && !((AutoSpriteControlBase)s).controlIsEnabled) b.Append(" (disabled)");
			b.AppendLine();
		}
		foreach (SpriteText t in UnityEngine.Object.FindObjectsOfType<SpriteText>().Where(t => !t.IsHidden() && t.Text.Trim().Length > 0))
			b.Append("  ").Append(t.name).Append(": \"").Append(t.Text.Trim().Replace("\n", " ")).AppendLine("\"");
	}

	static bool IsNamed(Transform t, string path)
	{
		int slash = path.LastIndexOf('/');
		if (t.name != path.Substring(slash + 1)) return false;
		if (slash < 0) return true;
		for (Transform p = t.parent; p != null; p = p.parent)
			if (IsNamed(p, path.Substring(0, slash))) return true;
		return false;
	}

	// `drag NAME X Y [SEC]`: a finger on the first shown, enabled control NAME, from its centre on screen to
	// the point X Y over the time given (one frame when none), then lifted.
	static void Drag(string name, float x, float y, float seconds)
	{
		AutoSpriteControlBase control = UnityEngine.Object.FindObjectsOfType<AutoSpriteControlBase>().FirstOrDefault(c => IsNamed(c.transform, name) && c.controlIsEnabled && !c.IsHidden());
		if (control == null) { Console.Error.WriteLine("host: no shown control to drag named " + name); return; }
		Camera camera = control.renderCamera != null ? control.renderCamera : Camera.main;
		Vector3 start = camera.WorldToScreenPoint(control.GetCenterPoint());
		Swipe(start.x, start.y, x, y, seconds, control);
	}

	// The input manager's pointer event for the finger's phase, at the start of the frame: a press, a drag
	// while it moves or rests, a release when it lifts.
	static void Point(AutoSpriteControlBase control, TouchPhase phase)
	{
		POINTER_INFO ptr = new POINTER_INFO { evt = phase == TouchPhase.Began ? POINTER_INFO.INPUT_EVENT.PRESS : phase == TouchPhase.Ended ? POINTER_INFO.INPUT_EVENT.RELEASE : POINTER_INFO.INPUT_EVENT.DRAG };
		Engine.NextFrame(delegate { control.OnInput(ref ptr); });
	}
}
