// Stand-in for the Localytics analytics plug-in: only logs the events it is given.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class LocalyticsAndroid
{
	public static void startSession(string appKey) { Debug.Log("Localytics: session started"); }

	public static void tagEvent(string eventName) { Debug.Log("Localytics: " + eventName); }

	public static void tagEventWithAttributes(string eventName, Dictionary<string, string> attributes)
	{
		Debug.Log("Localytics: " + eventName + " " + string.Join(", ", attributes.Select(a => a.Key + "=" + a.Value)));
	}
}
