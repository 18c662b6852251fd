// Stand-in for the Unity engine's Random: a seedable generator shared by the whole game.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random generator = new System.Random();

		public static void InitState(int seed)
		{
			generator = new System.Random(seed);
		}

		// In [0, 1], both ends included.
		public static float value
		{
			get { return (float)(generator.Next(0, (1 << 24) + 1) / (double)(1 << 24)); }
		}

		// In [min, max], max included.
		public static float Range(float min, float max)
		{
			float t = value;
			return t >= 1f ? max : min + (max - min) * t;
		}

		// In [min, max), max excluded; min when the range is empty. With max < min the result is in (max, min].
		public static int Range(int min, int max)
		{
			if (min == max) return min;
			return min < max ? generator.Next(min, max) : generator.Next(max + 1, min + 1);
		}
	}
}
