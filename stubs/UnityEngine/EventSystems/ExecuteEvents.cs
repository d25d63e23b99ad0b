// Stand-in for the Unity engine: ExecuteEvents, sending an event to the handlers on an object or its nearest parent.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	/// <summary>
	/// Event dispatch as in Unity's ExecuteEvents, but for pointer and drag events only; Unity's
	/// also has functions for scroll, selection, move, submit and cancel.
	/// </summary>
	public static class ExecuteEvents
	{
		public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

		public static T ValidateEventData<T>(BaseEventData data) where T : class
		{
			if ((data as T) == null) throw new System.ArgumentException("Invalid type: " + data.GetType() + " passed to event expecting " + typeof(T));
			return data as T;
		}

		static readonly EventFunction<IPointerEnterHandler> s_PointerEnterHandler = (h, e) => h.OnPointerEnter(ValidateEventData<PointerEventData>(e));
		static readonly EventFunction<IPointerExitHandler> s_PointerExitHandler = (h, e) => h.OnPointerExit(ValidateEventData<PointerEventData>(e));
		static readonly EventFunction<IPointerDownHandler> s_PointerDownHandler = (h, e) => h.OnPointerDown(ValidateEventData<PointerEventData>(e));
		static readonly EventFunction<IPointerUpHandler> s_PointerUpHandler = (h, e) => h.OnPointerUp(ValidateEventData<PointerEventData>(e));
		static readonly EventFunction<IPointerClickHandler> s_PointerClickHandler = (h, e) => h.OnPointerClick(ValidateEventData<PointerEventData>(e));
		static readonly EventFunction<IInitializePotentialDragHandler> s_InitializePotentialDragHandler = (h, e) => h.OnInitializePotentialDrag(ValidateEventData<PointerEventData>(e));
		static readonly EventFunction<IBeginDragHandler> s_BeginDragHandler = (h, e) => h.OnBeginDrag(ValidateEventData<PointerEventData>(e));
		static readonly EventFunction<IDragHandler> s_DragHandler = (h, e) => h.OnDrag(ValidateEventData<PointerEventData>(e));
		static readonly EventFunction<IEndDragHandler> s_EndDragHandler = (h, e) => h.OnEndDrag(ValidateEventData<PointerEventData>(e));
		static readonly EventFunction<IDropHandler> s_DropHandler = (h, e) => h.OnDrop(ValidateEventData<PointerEventData>(e));

		public static EventFunction<IPointerEnterHandler> pointerEnterHandler { get { return s_PointerEnterHandler; } }
		public static EventFunction<IPointerExitHandler> pointerExitHandler { get { return s_PointerExitHandler; } }
		public static EventFunction<IPointerDownHandler> pointerDownHandler { get { return s_PointerDownHandler; } }
		public static EventFunction<IPointerUpHandler> pointerUpHandler { get { return s_PointerUpHandler; } }
		public static EventFunction<IPointerClickHandler> pointerClickHandler { get { return s_PointerClickHandler; } }
		public static EventFunction<IInitializePotentialDragHandler> initializePotentialDrag { get { return s_InitializePotentialDragHandler; } }
		public static EventFunction<IBeginDragHandler> beginDragHandler { get { return s_BeginDragHandler; } }
		public static EventFunction<IDragHandler> dragHandler { get { return s_DragHandler; } }
		public static EventFunction<IEndDragHandler> endDragHandler { get { return s_EndDragHandler; } }
		public static EventFunction<IDropHandler> dropHandler { get { return s_DropHandler; } }

		// The handlers of type T on the object: components implementing it, behaviours only while active and enabled.
		static List<T> GetEventList<T>(GameObject go) where T : IEventSystemHandler
		{
			List<T> results = new List<T>();
			if (go == null || !go.activeInHierarchy) return results;
			foreach (Component component in go.GetComponents<Component>())
			{
				if (!(component is T)) continue;
				Behaviour behaviour = component as Behaviour;
				if (behaviour != null && !behaviour.isActiveAndEnabled) continue;
				results.Add((T)(object)component);
			}
			return results;
		}

		public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
		{
			List<T> handlers = GetEventList<T>(target);
			foreach (T handler in handlers)
			{
				try
				{
					functor(handler, eventData);
				}
				catch (System.Exception e)
				{
					Debug.LogException(e);
				}
			}
			return handlers.Count > 0;
		}

		// Sends the event to the first object, from the target up its parents, that handles it; returns that object.
		public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> callbackFunction) where T : IEventSystemHandler
		{
			if (root == null) return null;
			for (Transform t = root.transform; t != null; t = t.parent)
			{
				if (Execute(t.gameObject, eventData, callbackFunction)) return t.gameObject;
			}
			return null;
		}

		public static bool CanHandleEvent<T>(GameObject go) where T : IEventSystemHandler
		{
			return GetEventList<T>(go).Count > 0;
		}

		public static GameObject GetEventHandler<T>(GameObject root) where T : IEventSystemHandler
		{
			if (root == null) return null;
			for (Transform t = root.transform; t != null; t = t.parent)
			{
				if (CanHandleEvent<T>(t.gameObject)) return t.gameObject;
			}
			return null;
		}
	}
}
