// Stand-in for the engine's immediate-mode GUI (GUILayout). Nothing is drawn: each frame's buttons and
// labels are kept by column (a vertical), and Button answers true once for the label the host pressed.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUILayout
	{
		static List<List<string>> current = new List<List<string>>();
		static string pressing;

		/// <summary>The buttons ([label]) and labels of the last frame's OnGUI, one list a column.</summary>
		public static List<List<string>> LastFrame = new List<List<string>>();
		/// <summary>Whether the label given to Press was found and pressed.</summary>
		public static bool Pressed;

		static GUILayout() { Engine.FrameEnded += EndFrame; }

		/// <summary>Presses the button with this label on the next OnGUI.</summary>
		public static void Press(string label)
		{
			pressing = label;
			Pressed = false;
		}

		static void EndFrame()
		{
			LastFrame = current;
			current = new List<List<string>>();
			pressing = null;
		}

		static void Add(string item)
		{
			if (current.Count == 0) BeginVertical();
			current[current.Count - 1].Add(item);
		}

		public static bool Button(string text)
		{
			Add("[" + text + "]");
			if (pressing == null || text != pressing) return false;
			pressing = null;
			Pressed = true;
			return true;
		}

		public static void Label(string text) { Add(text); }

		public static void BeginVertical() { current.Add(new List<string>()); }

		public static void EndVertical() { }
	}
}
