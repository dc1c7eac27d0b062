// Stand-in of the Unity engine: GUI and GUILayout (immediate-mode controls drawn in OnGUI). Nothing is drawn: each
// frame's controls are listed by `dump` under "OnGUI", and `click OnGUI/LABEL` makes that button return true once.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		internal static readonly List<string> sDrawn = new List<string>();
		internal static readonly List<string> sLastFrame = new List<string>();
		internal static readonly HashSet<string> sPendingClicks = new HashSet<string>();

		public static Color color { get; set; } = Color.white;

		internal static void BeginFrame()
		{
			sDrawn.Clear();
		}

		internal static void EndFrame()
		{
			sLastFrame.Clear();
			sLastFrame.AddRange(sDrawn);
		}

		internal static bool Press(string text)
		{
			sDrawn.Add("Button \"" + text + "\"");
			return sPendingClicks.Remove(text ?? "");
		}

		internal static void Show(string kind, string text)
		{
			sDrawn.Add(kind + " \"" + text + "\"");
		}

		public static bool Button(Rect position, string text) { return Press(text); }
		public static void Label(Rect position, string text) { Show("Label", text); }

		/// <summary>
		/// The text always comes back unchanged because no typing reaches it here, unlike Unity,
		/// which returns the edited string.
		/// </summary>
		public static string TextField(Rect position, string text)
		{
			Show("TextField", text);
			return text;
		}
	}

	public static class GUILayout
	{
		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Press(text); }
		public static void Label(string text, params GUILayoutOption[] options) { GUI.Show("Label", text); }

		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
		public static void EndScrollView() { }
	}

	public sealed class GUILayoutOption
	{
	}

	public static class GL
	{
		public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor) { }
	}

	public static class Graphics
	{
		public static void Blit(Texture source, RenderTexture dest, Material mat, int pass) { }
	}
}
