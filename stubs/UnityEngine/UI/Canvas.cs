// Stand-in for the Unity engine: Canvas (drives its root rect to the screen), CanvasGroup, CanvasRenderer.
namespace UnityEngine
{
	public enum RenderMode
	{
		ScreenSpaceOverlay = 0,
		ScreenSpaceCamera = 1,
		WorldSpace = 2
	}

	[RequireComponent(typeof(RectTransform))]
	public sealed class Canvas : Behaviour
	{
		[SerializeField]
		RenderMode m_RenderMode = RenderMode.ScreenSpaceOverlay;

		[SerializeField]
		Camera m_Camera;

		[SerializeField]
		float m_PlaneDistance = 100f;

		[SerializeField]
		bool m_OverrideSorting;

		[SerializeField]
		int m_SortingOrder;

		[System.NonSerialized]
		float m_ScaleFactor = 1f;

		public Canvas() { UnityEngine.UI.CanvasUpdate.Hook(); }

		public bool overrideSorting
		{
			get { return m_OverrideSorting; }
			set { m_OverrideSorting = value; }
		}

		public int sortingOrder
		{
			get { return m_SortingOrder; }
			set { m_SortingOrder = value; }
		}

		public float scaleFactor
		{
			get { return m_ScaleFactor; }
			set { m_ScaleFactor = value; }
		}

		public bool isRootCanvas
		{
			get
			{
				Transform parent = transform.parent;
				return parent == null || parent.GetComponentInParent<Canvas>() == null;
			}
		}

		public Canvas rootCanvas
		{
			get
			{
				Canvas root = this;
				for (Transform t = transform.parent; t != null; t = t.parent)
				{
					Canvas c = t.GetComponent<Canvas>();
					if (c != null && c.enabled) root = c;
				}
				return root;
			}
		}

		// The camera events and screen points go through: none for an overlay (or a screen-space canvas without a camera).
		internal Camera EventCamera
		{
			get
			{
				Canvas root = rootCanvas;
				if (root.m_RenderMode == RenderMode.ScreenSpaceOverlay) return null;
				if (root.m_RenderMode == RenderMode.ScreenSpaceCamera) return root.m_Camera;
				return root.m_Camera != null ? root.m_Camera : Camera.main;
			}
		}

		// As Unity does for a screen-space root canvas: its rect covers the screen, scaled by scaleFactor.
		internal void UpdateRootRect()
		{
			RectTransform rt = transform as RectTransform;
			if (rt == null || !isRootCanvas || m_RenderMode == RenderMode.WorldSpace) return;
			float scale = m_ScaleFactor > 0f ? m_ScaleFactor : 1f;
			rt.anchorMin = Vector2.zero;
			rt.anchorMax = Vector2.zero;
			rt.pivot = new Vector2(0.5f, 0.5f);
			// The canvas is sized to the whole screen even in camera mode, whereas Unity sizes a
			// camera-mode canvas to that camera's viewport.
			rt.sizeDelta = new Vector2(Screen.width / scale, Screen.height / scale);
			Camera cam = m_RenderMode == RenderMode.ScreenSpaceCamera ? m_Camera : null;
			if (cam == null)
			{
				rt.position = new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0f);
				rt.rotation = Quaternion.identity;
				rt.localScale = new Vector3(scale, scale, scale);
				return;
			}
			float worldPerPixel = cam.orthographic
				? 2f * cam.orthographicSize / Screen.height
				: 2f * m_PlaneDistance * Mathf.Tan(cam.fieldOfView * 0.5f * Mathf.Deg2Rad) / Screen.height;
			rt.position = cam.transform.position + cam.transform.forward * m_PlaneDistance;
			rt.rotation = cam.transform.rotation;
			float s = worldPerPixel * scale;
			rt.localScale = new Vector3(s, s, s);
		}
	}

	public sealed class CanvasGroup : Behaviour
	{
		[SerializeField]
		float m_Alpha = 1f;

		[SerializeField]
		bool m_Interactable = true;

		[SerializeField]
		bool m_BlocksRaycasts = true;

		[SerializeField]
		bool m_IgnoreParentGroups;

		public float alpha
		{
			get { return m_Alpha; }
			set { m_Alpha = Mathf.Clamp01(value); }
		}

		public bool interactable
		{
			get { return m_Interactable; }
			set { m_Interactable = value; }
		}

		public bool blocksRaycasts
		{
			get { return m_BlocksRaycasts; }
			set { m_BlocksRaycasts = value; }
		}

		public bool ignoreParentGroups
		{
			get { return m_IgnoreParentGroups; }
			set { m_IgnoreParentGroups = value; }
		}

		public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera) { return blocksRaycasts; }
	}

	// Holds what a Graphic's cross-fades change (Unity tints here, not the Graphic's color).
	public sealed class CanvasRenderer : Component
	{
		[SerializeField]
		Color m_Color = Color.white;

		public Color GetColor() { return m_Color; }

		public void SetColor(Color color) { m_Color = color; }
	}
}
