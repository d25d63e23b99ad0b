// Replacement for the maker's framework (elbeRo): serialized min/max ranges.
using System;
using UnityEngine;

namespace elbeRo.General
{
	[Serializable]
	public struct MinMaxInt
	{
		public int min;
		public int max;

		public MinMaxInt(int min, int max)
		{
			this.min = min;
			this.max = max;
		}

		/// <summary>A random value from min to max, both included.</summary>
		public int RandomRange()
		{
			return UnityEngine.Random.Range(min, max + 1);
		}
	}

	[Serializable]
	public struct MinMaxFloat
	{
		public float min;
		public float max;

		public MinMaxFloat(float min, float max)
		{
			this.min = min;
			this.max = max;
		}

		public float RandomRange()
		{
			return UnityEngine.Random.Range(min, max);
		}
	}
}
