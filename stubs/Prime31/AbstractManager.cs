// Stand-in for Prime31's AbstractManager, the base of the plug-in managers: initialize(type) makes one
// persistent GameObject named after the type, holding the manager, which the Java side answers by name.
using System;
using UnityEngine;

public class AbstractManager : MonoBehaviour
{
	public static void initialize(Type type)
	{
		if (GameObject.Find(type.Name) != null) return;
		GameObject go = new GameObject(type.Name);
		go.AddComponent(type);
		DontDestroyOnLoad(go);
	}
}
