// Stand-in for the Unity engine: RectTransformUtility, screen points to and from a RectTransform's plane.
namespace UnityEngine
{
	public sealed class RectTransformUtility
	{
		// A screen point as a ray: through the camera, or straight into the screen without one (an overlay canvas).
		static Ray ScreenPointToRay(Camera cam, Vector2 screenPos)
		{
			if (cam != null) return cam.ScreenPointToRay(screenPos);
			return new Ray(new Vector3(screenPos.x, screenPos.y, -100f), Vector3.forward);
		}

		public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
		{
			worldPoint = Vector3.zero;
			if (rect == null) return false;
			Ray ray = ScreenPointToRay(cam, screenPoint);
			Vector3 normal = rect.rotation * Vector3.back;
			float denominator = Vector3.Dot(ray.direction, normal);
			if (Mathf.Abs(denominator) < 1e-6f) return false;
			float distance = Vector3.Dot(rect.position - ray.origin, normal) / denominator;
			if (distance < 0f) return false;
			worldPoint = ray.origin + ray.direction * distance;
			return true;
		}

		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			localPoint = Vector2.zero;
			Vector3 worldPoint;
			if (!ScreenPointToWorldPointInRectangle(rect, screenPoint, cam, out worldPoint)) return false;
			localPoint = rect.InverseTransformPoint(worldPoint);
			return true;
		}

		public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint) { return RectangleContainsScreenPoint(rect, screenPoint, null); }

		public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
		{
			Vector2 localPoint;
			return ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out localPoint) && rect.rect.Contains(localPoint);
		}

		public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
		{
			if (cam == null) return new Vector2(worldPoint.x, worldPoint.y);
			return cam.WorldToScreenPoint(worldPoint);
		}
	}
}
