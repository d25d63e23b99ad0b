// Stand-in for the $1 unistroke gesture recognizer: the recognizer holding the template gestures.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace OneDollar
{
	public class Recognizer
	{
		private const int NumPoints = 64;
		private const float SquareSize = 250f;
		private static readonly float HalfDiagonal = 0.5f * (float)Math.Sqrt(SquareSize * SquareSize * 2f);
		private static readonly float AngleRange = 45f * (float)Math.PI / 180f;
		private static readonly float AnglePrecision = 2f * (float)Math.PI / 180f;

		private class Template
		{
			public string Name;
			public List<Vector2> Points;
		}

		private readonly List<Template> templates = new List<Template>();

		public void ClearGestures()
		{
			templates.Clear();
		}

		// The points are the game's OneDollar.TimePoint, which lives in the game's assembly (src/OneDollar), so it is
		// taken as a type parameter and read by its x and y fields.
		public void AddGesture<TPoint>(string name, List<TPoint> points)
		{
			List<Vector2> normalized = Normalize(points);
			templates.Add(new Template { Name = name, Points = normalized });
		}

		// The game asks for $1's path distance only (protractor false).
		public NBestList Recognize<TPoint>(List<TPoint> points, bool protractor)
		{
			NBestList result = new NBestList();
			if (points == null || points.Count < 2)
			{
				return result;
			}
			List<Vector2> candidate = Normalize(points);
			foreach (Template template in templates)
			{
				float distance = UnistrokeUtils.DistanceAtBestAngle(candidate, template.Points, -AngleRange, AngleRange, AnglePrecision);
				result.AddResult(template.Name, 1f - distance / HalfDiagonal);
			}
			return result;
		}

		// Resample, rotate to the indicative angle, scale to the square and move the centroid to the origin.
		private static List<Vector2> Normalize<TPoint>(List<TPoint> points)
		{
			FieldInfo x = typeof(TPoint).GetField("x");
			FieldInfo y = typeof(TPoint).GetField("y");
			List<Vector2> path = new List<Vector2>(points.Count);
			foreach (TPoint point in points)
			{
				path.Add(new Vector2((float)x.GetValue(point), (float)y.GetValue(point)));
			}
			path = UnistrokeUtils.Resample(path, NumPoints);
			path = UnistrokeUtils.RotateBy(path, -UnistrokeUtils.IndicativeAngle(path));
			path = UnistrokeUtils.ScaleTo(path, SquareSize);
			return UnistrokeUtils.TranslateTo(path, new Vector2(0f, 0f), true);
		}
	}
}
