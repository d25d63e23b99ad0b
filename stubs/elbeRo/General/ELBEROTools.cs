// Replacement for the maker's framework (elbeRo): general helpers.
using System;
using System.Collections.Generic;

namespace elbeRo.General
{
	public static class ELBEROTools
	{
		/// <summary>
		/// One of the enum's single values (one bit, or zero) contained in the mask, picked at random;
		/// the mask itself when no single value matches.
		/// </summary>
		public static T GetRandomEnumValue<T>(T mask) where T : struct, Enum
		{
			long maskValue = Convert.ToInt64(mask);
			List<T> candidates = new List<T>();
			foreach (T value in Enum.GetValues(typeof(T)))
			{
				long v = Convert.ToInt64(value);
				bool single = v != 0 && (v & (v - 1)) == 0;
				if (single && (maskValue & v) == v && !candidates.Contains(value))
				{
					candidates.Add(value);
				}
			}

			if (candidates.Count == 0)
			{
				return mask;
			}
			return candidates[UnityEngine.Random.Range(0, candidates.Count)];
		}
	}
}
