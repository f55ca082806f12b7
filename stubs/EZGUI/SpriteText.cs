// Stand-in for EZ GUI's SpriteText: a text label that keeps its text, colour and hidden flag; nothing is drawn.
using UnityEngine;

public class SpriteText : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
	bool hidden;

	public string Text { get { return text; } set { text = value ?? ""; } }
	public void Hide(bool tf) { hidden = tf; }
	public bool IsHidden() { return hidden; }
}
