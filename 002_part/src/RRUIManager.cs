/// <summary>The game's UI manager: locks the screen's input while a screen animates.</summary>
public class RRUIManager : UIManager
{
	public static new RRUIManager instance
	{
		get { return UIManager.instance as RRUIManager; }
	}
	
	public void LockInput()
	{
		blockInput = true;
	}
	
	public void UnlockInput()
	{
		blockInput = false;
	}
}
