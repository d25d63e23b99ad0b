// Stand-in for the GoKit tween SDK: the easing curves.
using System;

internal static class GoEase
{
	// Maps the linear time fraction t (0..1) through the ease curve.
	public static float Evaluate(GoEaseType easeType, float t)
	{
		switch (easeType)
		{
			case GoEaseType.QuadInOut:
				if (t < 0.5f)
				{
					return 2f * t * t;
				}
				float u = -2f * t + 2f;
				return 1f - u * u / 2f;
			case GoEaseType.Punch:
				// Jumps out toward the end value and swings back with a shrinking wobble: 0 at both ends.
				if (t <= 0f || t >= 1f)
				{
					return 0f;
				}
				return (float)(Math.Sin(t * Math.PI * 6.0) * (1.0 - t));
			default:
				return t;
		}
	}
}
