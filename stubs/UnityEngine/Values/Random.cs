// Stand-in for the Unity engine: Random, the global random numbers (one System.Random underneath).
using System;

namespace UnityEngine
{
	public static class Random
	{
		static System.Random generator = new System.Random();

		public static void InitState(int seed)
		{
			generator = new System.Random(seed);
		}

		// 0..1, both ends included, as Unity's.
		public static float value
		{
			get { return (float)(generator.Next() / (double)(int.MaxValue - 1)); }
		}

		// min included, max included.
		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}

		// min included, max excluded; max == min gives min; max < min gives (max, min].
		public static int Range(int min, int max)
		{
			if (min < max) return generator.Next(min, max);
			if (min == max) return min;
			return min - generator.Next(min - max);
		}

		public static Vector3 insideUnitSphere
		{
			get
			{
				while (true)
				{
					Vector3 point = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
					if (point.sqrMagnitude <= 1f) return point;
				}
			}
		}
	}
}
