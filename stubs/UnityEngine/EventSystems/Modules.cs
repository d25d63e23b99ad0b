// Stand-in for the Unity engine: input modules and raycasters; the host's pointer (PointerInput) does the dispatching.

namespace UnityEngine.EventSystems
{
	[RequireComponent(typeof(EventSystem))]
	public abstract class BaseInputModule : UIBehaviour
	{
		protected EventSystem eventSystem { get { return GetComponent<EventSystem>(); } }
	}

	public abstract class PointerInputModule : BaseInputModule
	{
		public const int kMouseLeftId = -1;

		// The host's pointer: the mouse's id (-1) and the first touch's (0) share it; other ids have none.
		protected bool GetPointerData(int id, out PointerEventData data, bool create)
		{
			data = PointerInput.GetPointerData(id);
			return false;
		}
	}

	// The mouse and the touches; PointerInput sends their events as the host moves the pointer.
	public class StandaloneInputModule : PointerInputModule
	{
	}

	public abstract class BaseRaycaster : UIBehaviour
	{
		public abstract Camera eventCamera { get; }
	}

	// Marks the camera whose colliders take pointer events; disabling it turns world input off.
	public class PhysicsRaycaster : BaseRaycaster
	{
		[SerializeField]
		LayerMask m_EventMask = -1;

		[System.NonSerialized]
		Camera m_EventCamera;

		public LayerMask eventMask
		{
			get { return m_EventMask; }
			set { m_EventMask = value; }
		}

		public override Camera eventCamera
		{
			get
			{
				if (m_EventCamera == null) m_EventCamera = GetComponent<Camera>();
				return m_EventCamera != null ? m_EventCamera : Camera.main;
			}
		}
	}
}
