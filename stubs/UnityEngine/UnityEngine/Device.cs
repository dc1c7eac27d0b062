// Stand-in of the Unity engine: Handheld, Cursor, Ping (the device around the game).
using System;

namespace UnityEngine
{
	public static class Handheld
	{
		// The stand-in plays no video: the movie is skipped as if the player cancelled it.
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode) { return PlayFullScreenMovie(path, bgColor, controlMode, FullScreenMovieScalingMode.AspectFit); }

		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
		{
			Console.WriteLine("movie: " + path + " (skipped)");
			return true;
		}

		public static void Vibrate() { }
	}

	public static class Cursor
	{
		public static CursorLockMode lockState { get; set; }

		public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { }
	}

	// Named by the game as a type only; the stand-in measures nothing.
	public sealed class Ping
	{
	}
}
