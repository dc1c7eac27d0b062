// Stand-in of the Unity engine: Random (seeded pseudo-random numbers).
namespace UnityEngine
{
	public static class Random
	{
		static System.Random sRandom = new System.Random();

		public static float Range(float min, float max) { return min + (float)sRandom.NextDouble() * (max - min); }

		public static int Range(int min, int max)
		{
			if (max <= min) return min;
			return sRandom.Next(min, max);
		}
	}
}
