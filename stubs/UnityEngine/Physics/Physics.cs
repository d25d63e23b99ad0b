// Stand-in for the Unity engine: Physics queries (rays and sphere casts) over the active, enabled colliders.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics
	{
		public const int IgnoreRaycastLayer = 1 << 2;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return SphereCast(ray, 0f, out hitInfo, maxDistance, layerMask);
		}

		public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (RaycastHit hit in CastAll(ray, radius, maxDistance, layerMask))
			{
				if (!found || hit.distance < hitInfo.distance)
				{
					hitInfo = hit;
					found = true;
				}
			}
			return found;
		}

		// In no particular order, as Unity's.
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return CastAll(ray, 0f, maxDistance, layerMask).ToArray();
		}

		static List<RaycastHit> CastAll(Ray ray, float radius, float maxDistance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			// Transforms are read as they stand, whereas Unity may see a moved collider only once
			// transforms are synced.
			foreach (Collider collider in Object.FindObjectsOfType<Collider>())
			{
				if (!collider.IsLive()) continue;
				if (((1 << collider.gameObject.layer) & layerMask) == 0) continue;
				RaycastHit hit;
				if (collider.Cast(ray, radius, maxDistance, out hit)) hits.Add(hit);
			}
			return hits;
		}
	}
}
