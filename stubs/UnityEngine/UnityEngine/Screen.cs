// Stand-in of the Unity engine: Screen (a landscape phone screen; GAME_SCREEN=WxH sets its size).
using System;

namespace UnityEngine
{
	public static class Screen
	{
		static int sWidth;
		static int sHeight;

		static void Init()
		{
			if (sWidth > 0) return;
			sWidth = 1280;
			sHeight = 720;
			string env = Environment.GetEnvironmentVariable("GAME_SCREEN");
			if (string.IsNullOrEmpty(env)) return;
			string[] parts = env.ToLowerInvariant().Split('x');
			int w, h;
			if (parts.Length == 2 && int.TryParse(parts[0], out w) && int.TryParse(parts[1], out h) && w > 0 && h > 0)
			{
				sWidth = w;
				sHeight = h;
			}
		}

		public static int width { get { Init(); return sWidth; } }
		public static int height { get { Init(); return sHeight; } }
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
		public static bool autorotateToPortrait { get; set; }
		public static bool autorotateToPortraitUpsideDown { get; set; }
		public static bool autorotateToLandscapeLeft { get; set; } = true;
		public static bool autorotateToLandscapeRight { get; set; } = true;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

		// The one resolution of the stand-in's screen.
		public static Resolution[] resolutions
		{
			get
			{
				Resolution r = new Resolution();
				r.width = width;
				r.height = height;
				return new Resolution[] { r };
			}
		}

		/// <summary>
		/// fullscreen is ignored here, while Unity switches full-screen mode with it.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Init();
			if (width > 0 && height > 0)
			{
				sWidth = width;
				sHeight = height;
			}
		}
	}

	public struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}
}
