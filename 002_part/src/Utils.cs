using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Utils {

	// Breadth-first over all descendants, so that a name used at two depths finds the upper one.
	public static GameObject FindChildByName(GameObject root, string name)
	{
		Queue<Transform> queue = new Queue<Transform>();
		foreach (Transform child in root.transform)
			queue.Enqueue(child);
		while (queue.Count > 0)
		{
			Transform t = queue.Dequeue();
			if (t.name == name)
				return t.gameObject;
			foreach (Transform child in t)
				queue.Enqueue(child);
		}
		return null;
	}

	public static Texture LoadTexture(string path)
	{
		return Resources.Load(path, typeof(Texture)) as Texture;
	}

	// The same rule as the name popup: word characters only, at most 14 of them.
	public static string ValidateName(string name)
	{
		string validName = Regex.Replace(name ?? string.Empty, @"\W+", string.Empty);
		return validName.Length > 14 ? validName.Substring(0, 14) : validName;
	}

	public static string GetUUID()
	{
		string id = RRAndroidDevice.getAndroidIMEI();
		return string.IsNullOrEmpty(id) ? SystemInfo.deviceUniqueIdentifier : id;
	}
}
