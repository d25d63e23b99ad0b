// Stand-in for the $1 unistroke gesture recognizer: the steps of the $1 algorithm (Wobbrock, Wilson and Li, 2007).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace OneDollar
{
	public static class UnistrokeUtils
	{
		public static Rect FindBoundingBox(List<Vector2> points)
		{
			float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
			foreach (Vector2 p in points)
			{
				minX = Math.Min(minX, p.x);
				minY = Math.Min(minY, p.y);
				maxX = Math.Max(maxX, p.x);
				maxY = Math.Max(maxY, p.y);
			}
			return new Rect(minX, minY, maxX - minX, maxY - minY);
		}

		// moveCentroid true: moves the points so their centroid lies on the given point;
		// false: moves every point by the given offset.
		public static List<Vector2> TranslateTo(List<Vector2> points, Vector2 point, bool moveCentroid)
		{
			float dx = point.x;
			float dy = point.y;
			if (moveCentroid)
			{
				Vector2 c = Centroid(points);
				dx -= c.x;
				dy -= c.y;
			}
			List<Vector2> result = new List<Vector2>(points.Count);
			foreach (Vector2 p in points)
			{
				result.Add(new Vector2(p.x + dx, p.y + dy));
			}
			return result;
		}

		internal static Vector2 Centroid(List<Vector2> points)
		{
			float x = 0f, y = 0f;
			foreach (Vector2 p in points)
			{
				x += p.x;
				y += p.y;
			}
			return new Vector2(x / points.Count, y / points.Count);
		}

		internal static float Distance(Vector2 a, Vector2 b)
		{
			float dx = b.x - a.x;
			float dy = b.y - a.y;
			return (float)Math.Sqrt(dx * dx + dy * dy);
		}

		internal static float PathLength(List<Vector2> points)
		{
			float length = 0f;
			for (int i = 1; i < points.Count; i++)
			{
				length += Distance(points[i - 1], points[i]);
			}
			return length;
		}

		// Step 1: n points evenly spaced along the path.
		internal static List<Vector2> Resample(List<Vector2> points, int n)
		{
			List<Vector2> source = new List<Vector2>(points);
			float interval = PathLength(source) / (n - 1);
			float walked = 0f;
			List<Vector2> result = new List<Vector2> { source[0] };
			for (int i = 1; i < source.Count; i++)
			{
				float d = Distance(source[i - 1], source[i]);
				if (d > 0f && walked + d >= interval)
				{
					float f = (interval - walked) / d;
					Vector2 q = new Vector2(
						source[i - 1].x + f * (source[i].x - source[i - 1].x),
						source[i - 1].y + f * (source[i].y - source[i - 1].y));
					result.Add(q);
					// q starts the next stretch.
					source.Insert(i, q);
					walked = 0f;
				}
				else
				{
					walked += d;
				}
			}
			// Rounding may leave the last point out.
			while (result.Count < n)
			{
				result.Add(source[source.Count - 1]);
			}
			return result;
		}

		// Step 2: the angle from the centroid to the first point.
		internal static float IndicativeAngle(List<Vector2> points)
		{
			Vector2 c = Centroid(points);
			return (float)Math.Atan2(c.y - points[0].y, c.x - points[0].x);
		}

		internal static List<Vector2> RotateBy(List<Vector2> points, float radians)
		{
			Vector2 c = Centroid(points);
			float cos = (float)Math.Cos(radians);
			float sin = (float)Math.Sin(radians);
			List<Vector2> result = new List<Vector2>(points.Count);
			foreach (Vector2 p in points)
			{
				result.Add(new Vector2(
					(p.x - c.x) * cos - (p.y - c.y) * sin + c.x,
					(p.x - c.x) * sin + (p.y - c.y) * cos + c.y));
			}
			return result;
		}

		// Step 3: scaled (not uniformly) to a square of the given size.
		internal static List<Vector2> ScaleTo(List<Vector2> points, float size)
		{
			Rect box = FindBoundingBox(points);
			List<Vector2> result = new List<Vector2>(points.Count);
			foreach (Vector2 p in points)
			{
				result.Add(new Vector2(p.x * size / box.width, p.y * size / box.height));
			}
			return result;
		}

		// The mean distance between corresponding points.
		internal static float PathDistance(List<Vector2> a, List<Vector2> b)
		{
			float d = 0f;
			for (int i = 0; i < a.Count; i++)
			{
				d += Distance(a[i], b[i]);
			}
			return d / a.Count;
		}

		internal static float DistanceAtAngle(List<Vector2> points, List<Vector2> template, float radians)
		{
			return PathDistance(RotateBy(points, radians), template);
		}

		// Step 4: golden section search for the rotation between the bounds that fits the template best.
		internal static float DistanceAtBestAngle(List<Vector2> points, List<Vector2> template, float from, float to, float threshold)
		{
			float phi = (float)(0.5 * (-1.0 + Math.Sqrt(5.0)));
			float x1 = phi * from + (1f - phi) * to;
			float f1 = DistanceAtAngle(points, template, x1);
			float x2 = (1f - phi) * from + phi * to;
			float f2 = DistanceAtAngle(points, template, x2);
			while (Math.Abs(to - from) > threshold)
			{
				if (f1 < f2)
				{
					to = x2;
					x2 = x1;
					f2 = f1;
					x1 = phi * from + (1f - phi) * to;
					f1 = DistanceAtAngle(points, template, x1);
				}
				else
				{
					from = x1;
					x1 = x2;
					f1 = f2;
					x2 = (1f - phi) * from + phi * to;
					f2 = DistanceAtAngle(points, template, x2);
				}
			}
			return Math.Min(f1, f2);
		}
	}
}
