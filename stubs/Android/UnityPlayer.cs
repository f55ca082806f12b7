// Stand-in for the Java side of the engine's Android player (com.unity3d.player.UnityPlayer):
// UnitySendMessage delivers to a GameObject by name on the next frame.
using UnityEngine;

namespace Android
{
	[JavaClass("com.unity3d.player.UnityPlayer")]
	public class UnityPlayer
	{
		public static void UnitySendMessage(string objectName, string method, string arg)
		{
			Engine.NextFrame(delegate
			{
				GameObject go = GameObject.Find(objectName);
				if (go == null) Debug.LogWarning("UnitySendMessage: no object named " + objectName);
				else go.SendMessage(method, arg);
			});
		}
	}
}
