// Stand-in for EZ GUI's UIManager: the scene's one input manager (instance), whether it blocks input,
// and the state of its input ray that action buttons set.
using UnityEngine;

public class UIManager : MonoBehaviour
{
	public enum RAY_ACTIVE_STATE { Inactive, Momentary, Persistent }

	static UIManager s_Instance;
	public static UIManager instance { get { return s_Instance; } }

	public bool blockInput;
	public RAY_ACTIVE_STATE RayActive;

	void Awake() { s_Instance = this; }
}
