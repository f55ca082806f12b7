// Stand-in for EZ GUI's sprite controls (SpriteRoot, UIButton, UIStateToggleBtn) and their input record
// (POINTER_INFO). Nothing is drawn: a control keeps its hidden flag, enabled flag, state and handler, and
// OnInput calls scriptWithMethodToInvoke's methodToInvoke through Invoke (after delay) on whenToInvoke.
using System;
using UnityEngine;

public struct POINTER_INFO
{
	public enum INPUT_EVENT { NO_CHANGE, PRESS, RELEASE, TAP, MOVE, MOVE_OFF, RELEASE_OFF, DRAG }
	public INPUT_EVENT evt;
}

public delegate void EZInputDelegate(ref POINTER_INFO ptr);

[Flags]
public enum ControlCopyFlags { None = 0, Transform = 1, Appearance = 2, Sound = 4, Text = 8, Data = 16, State = 32, Settings = 64, Invocation = 128, DragDrop = 256, All = 511 }

public class SpriteRoot : MonoBehaviour
{
	protected bool m_hidden;
	public Camera renderCamera;
	public Color color = Color.white;
	/// <summary>The share of the sprite cut away on each side (0 = whole).</summary>
	public float truncateLeft, truncateRight;

	public virtual void Hide(bool tf) { m_hidden = tf; }
	public bool IsHidden() { return m_hidden; }
	public void SetColor(Color c) { color = c; }
	public void TruncateRight(float pct) { truncateRight = 1f - pct; }
	public void TruncateLeft(float pct) { truncateLeft = 1f - pct; }
	public virtual void Copy(SpriteRoot s) { m_hidden = s.m_hidden; color = s.color; }
	/// <summary>The sprite's offset from its transform; its centre is drawn there.</summary>
	public Vector3 offset;
	public void SetOffset(Vector3 o) { offset = o; }
	public Vector3 GetCenterPoint() { return transform.position + offset; }
}

public class AutoSpriteControlBase : SpriteRoot
{
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = "";
	public POINTER_INFO.INPUT_EVENT whenToInvoke = POINTER_INFO.INPUT_EVENT.TAP;
	public float delay;
	protected bool m_controlIsEnabled = true;
	protected bool deleted;
	EZInputDelegate inputDelegate;

	public virtual bool controlIsEnabled { get { return m_controlIsEnabled; } set { m_controlIsEnabled = value; } }
	public void AddInputDelegate(EZInputDelegate del) { inputDelegate += del; }

	/// <summary>A disabled or hidden control ignores input; otherwise the delegates see it and the
	/// handler is invoked by name on whenToInvoke.</summary>
	protected bool AcceptsInput() { return !deleted && m_controlIsEnabled && !IsHidden(); }

	public virtual void OnInput(ref POINTER_INFO ptr)
	{
		if (!AcceptsInput()) return;
		if (inputDelegate != null) inputDelegate(ref ptr);
		if (ptr.evt == whenToInvoke && scriptWithMethodToInvoke != null && !string.IsNullOrEmpty(methodToInvoke))
			scriptWithMethodToInvoke.Invoke(methodToInvoke, delay);
	}

	public override void Copy(SpriteRoot s) { Copy(s, ControlCopyFlags.All); }
	public virtual void Copy(SpriteRoot s, ControlCopyFlags flags)
	{
		if ((flags & ControlCopyFlags.Appearance) != 0) base.Copy(s);
		AutoSpriteControlBase src = s as AutoSpriteControlBase;
		if (src == null) return;
		if ((flags & ControlCopyFlags.Invocation) != 0)
		{
			scriptWithMethodToInvoke = src.scriptWithMethodToInvoke;
			methodToInvoke = src.methodToInvoke;
			whenToInvoke = src.whenToInvoke;
			delay = src.delay;
		}
		if ((flags & ControlCopyFlags.State) != 0) m_controlIsEnabled = src.m_controlIsEnabled;
	}
}

public class UIButton : AutoSpriteControlBase
{
	/// <summary>UP is the scripts' name for the state a released button returns to.</summary>
	public enum CONTROL_STATE { NORMAL, OVER, ACTIVE, DISABLED, UP = NORMAL }
	protected CONTROL_STATE m_ctrlState;
	public bool repeat;

	public CONTROL_STATE controlState { get { return m_ctrlState; } }
	public void SetControlState(CONTROL_STATE s) { m_ctrlState = s; }

	public override void OnInput(ref POINTER_INFO ptr)
	{
		if (AcceptsInput())
		{
			if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS || ptr.evt == POINTER_INFO.INPUT_EVENT.DRAG)
				m_ctrlState = CONTROL_STATE.ACTIVE;
			else if (ptr.evt != POINTER_INFO.INPUT_EVENT.NO_CHANGE)
				m_ctrlState = CONTROL_STATE.NORMAL;
		}
		base.OnInput(ref ptr);
	}
}

public class UIStateToggleBtn : AutoSpriteControlBase
{
	/// <summary>The names of the states in order, comma-separated (the editor's state list).</summary>
	public string stateNames = "ON,OFF";
	int curState;

	string[] Names() { return stateNames.Split(','); }
	public int StateNum { get { return curState; } }
	public string StateName { get { return Names()[curState]; } }

	public void SetToggleState(int s) { curState = ((s % Names().Length) + Names().Length) % Names().Length; }
	public void SetToggleState(string stateName)
	{
		int i = Array.IndexOf(Names(), stateName);
		if (i >= 0) curState = i;
	}
	public void ToggleState() { SetToggleState(curState + 1); }

	/// <summary>The toggle advances its own state before its handler is invoked.</summary>
	public override void OnInput(ref POINTER_INFO ptr)
	{
		if (AcceptsInput() && ptr.evt == whenToInvoke) ToggleState();
		base.OnInput(ref ptr);
	}
}
