// Stand-in for the engine's AndroidInput: the secondary touch pad (Xperia Play); no touch on it.
namespace UnityEngine
{
	public static class AndroidInput
	{
		public static int touchCountSecondary { get { return 0; } }
	}
}
