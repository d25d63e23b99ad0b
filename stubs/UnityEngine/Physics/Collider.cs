// Stand-in for the Unity engine: colliders, shapes tested by geometry in world space (no simulation).
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		bool enabledValue = true;

		public bool enabled
		{
			get { return enabledValue; }
			set { enabledValue = value; }
		}

		// Unity's Collider.Raycast ignores the layers but not a disabled or inactive collider.
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			if (!IsLive()) return false;
			return Cast(ray, 0f, maxDistance, out hitInfo);
		}

		internal bool IsLive()
		{
			return this != null && enabledValue && gameObject != null && gameObject.activeInHierarchy;
		}

		// A ray, or a sphere of the given radius swept along it; a start inside the shape is no hit, as Unity's.
		internal bool Cast(Ray ray, float radius, float maxDistance, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			float distance;
			Vector3 normal;
			if (!CastShape(ray, radius, out distance, out normal)) return false;
			if (distance < 0f || distance > maxDistance) return false;
			hitInfo.distance = distance;
			hitInfo.normal = normal;
			hitInfo.point = ray.GetPoint(distance) - normal * radius;
			hitInfo.collider = this;
			return true;
		}

		// Distance along the (normalized) ray where it enters the shape grown by radius.
		internal virtual bool CastShape(Ray ray, float radius, out float distance, out Vector3 normal)
		{
			distance = 0f;
			normal = Vector3.zero;
			return false;
		}

		internal static bool CastSphere(Vector3 origin, Vector3 direction, Vector3 center, float radius, out float distance, out Vector3 normal)
		{
			distance = 0f;
			normal = Vector3.zero;
			Vector3 offset = origin - center;
			float c = Vector3.Dot(offset, offset) - radius * radius;
			if (c <= 0f) return false;
			float b = Vector3.Dot(offset, direction);
			float discriminant = b * b - c;
			if (b > 0f || discriminant < 0f) return false;
			distance = -b - Mathf.Sqrt(discriminant);
			normal = (origin + direction * distance - center).normalized;
			return true;
		}

		internal static float MaxAbs(float a, float b) { return Mathf.Max(Mathf.Abs(a), Mathf.Abs(b)); }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		// Tested in the box's own space (the ray keeps its parameter through the affine map);
		// a swept sphere grows the box by the radius on each side.
		internal override bool CastShape(Ray ray, float radius, out float distance, out Vector3 normal)
		{
			distance = 0f;
			normal = Vector3.zero;
			Matrix4x4 localToWorld = transform.localToWorldMatrix;
			Matrix4x4 worldToLocal = localToWorld.inverse;
			Vector3 origin = worldToLocal.MultiplyPoint3x4(ray.origin);
			Vector3 direction = worldToLocal.MultiplyVector(ray.direction);
			Vector3 scale = transform.lossyScale;
			Vector3 half = size * 0.5f;
			Vector3 grow = new Vector3(
				scale.x != 0f ? radius / Mathf.Abs(scale.x) : 0f,
				scale.y != 0f ? radius / Mathf.Abs(scale.y) : 0f,
				scale.z != 0f ? radius / Mathf.Abs(scale.z) : 0f);
			// Growing each side by the radius leaves square edges and corners, unlike Unity's
			// sphere cast, which sweeps a rounded shape; so near an edge or corner this can report
			// a hit, or an earlier distance, where Unity reports a miss or a later one.
			Vector3 min = center - half - grow;
			Vector3 max = center + half + grow;
			float enter = float.NegativeInfinity;
			float exit = float.PositiveInfinity;
			int enterAxis = -1;
			float enterSign = 0f;
			for (int axis = 0; axis < 3; axis++)
			{
				if (Mathf.Abs(direction[axis]) < 1e-12f)
				{
					if (origin[axis] < min[axis] || origin[axis] > max[axis]) return false;
					continue;
				}
				float t1 = (min[axis] - origin[axis]) / direction[axis];
				float t2 = (max[axis] - origin[axis]) / direction[axis];
				float sign = -1f;
				if (t1 > t2)
				{
					float swap = t1; t1 = t2; t2 = swap;
					sign = 1f;
				}
				if (t1 > enter) { enter = t1; enterAxis = axis; enterSign = sign; }
				if (t2 < exit) exit = t2;
				if (enter > exit) return false;
			}
			if (enterAxis < 0 || enter < 0f) return false;
			distance = enter;
			Vector3 localNormal = Vector3.zero;
			localNormal[enterAxis] = enterSign;
			// Normals go through the inverse transpose.
			normal = new Vector3(
				worldToLocal.m00 * localNormal.x + worldToLocal.m10 * localNormal.y + worldToLocal.m20 * localNormal.z,
				worldToLocal.m01 * localNormal.x + worldToLocal.m11 * localNormal.y + worldToLocal.m21 * localNormal.z,
				worldToLocal.m02 * localNormal.x + worldToLocal.m12 * localNormal.y + worldToLocal.m22 * localNormal.z).normalized;
			return true;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;

		internal override bool CastShape(Ray ray, float castRadius, out float distance, out Vector3 normal)
		{
			Vector3 scale = transform.lossyScale;
			float worldRadius = radius * MaxAbs(MaxAbs(scale.x, scale.y), scale.z);
			return CastSphere(ray.origin, ray.direction, transform.TransformPoint(center), worldRadius + castRadius, out distance, out normal);
		}
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		public float height = 2f;
		// 0 = x, 1 = y, 2 = z (the local axis the capsule runs along).
		public int direction = 1;

		internal override bool CastShape(Ray ray, float castRadius, out float distance, out Vector3 normal)
		{
			distance = 0f;
			normal = Vector3.zero;
			Vector3 scale = transform.lossyScale;
			Vector3 localAxis = Vector3.zero;
			localAxis[direction] = 1f;
			float axisScale = Mathf.Abs(scale[direction]);
			float otherScale = direction == 0 ? MaxAbs(scale.y, scale.z) : direction == 1 ? MaxAbs(scale.x, scale.z) : MaxAbs(scale.x, scale.y);
			float worldRadius = radius * otherScale + castRadius;
			float halfSegment = Mathf.Max(0f, height * axisScale * 0.5f - radius * otherScale);
			Vector3 middle = transform.TransformPoint(center);
			Vector3 axis = (transform.rotation * localAxis).normalized;
			Vector3 a = middle - axis * halfSegment;
			Vector3 b = middle + axis * halfSegment;

			// A start inside is no hit.
			Vector3 origin = ray.origin;
			Vector3 dir = ray.direction;
			float along = Mathf.Clamp(Vector3.Dot(origin - a, axis), 0f, 2f * halfSegment);
			if ((origin - (a + axis * along)).sqrMagnitude <= worldRadius * worldRadius) return false;

			bool found = false;
			float best = float.PositiveInfinity;
			Vector3 bestNormal = Vector3.zero;

			// The side: the infinite cylinder, within the segment.
			Vector3 offset = origin - a;
			Vector3 dirPerp = dir - axis * Vector3.Dot(dir, axis);
			Vector3 offsetPerp = offset - axis * Vector3.Dot(offset, axis);
			float qa = Vector3.Dot(dirPerp, dirPerp);
			if (qa > 1e-12f)
			{
				float qb = Vector3.Dot(dirPerp, offsetPerp);
				float qc = Vector3.Dot(offsetPerp, offsetPerp) - worldRadius * worldRadius;
				float discriminant = qb * qb - qa * qc;
				if (discriminant >= 0f)
				{
					float t = (-qb - Mathf.Sqrt(discriminant)) / qa;
					float s = Vector3.Dot(offset + dir * t, axis);
					if (t >= 0f && s >= 0f && s <= 2f * halfSegment)
					{
						found = true;
						best = t;
						bestNormal = (offsetPerp + dirPerp * t).normalized;
					}
				}
			}

			// The two rounded ends.
			float capDistance;
			Vector3 capNormal;
			if (CastSphere(origin, dir, a, worldRadius, out capDistance, out capNormal) && capDistance < best)
			{
				found = true;
				best = capDistance;
				bestNormal = capNormal;
			}
			if (CastSphere(origin, dir, b, worldRadius, out capDistance, out capNormal) && capDistance < best)
			{
				found = true;
				best = capDistance;
				bestNormal = capNormal;
			}
			if (!found) return false;
			distance = best;
			normal = bestNormal;
			return true;
		}
	}
}
