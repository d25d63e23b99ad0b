// Stand-in for the Unity engine: Camera, a pinhole model from the camera's transform (nothing is rendered).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		// Plain fields named as Unity's properties, so data and copies carry them.
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;

		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }
		public float aspect { get { return pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f; } }

		// The first enabled camera tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (Camera camera in Object.FindObjectsOfType<Camera>())
				{
					if (camera.isActiveAndEnabled && camera.CompareTag("MainCamera")) return camera;
				}
				return null;
			}
		}

		// Screen point (pixels) to a point in camera space at the given depth along the view.
		Vector3 ScreenToCameraSpace(Vector3 position, float depth)
		{
			float nx = position.x / pixelWidth * 2f - 1f;
			float ny = position.y / pixelHeight * 2f - 1f;
			if (orthographic) return new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, depth);
			float tanHalf = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector3(nx * tanHalf * aspect * depth, ny * tanHalf * depth, depth);
		}

		public Ray ScreenPointToRay(Vector3 pos)
		{
			Vector3 onNear = ScreenToCameraSpace(pos, nearClipPlane);
			Vector3 origin = transform.position + transform.rotation * onNear;
			Vector3 direction = orthographic ? transform.rotation * Vector3.forward : transform.rotation * onNear;
			return new Ray(origin, direction);
		}

		// z of the point is its distance in front of the camera.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return transform.position + transform.rotation * ScreenToCameraSpace(position, position.z);
		}

		// z of the result is the distance in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float nx, ny;
			if (orthographic)
			{
				nx = local.x / (orthographicSize * aspect);
				ny = local.y / orthographicSize;
			}
			else
			{
				float tanHalf = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
				nx = local.x / (local.z * tanHalf * aspect);
				ny = local.y / (local.z * tanHalf);
			}
			return new Vector3((nx + 1f) * 0.5f * pixelWidth, (ny + 1f) * 0.5f * pixelHeight, local.z);
		}
	}
}
