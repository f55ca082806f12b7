/*
 * Adds to the normal button handling a record in the UI manager of whether a ray is active. Repeat
 * buttons keep it Persistent while the control is ACTIVE, and other buttons mark it Momentary on
 * their trigger event.
 */
using UnityEngine;

/// <summary>
/// provides access to ray activation state
/// </summary>
[AddComponentMenu("EZ GUI/Controls/Action Button")]
public class UIActionBtn : UIButton
{		
	public override void OnInput ( ref POINTER_INFO ptr )
	{
		if (deleted) return;
		
		// Disabled or hidden buttons still reach the base handler but never change the ray state.
		if (!m_controlIsEnabled || IsHidden())
		{
			base.OnInput (ref ptr);
			return;
		}
		
		if (repeat)
		{
			// Every input re-reads controlState and sets Inactive whenever it is not ACTIVE.
			UIManager.instance.RayActive = (controlState == CONTROL_STATE.ACTIVE)
					? UIManager.RAY_ACTIVE_STATE.Persistent : UIManager.RAY_ACTIVE_STATE.Inactive;
		}
		else if (ptr.evt == whenToInvoke)
		{
			UIManager.instance.RayActive = UIManager.RAY_ACTIVE_STATE.Momentary;
		}
		
		base.OnInput(ref ptr);
	}

	/// <summary>
	/// create a new UIActionBtn object
	/// </summary>
	public static new UIActionBtn Create ( string name, Vector3 pos )
	{
		UIActionBtn ctrl = (UIActionBtn)new GameObject(name).AddComponent(typeof(UIActionBtn));
		ctrl.transform.position = pos;
		return ctrl;		
	}

	public static new UIActionBtn Create ( string name, Vector3 pos, Quaternion rotation )
	{
		UIActionBtn ctrl = (UIActionBtn)new GameObject(name).AddComponent(typeof(UIActionBtn));
		ctrl.transform.position = pos;
		ctrl.transform.rotation = rotation;
		return ctrl;		
	}
}

// end of file
