/*
 * Holds one navigable button, its neighbour objects for left, right, up and down, and the message
 * name sent when it is selected.
 */
using UnityEngine;

public class UIButtonNavigation {

	public GameObject owner;
	public GameObject leftNav;
	public GameObject rigthNav;
	public GameObject 	upNav;
	public GameObject downNav;
	
	public string callBack;
	public UIButtonNavigation(GameObject ownerB, GameObject leftB, GameObject rightB, GameObject upB, GameObject downB, string func)
	{
		owner = ownerB;
		leftNav = leftB;
		rigthNav = rightB;
		upNav = upB;
		downNav = downB;
		callBack = func;
	}

}
