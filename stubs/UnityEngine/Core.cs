// Stand-in for the engine's small services: Time, Debug, Application, Screen, SystemInfo, the early
// iPhone settings, and the settings read from the environment.
using System;
using System.Diagnostics;
using System.IO;

namespace UnityEngine
{
	/// <summary>The stand-ins' settings, read from the environment.</summary>
	public static class Settings
	{
		public static string Get(string name, string fallback)
		{
			string v = Environment.GetEnvironmentVariable(name);
			return string.IsNullOrEmpty(v) ? fallback : v;
		}
	}

	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static float realtimeSinceStartup { get; private set; }
		/// <summary>
		/// Unlike Unity, where it restarts at each level load, this stub returns Time.time, so it
		/// keeps counting across scene loads.
		/// </summary>
		public static float timeSinceLevelLoad { get { return time; } }
		/// <summary>
		/// unscaledDeltaTime and smoothDeltaTime are fixed in this stub, the first always the 1/60
		/// s step and the second the scaled deltaTime, where Unity measures the real frame time and
		/// smooths it.
		/// </summary>
		public static float unscaledDeltaTime { get { return Engine.Step; } }
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static int frameCount { get; private set; }
		internal static void Advance(float step)
		{
			frameCount++;
			deltaTime = step * timeScale;
			time += deltaTime;
			// realtimeSinceStartup grows by the fixed step each frame here, not by wall-clock time
			// as in Unity.
			realtimeSinceStartup += step;
		}
		internal static void Reset() { time = 0; deltaTime = 0; timeScale = 1; fixedDeltaTime = 0.02f; frameCount = 0; realtimeSinceStartup = 0; }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.WriteLog(message == null ? "Null" : message.ToString(), false); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Engine.WriteLog(message == null ? "Null" : message.ToString(), true); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Engine.WriteLog(message == null ? "Null" : message.ToString(), true); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception e)
		{
			string at = (e.StackTrace ?? "").Split('\n')[0].Trim();
			Engine.WriteLog(e.GetType().Name + ": " + e.Message + (at.Length > 0 ? " (" + at + ")" : ""), true);
		}
		public static void DrawLine(Vector3 a, Vector3 b) { }
		public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
		public static void DrawRay(Vector3 a, Vector3 d) { }
		public static void DrawRay(Vector3 a, Vector3 d, Color c) { }
		public static void Break() { }
		public static bool isDebugBuild { get { return true; } }
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5,
		WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static string loadedLevelName { get; internal set; }
		public static bool isPlaying { get { return true; } }
		public static bool isEditor { get { return false; } }
		public static bool isMobilePlatform { get { return true; } }
		public static int targetFrameRate = 60;
		public static bool runInBackground;
		public static string dataPath { get { return Path.GetFullPath(Settings.Get("DATA_PATH", "data")); } }
		/// <summary>
		/// persistentDataPath is the same folder as dataPath in this stub; in Unity the two are
		/// separate folders.
		/// </summary>
		public static string persistentDataPath { get { return dataPath; } }
		public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }
		public static NetworkReachability internetReachability
		{
			get { return Settings.Get("NETWORK", "on") == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork; }
		}
		/// <summary>Every URL opened, in order.</summary>
		public static readonly System.Collections.Generic.List<string> OpenedURLs = new System.Collections.Generic.List<string>();
		public static void LoadLevel(string name) { Engine.RequestLevel(name); }
		public static void OpenURL(string url) { OpenedURLs.Add(url); Debug.Log("OpenURL: " + url); }
		/// <summary>
		/// Quit only sets a flag that ends Engine.Run's loop, where Unity closes the player.
		/// </summary>
		public static void Quit() { Debug.Log("Application.Quit"); Engine.QuitRequested = true; }
	}

	public static class Screen
	{
		public static int width = 960;
		public static int height = 640;
		public static float dpi = 326;
		public static bool fullScreen = true;
		public static int sleepTimeout;
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
		public static bool autorotateToPortrait, autorotateToPortraitUpsideDown, autorotateToLandscapeLeft, autorotateToLandscapeRight;
	}

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = 3 }

	public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

	public static class SystemInfo
	{
		public static string deviceModel { get { return Settings.Get("DEVICE_MODEL", "Stand-in Android Phone"); } }
		public static string deviceUniqueIdentifier { get { return Settings.Get("DEVICE_ID", "standin-device-0001"); } }
		public static string deviceName { get { return "stand-in"; } }
		public static string operatingSystem { get { return "Android OS 2.3 (stand-in)"; } }
		public static int systemMemorySize { get { return 512; } }
		public static int graphicsMemorySize { get { return 128; } }
		public static bool supportsGyroscope { get { return false; } }
		public static bool supportsAccelerometer { get { return true; } }
	}

	public enum iPhoneGeneration
	{
		Unknown, iPhone, iPhone3G, iPhone3GS, iPodTouch1Gen, iPodTouch2Gen, iPodTouch3Gen, iPad1Gen, iPhone4, iPodTouch4Gen,
		iPad2Gen, iPhone4S, iPad3Gen, iPhone5, iPodTouch5Gen, iPadMini1Gen, iPad4Gen, iPhone5C, iPhone5S, iPhoneUnknown, iPadUnknown, iPodTouchUnknown
	}

	public enum iPhoneNetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaWiFiNetwork }

	public static class iPhoneSettings
	{
		public static iPhoneGeneration generation { get { return iPhoneGeneration.Unknown; } }
		public static bool screenCanDarken;
		public static iPhoneNetworkReachability internetReachability
		{
			get { return Application.internetReachability == NetworkReachability.NotReachable ? iPhoneNetworkReachability.NotReachable : iPhoneNetworkReachability.ReachableViaWiFiNetwork; }
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute { public RequireComponent(Type t) { } }
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
}
