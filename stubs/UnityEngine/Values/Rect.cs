// Stand-in for the Unity engine: Rect, an axis-aligned 2D rectangle (x, y is its minimum corner).
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Rect : IEquatable<Rect>
	{
		// Fields rather than properties, so the data names them as Unity's serializer does.
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public Rect(Vector2 position, Vector2 size) : this(position.x, position.y, size.x, size.y) { }

		public Vector2 position
		{
			get { return new Vector2(x, y); }
			set { x = value.x; y = value.y; }
		}

		public Vector2 size
		{
			get { return new Vector2(width, height); }
			set { width = value.x; height = value.y; }
		}

		public Vector2 center
		{
			get { return new Vector2(x + width / 2f, y + height / 2f); }
			set { x = value.x - width / 2f; y = value.y - height / 2f; }
		}

		public Vector2 min
		{
			get { return new Vector2(xMin, yMin); }
			set { xMin = value.x; yMin = value.y; }
		}

		public Vector2 max
		{
			get { return new Vector2(xMax, yMax); }
			set { xMax = value.x; yMax = value.y; }
		}

		// Setting a minimum keeps the maximum where it is, as Unity's.
		public float xMin
		{
			get { return x; }
			set { float oldXMax = xMax; x = value; width = oldXMax - x; }
		}

		public float yMin
		{
			get { return y; }
			set { float oldYMax = yMax; y = value; height = oldYMax - y; }
		}

		public float xMax
		{
			get { return width + x; }
			set { width = value - x; }
		}

		public float yMax
		{
			get { return height + y; }
			set { height = value - y; }
		}

		public bool Contains(Vector2 point)
		{
			return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
		}

		public bool Contains(Vector3 point)
		{
			return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
		}

		public static Vector2 NormalizedToPoint(Rect rectangle, Vector2 normalizedRectCoordinates)
		{
			return new Vector2(
				Mathf.Lerp(rectangle.x, rectangle.xMax, normalizedRectCoordinates.x),
				Mathf.Lerp(rectangle.y, rectangle.yMax, normalizedRectCoordinates.y));
		}

		public static Vector2 PointToNormalized(Rect rectangle, Vector2 point)
		{
			return new Vector2(
				Mathf.InverseLerp(rectangle.x, rectangle.xMax, point.x),
				Mathf.InverseLerp(rectangle.y, rectangle.yMax, point.y));
		}

		public static bool operator ==(Rect lhs, Rect rhs)
		{
			return lhs.x == rhs.x && lhs.y == rhs.y && lhs.width == rhs.width && lhs.height == rhs.height;
		}

		public static bool operator !=(Rect lhs, Rect rhs) { return !(lhs == rhs); }

		/// <summary>
		/// Equals goes through ==, so a Rect holding NaN is not Equal to itself, unlike Unity,
		/// whose Equals compares each field with float.Equals and counts NaN as equal to NaN.
		/// </summary>
		public bool Equals(Rect other) { return this == other; }
		public override bool Equals(object other) { return other is Rect && Equals((Rect)other); }
		public override int GetHashCode() { return x.GetHashCode() ^ (width.GetHashCode() << 2) ^ (y.GetHashCode() >> 2) ^ (height.GetHashCode() >> 1); }

		public override string ToString()
		{
			return "(x:" + ValueFormat.Format(x, "F2") + ", y:" + ValueFormat.Format(y, "F2") + ", width:" + ValueFormat.Format(width, "F2") + ", height:" + ValueFormat.Format(height, "F2") + ")";
		}
	}
}
