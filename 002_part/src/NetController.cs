using System;
using System.Collections;
using UnityEngine;

// Runs the game's web requests: Call waits on a request and hands it to the callback, unless
// CancelRequest dropped it first (the caller's time-out).
public class NetController {

	private static NetController instance;

	private WWW currentRequest;

	public static NetController GetInstance()
	{
		if (instance == null)
			instance = new NetController();
		return instance;
	}

	public IEnumerator Call(WWW www, Action<WWW> callback)
	{
		currentRequest = www;
		yield return www;

		if (currentRequest != www)
			yield break;

		currentRequest = null;
		callback(www);
	}

	public void CancelRequest()
	{
		if (currentRequest == null)
			return;

		currentRequest.Dispose();
		currentRequest = null;
	}
}
