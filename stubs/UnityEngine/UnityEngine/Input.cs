// Stand-in of the Unity engine: Input. The player's input comes as typed commands (see EngineLoop), so no key or
// button is ever down; the pointer sits where the last click went.
namespace UnityEngine
{
	public static class Input
	{
		internal static Vector3 sMousePosition;

		public static Vector3 mousePosition { get { return sMousePosition; } }
		public static bool anyKeyDown { get { return false; } }
		public static string inputString { get { return ""; } }

		public static bool GetKey(KeyCode key) { return false; }
		public static bool GetKeyDown(KeyCode key) { return false; }
		public static bool GetKeyUp(KeyCode key) { return false; }
		public static bool GetMouseButton(int button) { return false; }
		public static bool GetMouseButtonDown(int button) { return false; }
		public static bool GetMouseButtonUp(int button) { return false; }
		public static float GetAxis(string axisName) { return 0f; }
	}
}
