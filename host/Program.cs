// The host: builds the scene table, loads the boot scene and runs frames, reading one command a line
// from a script or from standard input (see README.md for the commands).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static partial class Program
{
	public static int Main(string[] args)
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// PlayerPrefs are written when the program ends, by quit or at the end of the commands.
		AppDomain.CurrentDomain.ProcessExit += delegate { PlayerPrefs.Save(); };
		Scenes.RegisterAll();
		Start();
		TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
		string line;
		while (!Engine.QuitRequested && (line = input.ReadLine()) != null)
		{
			try { Execute(line); }
			catch (Exception e) { Console.Error.WriteLine("host: " + e.Message); }
		}
		return 0;
	}

	/// <summary>Loads the boot scene, where the game starts.</summary>
	public static void Start()
	{
		Engine.LoadSceneNow(Scenes.Boot);
		Engine.RunFrame();
	}

	static float Seconds(string[] w, int i) { return w.Length > i ? float.Parse(w[i], CultureInfo.InvariantCulture) : 0f; }

	/// <summary>Runs one host command.</summary>
	public static void Execute(string line)
	{
		string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) return;
		string rest = line.Trim().Substring(w[0].Length).Trim();
		switch (w[0])
		{
			case "scene": Engine.LoadSceneNow(rest); Engine.RunFrame(); break;
			case "wait": Engine.Run(Seconds(w, 1)); break;
			case "key":
				KeyCode k = (KeyCode)Enum.Parse(typeof(KeyCode), w[1], true);
				Input.PressKey(k);
				Engine.Run(Seconds(w, 2));
				Input.ReleaseKey(k);
				Engine.RunFrame();
				break;
			case "axis": Input.SetAxis(w[1], Seconds(w, 2)); break;
			case "touch": Swipe(Seconds(w, 1), Seconds(w, 2), Seconds(w, 1), Seconds(w, 2), Seconds(w, 3)); break;
			case "swipe": Swipe(Seconds(w, 1), Seconds(w, 2), Seconds(w, 3), Seconds(w, 4), Seconds(w, 5)); break;
			case "drag": Drag(w[1], Seconds(w, 2), Seconds(w, 3), Seconds(w, 4)); break;
			case "type":
				if (!iPhoneKeyboard.Type(rest)) Console.Error.WriteLine("host: no on-screen keyboard is open");
				Engine.RunFrame();
				break;
			case "pause": Engine.Pause(true); Engine.RunFrame(); break;
			case "resume": Engine.Pause(false); Engine.RunFrame(); break;
			case "tap": Tap(rest); break;
			case "click": Click(rest); break;
			case "show": Console.Out.Write(Show()); break;
			case "quit": Engine.QuitRequested = true; break;
			default: Console.Error.WriteLine("host: unknown command " + w[0]); break;
		}
	}

	// A touch that moves from one screen point to another over the time given (one frame when none);
	// the finger lifts while still moving, so the ending touch keeps the last step's movement.
	// A control given gets the finger's pointer events too (see `drag`).
	static void Swipe(float x1, float y1, float x2, float y2, float seconds, AutoSpriteControlBase control = null)
	{
		int frames = Math.Max(1, (int)Math.Round(seconds / Engine.Step));
		Vector2 last = new Vector2(x1, y1);
		Vector2 step = Vector2.zero;
		for (int i = 0; i <= frames + 1; i++)
		{
			float t = Math.Min(1f, i / (float)frames);
			Vector2 p = new Vector2(x1 + (x2 - x1) * t, y1 + (y2 - y1) * t);
			TouchPhase phase = i == 0 ? TouchPhase.Began : i == frames + 1 ? TouchPhase.Ended : p == last ? TouchPhase.Stationary : TouchPhase.Moved;
			if (phase != TouchPhase.Ended) step = p - last;
			Input.SetTouches(new Touch { fingerId = 0, position = p, deltaPosition = step, phase = phase, tapCount = 1, deltaTime = Engine.Step });
			if (control != null) Point(control, phase);
			last = p;
			Engine.RunFrame();
		}
		Input.SetTouches();
		Engine.RunFrame();
	}

	static void Tap(string name)
	{
		bool done = false;
		TapControl(name, ref done);
		if (!done) Console.Error.WriteLine("host: no control to tap named " + name);
	}
	static partial void TapControl(string name, ref bool done);

	static void Click(string label)
	{
		bool done = false;
		ClickButton(label, ref done);
		if (!done) Console.Error.WriteLine("host: no GUI button labelled " + label);
	}
	static partial void ClickButton(string label, ref bool done);

	/// <summary>The scene, its active objects, the visible controls and the GUI labels.</summary>
	public static string Show()
	{
		System.Text.StringBuilder b = new System.Text.StringBuilder();
		b.AppendLine("scene: " + Application.loadedLevelName);
		foreach (GameObject root in Engine.Roots().Where(g => g.activeInHierarchy)) ShowTree(b, root.transform, 1);
		ShowControls(b);
		ShowGUI(b);
		return b.ToString();
	}
	static partial void ShowControls(System.Text.StringBuilder b);
	static partial void ShowGUI(System.Text.StringBuilder b);

	static void ShowTree(System.Text.StringBuilder b, Transform t, int depth)
	{
		if (depth > 2) return;
		b.Append(new string(' ', depth * 2)).Append(t.name);
		string comps = string.Join(", ", t.gameObject.GetComponents<Component>().Where(c => !(c is Transform)).Select(c => c.GetType().Name));
		if (comps.Length > 0) b.Append(": ").Append(comps);
		b.AppendLine();
		foreach (Transform c in t) if (c.gameObject.activeInHierarchy) ShowTree(b, c, depth + 1);
	}
}
