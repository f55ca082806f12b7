// The immediate-mode GUI's part of the host: `click LABEL` presses that button on the next OnGUI (then
// runs one more frame, so a scene it loads starts), and `show` lists the last OnGUI's buttons and labels.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static partial class Program
{
	static partial void ClickButton(string label, ref bool done)
	{
		GUILayout.Press(label);
		Engine.RunFrame();
		done = GUILayout.Pressed;
		if (done) Engine.RunFrame();
	}

	static partial void ShowGUI(StringBuilder b)
	{
		foreach (List<string> column in GUILayout.LastFrame) b.AppendLine("  gui: " + string.Join(" ", column));
	}
}
