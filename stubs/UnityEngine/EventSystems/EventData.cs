// Stand-in for the Unity engine: event data (BaseEventData, PointerEventData) and RaycastResult.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	/// <summary>
	/// Event data and raycast results much as in Unity; BaseEventData ignores its event system,
	/// which Unity's keeps.
	/// </summary>
	public abstract class AbstractEventData
	{
		protected bool m_Used;

		public virtual bool used { get { return m_Used; } }

		public virtual void Reset() { m_Used = false; }

		public virtual void Use() { m_Used = true; }
	}

	public class BaseEventData : AbstractEventData
	{
		public BaseEventData(EventSystem eventSystem) { }
	}

	public class PointerEventData : BaseEventData
	{
		public enum InputButton
		{
			Left = 0,
			Right = 1,
			Middle = 2
		}

		public PointerEventData(EventSystem eventSystem) : base(eventSystem)
		{
			eligibleForClick = false;
			pointerId = -1;
			position = Vector2.zero;
			delta = Vector2.zero;
			pressPosition = Vector2.zero;
			clickTime = 0f;
			clickCount = 0;
			useDragThreshold = true;
			dragging = false;
			button = InputButton.Left;
		}

		public List<GameObject> hovered = new List<GameObject>();

		public GameObject pointerEnter { get; set; }
		public GameObject lastPress { get; private set; }
		public GameObject rawPointerPress { get; set; }
		public GameObject pointerDrag { get; set; }
		public RaycastResult pointerCurrentRaycast { get; set; }
		public RaycastResult pointerPressRaycast { get; set; }
		public bool eligibleForClick { get; set; }
		public int pointerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 delta { get; set; }
		public Vector2 pressPosition { get; set; }
		public float clickTime { get; set; }
		public int clickCount { get; set; }
		public bool useDragThreshold { get; set; }
		public bool dragging { get; set; }
		public InputButton button { get; set; }

		GameObject m_PointerPress;

		public GameObject pointerPress
		{
			get { return m_PointerPress; }
			set
			{
				if (m_PointerPress == value) return;
				lastPress = m_PointerPress;
				m_PointerPress = value;
			}
		}

		/// <summary>
		/// With no raycaster module this falls back to the result's own camera, where Unity returns
		/// null.
		/// </summary>
		public Camera pressEventCamera { get { return pointerPressRaycast.eventCamera; } }

	}

	public struct RaycastResult
	{
		GameObject m_GameObject;

		public GameObject gameObject
		{
			get { return m_GameObject; }
			set { m_GameObject = value; }
		}

		public BaseRaycaster module;
		public float distance;
		public float index;
		public int depth;
		public int sortingLayer;
		public int sortingOrder;
		public Vector3 worldPosition;
		public Vector3 worldNormal;
		public Vector2 screenPosition;

		// The camera the hit was seen through when no raycaster module reports one (a canvas's camera, the main camera).
		internal Camera camera;

		/// <summary>
		/// True when either the module or the object is set, where Unity requires both.
		/// </summary>
		public bool isValid { get { return module != null || m_GameObject != null; } }

		internal Camera eventCamera { get { return module != null ? module.eventCamera : camera; } }

		public void Clear()
		{
			m_GameObject = null;
			module = null;
			camera = null;
			distance = 0f;
			index = 0f;
			depth = 0;
			sortingLayer = 0;
			sortingOrder = 0;
			worldNormal = Vector3.up;
			worldPosition = Vector3.zero;
			screenPosition = Vector2.zero;
		}

	}
}
