/*
 * Passes any message unchanged to Unity's Debug.Log console output.
 */
using UnityEngine;

public static class RRDebug {

	public static void Log(object message)
	{
		Debug.Log(message);
	}
}
