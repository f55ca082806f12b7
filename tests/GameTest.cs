// The tests' base: a fresh engine, PlayerPrefs in a temporary file, the host's scene table, and helpers
// that drive the host as a player would.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected readonly string Folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Directory.CreateDirectory(Folder);
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Folder, "playerprefs.txt"));
		Environment.SetEnvironmentVariable("OBB_PATH", Path.Combine(Folder, "obb"));
		// the game's requests reach no outside host: a test that wants a server points them at its own
		Environment.SetEnvironmentVariable("WWW_REDIRECT", "http://127.0.0.1:" + FreePort());
		Engine.Reset();
		// as in a fresh program, no handler of an earlier test's screens hangs on the pad's events
		foreach (FieldInfo f in typeof(RRXperiaController).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			if (typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(null, null);
		Application.OpenedURLs.Clear();
		Scenes.RegisterAll();
	}

	public void Dispose()
	{
		// destroyed properly, so that OnDisable drops the handlers the objects hung on static events
		foreach (GameObject root in Engine.Roots().ToList())
			UnityEngine.Object.DestroyImmediate(root);
		Engine.Reset();
		try { Directory.Delete(Folder, true); } catch (IOException) { }
	}

	protected static void Run(params string[] commands) { foreach (string c in commands) Program.Execute(c); }

	/// <summary>A loopback port no one listens on, for a server a test starts.</summary>
	protected static int FreePort()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return port;
	}

	/// <summary>A long swipe to the right whose finger drifts back a little as it lifts (the host's swipe can't).</summary>
	protected static void SwipeRightDriftingBack()
	{
		foreach (Touch t in new[] {
			new Touch { position = new Vector2(100, 300), phase = TouchPhase.Began },
			new Touch { position = new Vector2(700, 300), deltaPosition = new Vector2(600, 0), phase = TouchPhase.Moved },
			new Touch { position = new Vector2(690, 300), deltaPosition = new Vector2(-10, 0), phase = TouchPhase.Ended } })
		{
			Input.SetTouches(t);
			Engine.RunFrame();
		}
		Input.SetTouches();
		Engine.RunFrame();
	}

	/// <summary>The name of the page shown in an open trick list or tutorial.</summary>
	protected static string ShownPage()
	{
		return UnityEngine.Object.FindObjectsOfType<UIStateToggleBtn>().Single(t => !t.IsHidden() && t.transform.parent.name == "PAGES").name;
	}

	protected static bool Logged(string text) { return Engine.Log.Any(l => l.Contains(text)); }

	protected static T Find<T>(string name) where T : Component
	{
		GameObject go = GameObject.Find(name);
		return go == null ? null : go.GetComponent<T>();
	}
}
