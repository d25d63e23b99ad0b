// Stand-in for the Unity engine: number formatting for the values' ToString, as Unity's runtime prints them
// (a float is first taken to 7 significant digits, then rounded half away from zero; no "-0.0").
using System;
using System.Globalization;

namespace UnityEngine
{
	internal static class ValueFormat
	{
		public static string Format(float value, string format)
		{
			if (string.IsNullOrEmpty(format)) format = "F1";
			int digits;
			if ((format[0] == 'F' || format[0] == 'f') && int.TryParse(format.Substring(1), out digits)
				&& !float.IsNaN(value) && !float.IsInfinity(value) && Math.Abs(value) < 1e20f)
			{
				decimal exact = decimal.Parse(value.ToString("G7", CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture);
				decimal rounded = Math.Round(exact, digits, MidpointRounding.AwayFromZero);
				if (rounded == 0m) rounded = 0m;
				return rounded.ToString("F" + digits, CultureInfo.InvariantCulture);
			}
			return value.ToString(format, CultureInfo.InvariantCulture);
		}
	}
}
