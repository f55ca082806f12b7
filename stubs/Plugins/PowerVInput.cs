// Stand-in for the PowerV/MOGA game-controller plug-in: no controller is connected, so no key is held
// and the axes rest at zero.
public enum PowerVKeyCode { UP, DOWN, LEFT, RIGHT, BUTTON_0, BUTTON_1, BUTTON_2, BUTTON_3, BtnLeft, BtnRight }

public static class PowerVInput
{
	public static bool CONNECTED { get { return false; } }
	public static bool IS_MOGA_PRO { get { return false; } }
	public static float AXIS_X { get { return 0f; } }
	public static float AXIS_Y { get { return 0f; } }
	public static float PRO_AXIS_X { get { return 0f; } }
	public static bool anykey { get { return false; } }
	public static bool GetKey(PowerVKeyCode key) { return false; }
}
