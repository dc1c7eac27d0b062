// Stand-in of the Unity engine: Time (follows the frame loop; realtimeSinceStartup follows the clock).
using System.Diagnostics;

namespace UnityEngine
{
	public static class Time
	{
		static readonly Stopwatch sClock = Stopwatch.StartNew();
		static float sTimeScale = 1f;

		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static int frameCount { get; private set; }
		public static float realtimeSinceStartup { get { return (float)sClock.Elapsed.TotalSeconds; } }

		public static float timeScale
		{
			get { return sTimeScale; }
			set { sTimeScale = value < 0f ? 0f : value; }
		}

		internal static void BeginFrame(float dt)
		{
			frameCount++;
			unscaledDeltaTime = dt;
			unscaledTime += dt;
			// deltaTime is not capped here, unlike Unity's maximumDeltaTime.
			deltaTime = dt * sTimeScale;
			time += deltaTime;
		}
	}
}
