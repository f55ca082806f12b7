// Stand-in for the iTween library: MoveTo moves the object to the given x/y/z (local with "islocal") over
// "time" seconds (default 1), evenly whatever the easing; Hash builds the argument table.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Hashtable args;
	Vector3 from;
	float elapsed = -1f;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { target.AddComponent<iTween>().args = args; }

	bool Local() { return args.ContainsKey("islocal") && Convert.ToBoolean(args["islocal"]); }
	float Get(string key, float fallback) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback; }

	void Update()
	{
		if (elapsed < 0) { from = Local() ? transform.localPosition : transform.position; elapsed = 0; }
		elapsed += Time.deltaTime;
		float time = Get("time", 1f);
		float t = time <= 0 ? 1f : Mathf.Clamp01(elapsed / time);
		Vector3 to = new Vector3(Get("x", from.x), Get("y", from.y), Get("z", from.z));
		Vector3 p = Vector3.Lerp(from, to, t);
		if (Local()) transform.localPosition = p; else transform.position = p;
		if (t >= 1f) Destroy(this);
	}
}
