// Stand-in of the Unity engine: Input. The player's input comes as typed commands (see EngineLoop): `key NAME` presses
// a key for one frame (down and held on the next frame, up on the frame after); no mouse button is ever down; the
// pointer sits where the last click went.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		internal static Vector3 sMousePosition;
		static readonly List<KeyCode> sPressed = new List<KeyCode>();
		static readonly List<KeyCode> sDown = new List<KeyCode>();
		static readonly List<KeyCode> sUp = new List<KeyCode>();

		public static Vector3 mousePosition { get { return sMousePosition; } }
		public static bool anyKeyDown { get { return sDown.Count > 0; } }
		public static string inputString { get { return ""; } }

		public static bool GetKey(KeyCode key) { return sDown.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return sDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return sUp.Contains(key); }
		public static bool GetMouseButton(int button) { return false; }
		public static bool GetMouseButtonDown(int button) { return false; }
		public static bool GetMouseButtonUp(int button) { return false; }
		public static float GetAxis(string axisName) { return 0f; }

		// The player's `key NAME`: the key goes down at the start of the next frame.
		internal static void Press(KeyCode key)
		{
			sPressed.Add(key);
		}

		// At the start of a frame: last frame's keys come up, the pressed ones go down.
		internal static void BeginFrame()
		{
			sUp.Clear();
			sUp.AddRange(sDown);
			sDown.Clear();
			sDown.AddRange(sPressed);
			sPressed.Clear();
		}
	}
}
