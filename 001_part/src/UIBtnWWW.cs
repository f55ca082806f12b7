/*
 * Opens this button's URL in the default browser when its trigger event fires, after the
 * configured delay, and only if the network is reachable. Copy brings the URL over from another
 * button of the same type along with the base settings.
 */
using UnityEngine;

/// <summary>
/// when clicked, a button can open a URL using the default browser
/// </summary>
[AddComponentMenu("EZ GUI/Controls/Weblink Button")]
public class UIBtnWWW : UIButton
{
	/// <summary>
	/// URL to open when the button is clicked
	/// </summary>
	public string URL;

	public override void OnInput ( ref POINTER_INFO ptr )
	{
		if (deleted) return;		// object deleted, skip any inputs
		
		// call base class to handle highlighting etc.
		base.OnInput (ref ptr);
		
		if (!m_controlIsEnabled || IsHidden())	// ignore further inputs if the control is not enabled
			return;
		
		// Invoke schedules DoURL by name, so the reachability check runs when the delay ends, not
		// at click time.
		if (ptr.evt == whenToInvoke)
			Invoke("DoURL", delay);
	}

    protected void DoURL()
    {
		if (iPhoneSettings.internetReachability != iPhoneNetworkReachability.NotReachable)
		{
			Application.OpenURL(URL);
		}
    }

	public override void Copy(SpriteRoot s)
	{
		Copy (s, ControlCopyFlags.All);
	}
	
	public override void Copy(SpriteRoot s, ControlCopyFlags flags)
	{
		base.Copy (s, flags);
		
		// A source of another type still gets the base copy, just without a URL.
		if (!(s is UIBtnWWW))	// insure only copy from another one of same type
			return;
		UIBtnWWW src = (UIBtnWWW)s;
		
		// The URL is copied only when the Settings bit is in flags; base.Copy has already run
		// either way.
		if ((flags & ControlCopyFlags.Settings) == ControlCopyFlags.Settings)
		{
			URL = src.URL;
		}
	}

	/// <summary>
	/// create a new UIButton object
	/// </summary>
	public static new UIBtnWWW Create ( string name, Vector3 pos )
	{
		UIBtnWWW ctrl = (UIBtnWWW)new GameObject(name).AddComponent(typeof(UIBtnWWW));
		ctrl.transform.position = pos;
		return ctrl;
	}

	/// <summary>
	/// create a new UIButton object with specified orientation
	/// </summary>
	public static new UIBtnWWW Create ( string name, Vector3 pos, Quaternion rotation )
	{
		UIBtnWWW ctrl = (UIBtnWWW)new GameObject(name).AddComponent(typeof(UIBtnWWW));
		ctrl.transform.position = pos;
		ctrl.transform.rotation = rotation;
		return ctrl;
	}
}

// end of file
