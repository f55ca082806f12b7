// Stand-in for the Java side of the engine's Android player (com.unity3d.player.UnityPlayer):
// UnitySendMessage delivers to a GameObject by name on the next frame. Its currentActivity's licence check
// always refuses: it answers NOT_LICENSED to the object named LicenseChecker on the next frame.
using UnityEngine;

namespace Android
{
	[JavaClass("com.unity3d.player.UnityPlayer")]
	public class UnityPlayer
	{
		public static readonly Activity currentActivity = new Activity();

		public class Activity
		{
			public void checkLicense() { UnitySendMessage("LicenseChecker", "liceseResponse", "NOT_LICENSED"); }
		}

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
