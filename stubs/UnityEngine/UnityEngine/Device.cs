// Stand-in of the Unity engine: Handheld, Cursor, Ping (the device around the game).
using System;
using System.Net.NetworkInformation;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Handheld
	{
		// The stand-in plays no video: the movie is skipped as if the player cancelled it.
		public static bool PlayFullScreenMovie(string path) { return PlayFullScreenMovie(path, Color.black, FullScreenMovieControlMode.Full, FullScreenMovieScalingMode.AspectFit); }
		public static bool PlayFullScreenMovie(string path, Color bgColor) { return PlayFullScreenMovie(path, bgColor, FullScreenMovieControlMode.Full, FullScreenMovieScalingMode.AspectFit); }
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
		public static bool visible { get; set; } = true;

		public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { }
	}

	// Measures the round trip to an address with an ICMP echo.
	public sealed class Ping
	{
		volatile bool mDone;
		int mTime = -1;

		public Ping(string address)
		{
			ip = address;
			Task.Run(() =>
			{
				try
				{
					using (System.Net.NetworkInformation.Ping p = new System.Net.NetworkInformation.Ping())
					{
						PingReply r = p.Send(address, 2000);
						if (r.Status == IPStatus.Success) mTime = (int)r.RoundtripTime;
					}
				}
				catch (Exception)
				{
				}
				mDone = true;
			});
		}

		public string ip { get; private set; }
		public bool isDone { get { return mDone; } }
		public int time { get { return mDone ? mTime : -1; } }

		public void DestroyPing() { }
	}
}
