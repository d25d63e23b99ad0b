// Stand-in for the Unity engine: transforms, the hierarchy and RectTransform.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 localPositionValue = Vector3.zero;
		Quaternion localRotationValue = Quaternion.identity;
		Vector3 localScaleValue = Vector3.one;

		protected internal Transform() { }

		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform parent) { SetParent(parent, true); }

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if ((object)parent == parentTransform) return;
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			Vector3 worldScale = lossyScale;
			bool wasActive = owner.activeInHierarchy;
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = parent;
			if (parent != null) parent.children.Add(this);
			if (worldPositionStays)
			{
				position = worldPosition;
				rotation = worldRotation;
				Vector3 parentScale = parent != null ? parent.lossyScale : Vector3.one;
				localScale = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
			}
			// Only a change in active state is passed on here. Unity also sends
			// OnTransformParentChanged and OnTransformChildrenChanged whenever the parent changes,
			// and this method does not send them itself.
			if (wasActive != owner.activeInHierarchy) Lifecycle.HierarchyActivationChanged(owner);
		}

		static float Divide(float a, float b) { return b == 0f ? 0f : a / b; }

		public int childCount { get { return children.Count; } }

		/// <summary>
		/// An index out of range throws the list's ArgumentOutOfRangeException here, where Unity
		/// throws a UnityException.
		/// </summary>
		public Transform GetChild(int index) { return children[index]; }

		// A descendant by name or path ("Child/Grandchild").
		public Transform Find(string n)
		{
			Transform current = this;
			foreach (string part in n.Split('/'))
			{
				if (part.Length == 0) continue;
				Transform next = null;
				foreach (Transform child in current.children)
					if (child.name == part && !child.isDestroyed) { next = child; break; }
				if (next == null) return null;
				current = next;
			}
			return current;
		}

		public void SetAsLastSibling()
		{
			// A root transform is left where it is here, while Unity moves it to the end of its
			// scene's root objects.
			if (parentTransform == null) return;
			parentTransform.children.Remove(this);
			parentTransform.children.Add(this);
		}

		public Vector3 localPosition
		{
			get { return localPositionValue; }
			set { localPositionValue = value; }
		}

		public Quaternion localRotation
		{
			get { return localRotationValue; }
			set { localRotationValue = value; }
		}

		public Vector3 localScale
		{
			get { return localScaleValue; }
			set { localScaleValue = value; }
		}

		public Vector3 position
		{
			get { return parentTransform != null ? parentTransform.TransformPoint(localPositionValue) : localPositionValue; }
			set { localPositionValue = parentTransform != null ? parentTransform.InverseTransformPoint(value) : value; }
		}

		public Quaternion rotation
		{
			get { return parentTransform != null ? parentTransform.rotation * localRotationValue : localRotationValue; }
			set { localRotationValue = parentTransform != null ? Quaternion.Inverse(parentTransform.rotation) * value : value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 lossyScale
		{
			get { return parentTransform != null ? Vector3.Scale(parentTransform.lossyScale, localScaleValue) : localScaleValue; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 right { get { return rotation * Vector3.right; } }

		public Vector3 up { get { return rotation * Vector3.up; } }

		public Matrix4x4 localToWorldMatrix
		{
			get
			{
				Matrix4x4 local = Matrix4x4.TRS(localPositionValue, localRotationValue, localScaleValue);
				return parentTransform != null ? parentTransform.localToWorldMatrix * local : local;
			}
		}

		public Vector3 TransformPoint(Vector3 point)
		{
			Vector3 p = localPositionValue + localRotationValue * Vector3.Scale(localScaleValue, point);
			return parentTransform != null ? parentTransform.TransformPoint(p) : p;
		}

		public Vector3 TransformPoint(float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 p = parentTransform != null ? parentTransform.InverseTransformPoint(point) : point;
			return Vector3.Scale(Inverse(localScaleValue), Quaternion.Inverse(localRotationValue) * (p - localPositionValue));
		}

		public Vector3 InverseTransformPoint(float x, float y, float z) { return InverseTransformPoint(new Vector3(x, y, z)); }

		public Vector3 TransformVector(Vector3 vector)
		{
			Vector3 v = localRotationValue * Vector3.Scale(localScaleValue, vector);
			return parentTransform != null ? parentTransform.TransformVector(v) : v;
		}

		static Vector3 Inverse(Vector3 scale) { return new Vector3(Divide(1f, scale.x), Divide(1f, scale.y), Divide(1f, scale.z)); }

		public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }

		public void LookAt(Transform target, Vector3 worldUp) { LookAt(target.position, worldUp); }

		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }

		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 direction = worldPosition - position;
			if (direction.sqrMagnitude < 1e-10f) return;
			rotation = Quaternion.LookRotation(direction, worldUp);
		}

		internal void CopyPoseFrom(Transform other)
		{
			localPositionValue = other.localPositionValue;
			localRotationValue = other.localRotationValue;
			localScaleValue = other.localScaleValue;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

		// The size from sizeDelta plus the anchors' share of the parent's size (the screen at the root).
		public Rect rect
		{
			get
			{
				RectTransform parentRect = parentTransform as RectTransform;
				Vector2 parentSize = parentRect != null ? parentRect.rect.size : new Vector2(Screen.width, Screen.height);
				float width = sizeDelta.x + (anchorMax.x - anchorMin.x) * parentSize.x;
				float height = sizeDelta.y + (anchorMax.y - anchorMin.y) * parentSize.y;
				return new Rect(-pivot.x * width, -pivot.y * height, width, height);
			}
		}

		internal void CopyRectFrom(RectTransform other)
		{
			anchorMin = other.anchorMin;
			anchorMax = other.anchorMax;
			pivot = other.pivot;
			sizeDelta = other.sizeDelta;
		}
	}
}
