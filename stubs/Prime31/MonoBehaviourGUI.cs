// Stand-in for Prime31's MonoBehaviourGUI, the base of the test screens: their buttons go in columns
// (GUILayout verticals); endColumn(true) closes one column and opens the next.
using UnityEngine;

namespace Prime31
{
	public class MonoBehaviourGUI : MonoBehaviour
	{
		protected void beginColumn() { GUILayout.BeginVertical(); }
		protected void endColumn() { endColumn(false); }
		protected void endColumn(bool hasSecondColumn)
		{
			GUILayout.EndVertical();
			if (hasSecondColumn) GUILayout.BeginVertical();
		}
	}
}
