// Stand-in for the GoKit tween SDK: a path through nodes, straight or curved, walked at even speed.
using System.Collections.Generic;
using UnityEngine;

public class GoSpline
{
	private const int SamplesPerCurvedSegment = 16;

	// The path as a polyline and the running length at each of its points.
	private readonly List<Vector3> points = new List<Vector3>();
	private readonly List<float> lengths = new List<float>();

	public GoSpline(Vector3[] nodes, bool useStraightLines = false) : this(new List<Vector3>(nodes), useStraightLines)
	{
	}

	public GoSpline(List<Vector3> nodes, bool useStraightLines = false)
	{
		if (useStraightLines || nodes.Count < 3)
		{
			points.AddRange(nodes);
		}
		else
		{
			// Catmull-Rom through every node, the end nodes repeated as their own neighbours.
			for (int i = 0; i < nodes.Count - 1; i++)
			{
				Vector3 p0 = nodes[i == 0 ? 0 : i - 1];
				Vector3 p1 = nodes[i];
				Vector3 p2 = nodes[i + 1];
				Vector3 p3 = nodes[i + 2 < nodes.Count ? i + 2 : nodes.Count - 1];
				for (int s = 0; s < SamplesPerCurvedSegment; s++)
				{
					points.Add(CatmullRom(p0, p1, p2, p3, (float)s / SamplesPerCurvedSegment));
				}
			}
			points.Add(nodes[nodes.Count - 1]);
		}

		float total = 0f;
		for (int i = 0; i < points.Count; i++)
		{
			if (i > 0)
			{
				total += Vector3.Distance(points[i - 1], points[i]);
			}
			lengths.Add(total);
		}
	}

	// The point at fraction t (0..1) of the path's length.
	internal Vector3 GetPoint(float t)
	{
		if (points.Count == 0)
		{
			return Vector3.zero;
		}
		float total = lengths[lengths.Count - 1];
		if (points.Count == 1 || total <= 0f || t <= 0f)
		{
			return points[0];
		}
		if (t >= 1f)
		{
			return points[points.Count - 1];
		}
		float wanted = t * total;
		int i = 1;
		while (i < points.Count - 1 && lengths[i] < wanted)
		{
			i++;
		}
		float segment = lengths[i] - lengths[i - 1];
		float f = segment <= 0f ? 0f : (wanted - lengths[i - 1]) / segment;
		return Vector3.LerpUnclamped(points[i - 1], points[i], f);
	}

	private static Vector3 CatmullRom(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
	{
		float t2 = t * t;
		float t3 = t2 * t;
		return 0.5f * ((2f * p1) + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2 + (3f * p1 - p0 - 3f * p2 + p3) * t3);
	}
}
