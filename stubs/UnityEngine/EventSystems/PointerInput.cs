// Stand-in for the Unity engine: the host's pointer. It sends pointer events as Unity's input module does
// (enter/exit, down, up, click, drag, drop) to what is under it, and feeds Input (the left mouse button and touch 0).
using System;
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
	public static class PointerInput
	{
		static PointerEventData data;
		static bool pressed;
		static GameObject releaseTarget;
		static bool hooked;

		// The pointer's event data for the mouse (-1) or touch 0 (one and the same, as the mouse's is always there in Unity); null for other ids.
		public static PointerEventData GetPointerData(int pointerId)
		{
			if (pointerId != PointerInputModule.kMouseLeftId && pointerId != 0) return null;
			return CreatePointerData();
		}

		internal static PointerEventData CreatePointerData()
		{
			if (data != null) return data;
			Hook();
			data = new PointerEventData(EventSystem.current);
			data.pointerId = PointerInputModule.kMouseLeftId;
			return data;
		}

		static void Hook()
		{
			if (hooked) return;
			hooked = true;
			EngineLoop.AfterLateUpdate += dt => { if (data != null) data.delta = Vector2.zero; };
			EngineLoop.Resetting += () =>
			{
				data = null;
				pressed = false;
				releaseTarget = null;
				EventSystem.ClearAll();
			};
		}

		#region Where things are

		// Where the object shows on screen: the centre of its rect on a canvas, else its collider's centre (or its position) through the main camera.
		public static Vector2 ScreenPositionOf(GameObject go)
		{
			CanvasUpdate.Refresh();
			RectTransform rt = go.transform as RectTransform;
			Canvas canvas = go.GetComponentInParent<Canvas>();
			if (rt != null && canvas != null)
			{
				Vector3 centre = rt.TransformPoint(rt.rect.center);
				return RectTransformUtility.WorldToScreenPoint(canvas.EventCamera, centre);
			}
			Camera cam = Camera.main;
			Vector3 world = go.transform.position;
			Collider collider = go.GetComponentInChildren<Collider>();
			if (collider != null)
			{
				if (collider is BoxCollider) world = collider.transform.TransformPoint(((BoxCollider)collider).center);
				else if (collider is SphereCollider) world = collider.transform.TransformPoint(((SphereCollider)collider).center);
				else if (collider is CapsuleCollider) world = collider.transform.TransformPoint(((CapsuleCollider)collider).center);
				else world = collider.transform.position;
			}
			if (cam == null) return new Vector2(world.x, world.y);
			Vector3 screen = cam.WorldToScreenPoint(world);
			return new Vector2(screen.x, screen.y);
		}

		// Everything under the point, topmost first: raycast-target UI graphics on enabled canvases (overlay first, then by
		// sorting order, then later drawn first), then the nearest collider through each enabled PhysicsRaycaster's camera.
		// As in Unity, only canvases with an enabled GraphicRaycaster (on them or a canvas above) and cameras with an enabled
		// PhysicsRaycaster take part; while the scene has no GraphicRaycaster every canvas does, and without any
		// PhysicsRaycaster the main camera does. The graphics of a dragged object are skipped: it is carried, not under the pointer.
		internal static List<RaycastResult> RaycastAll(Vector2 screenPoint, GameObject dragged)
		{
			List<RaycastResult> results = new List<RaycastResult>();
			List<KeyValuePair<int[], RaycastResult>> ui = new List<KeyValuePair<int[], RaycastResult>>();
			bool anyGraphicRaycaster = Object.FindObjectsOfType<GraphicRaycaster>().Length > 0;
			foreach (Graphic graphic in Object.FindObjectsOfType<Graphic>())
			{
				if (!graphic.isActiveAndEnabled || !graphic.raycastTarget) continue;
				if (dragged != null && IsUnder(graphic.transform, dragged.transform)) continue;
				Canvas canvas = graphic.canvas;
				RectTransform rt = graphic.rectTransform;
				if (canvas == null || rt == null) continue;
				GraphicRaycaster module = null;
				if (anyGraphicRaycaster)
				{
					module = RaycasterAbove(graphic.transform);
					if (module == null) continue;
				}
				Camera cam = canvas.EventCamera;
				if (!RectTransformUtility.RectangleContainsScreenPoint(rt, screenPoint, cam)) continue;
				if (!graphic.Raycast(screenPoint, cam)) continue;
				Canvas sorting = SortingCanvas(graphic.transform);
				Vector3 world;
				RectTransformUtility.ScreenPointToWorldPointInRectangle(rt, screenPoint, cam, out world);
				RaycastResult result = new RaycastResult();
				result.gameObject = graphic.gameObject;
				result.module = module;
				result.camera = cam;
				result.sortingOrder = sorting.sortingOrder;
				result.worldPosition = world;
				result.worldNormal = rt.rotation * Vector3.back;
				result.screenPosition = screenPoint;
				result.distance = cam != null ? Vector3.Distance(cam.transform.position, world) : 0f;
				result.depth = cam == null ? 1 : 0;
				ui.Add(new KeyValuePair<int[], RaycastResult>(DrawOrder(graphic.transform), result));
			}
			ui.Sort((a, b) =>
			{
				if (a.Value.depth != b.Value.depth) return b.Value.depth.CompareTo(a.Value.depth);
				if (a.Value.sortingOrder != b.Value.sortingOrder) return b.Value.sortingOrder.CompareTo(a.Value.sortingOrder);
				return CompareOrder(b.Key, a.Key);
			});
			foreach (KeyValuePair<int[], RaycastResult> entry in ui) results.Add(entry.Value);

			PhysicsRaycaster[] raycasters = Object.FindObjectsOfType<PhysicsRaycaster>();
			List<RaycastResult> world3d = new List<RaycastResult>();
			if (raycasters.Length == 0) AddPhysicsHit(Camera.main, null, Physics.DefaultRaycastLayers, screenPoint, world3d);
			foreach (PhysicsRaycaster raycaster in raycasters)
				if (raycaster.isActiveAndEnabled) AddPhysicsHit(raycaster.eventCamera, raycaster, raycaster.eventMask.value, screenPoint, world3d);
			world3d.Sort((a, b) => a.distance.CompareTo(b.distance));
			results.AddRange(world3d);
			return results;
		}

		static void AddPhysicsHit(Camera cam, BaseRaycaster module, int mask, Vector2 screenPoint, List<RaycastResult> into)
		{
			if (cam == null) return;
			RaycastHit hit;
			if (!Physics.Raycast(cam.ScreenPointToRay(screenPoint), out hit, cam.farClipPlane, mask) || hit.collider == null) return;
			RaycastResult result = new RaycastResult();
			result.gameObject = hit.collider.gameObject;
			result.module = module;
			result.camera = cam;
			result.distance = hit.distance;
			result.worldPosition = hit.point;
			result.worldNormal = hit.normal;
			result.screenPosition = screenPoint;
			into.Add(result);
		}

		// The enabled GraphicRaycaster on the graphic's canvas or a canvas above it.
		static GraphicRaycaster RaycasterAbove(Transform t)
		{
			for (; t != null; t = t.parent)
			{
				if (t.GetComponent<Canvas>() == null) continue;
				GraphicRaycaster raycaster = t.GetComponent<GraphicRaycaster>();
				if (raycaster != null && raycaster.isActiveAndEnabled) return raycaster;
			}
			return null;
		}

		// The canvas whose sorting order places the graphic: the nearest one that overrides sorting, else the root.
		static Canvas SortingCanvas(Transform t)
		{
			Canvas found = null;
			for (; t != null; t = t.parent)
			{
				Canvas c = t.GetComponent<Canvas>();
				if (c == null || !c.enabled) continue;
				found = c;
				if (c.overrideSorting) break;
			}
			return found;
		}

		// Sibling indices from the root down (the root by creation): later in this order is drawn later, on top.
		static int[] DrawOrder(Transform t)
		{
			List<int> path = new List<int>();
			for (; t != null; t = t.parent) path.Insert(0, t.parent != null ? SiblingIndex(t) : t.gameObject.GetInstanceID());
			return path.ToArray();
		}

		static int SiblingIndex(Transform t)
		{
			for (int i = 0; i < t.parent.childCount; i++)
				if (t.parent.GetChild(i) == t) return i;
			return 0;
		}

		static bool IsUnder(Transform t, Transform root)
		{
			for (; t != null; t = t.parent)
				if (t == root) return true;
			return false;
		}

		static int CompareOrder(int[] a, int[] b)
		{
			for (int i = 0; i < a.Length && i < b.Length; i++)
				if (a[i] != b[i]) return a[i].CompareTo(b[i]);
			return a.Length.CompareTo(b.Length);
		}

		static RaycastResult FirstHit(Vector2 screenPoint, GameObject dragged)
		{
			List<RaycastResult> hits = RaycastAll(screenPoint, dragged);
			return hits.Count > 0 ? hits[0] : new RaycastResult();
		}

		// A hit on the given object, seen through its canvas's camera (or the main camera for a world object).
		static RaycastResult HitOn(GameObject target, Vector2 screenPoint)
		{
			RaycastResult result = new RaycastResult();
			result.gameObject = target;
			result.screenPosition = screenPoint;
			Canvas canvas = target.GetComponentInParent<Canvas>();
			result.camera = canvas != null && target.transform is RectTransform ? canvas.EventCamera : Camera.main;
			result.worldPosition = target.transform.position;
			return result;
		}

		#endregion

		#region Pointer steps

		// Presses the pointer at the screen point, on what is under it.
		public static void Press(Vector2 screenPoint) { Press(screenPoint, null); }

		// Presses the pointer on the given object, at its screen position, whatever else is there.
		public static void Press(GameObject target) { Press(ScreenPositionOf(target), target); }

		static void Press(Vector2 screenPoint, GameObject target)
		{
			if (pressed) Release();
			CanvasUpdate.Refresh();
			PointerEventData e = CreatePointerData();
			e.position = screenPoint;
			e.delta = Vector2.zero;
			UnityEngine.Input.SetMousePosition(screenPoint);
			UnityEngine.Input.SetMouseButton(0, true);
			UnityEngine.Input.SetTouch(0, screenPoint, TouchPhase.Began);

			RaycastResult hit = target != null ? HitOn(target, screenPoint) : FirstHit(screenPoint, null);
			GameObject over = hit.gameObject;
			e.pointerCurrentRaycast = hit;
			HandlePointerExitAndEnter(e, over);

			e.eligibleForClick = true;
			e.dragging = false;
			e.useDragThreshold = true;
			e.pressPosition = screenPoint;
			e.pointerPressRaycast = hit;

			GameObject newPressed = ExecuteEvents.ExecuteHierarchy(over, e, ExecuteEvents.pointerDownHandler);
			if (newPressed == null) newPressed = ExecuteEvents.GetEventHandler<IPointerClickHandler>(over);
			float time = Time.unscaledTime;
			if (newPressed != null && newPressed == e.lastPress && time - e.clickTime < 0.3f) e.clickCount++;
			else e.clickCount = 1;
			e.pointerPress = newPressed;
			e.rawPointerPress = over;
			e.clickTime = time;

			e.pointerDrag = ExecuteEvents.GetEventHandler<IDragHandler>(over);
			if (e.pointerDrag != null) ExecuteEvents.Execute(e.pointerDrag, e, ExecuteEvents.initializePotentialDrag);
			pressed = true;
			releaseTarget = null;
		}

		// Moves the pointer: enter/exit as it crosses objects and, while pressed, begins the drag past the threshold and drags.
		public static void Move(Vector2 screenPoint)
		{
			CanvasUpdate.Refresh();
			PointerEventData e = CreatePointerData();
			e.delta += screenPoint - e.position;
			e.position = screenPoint;
			UnityEngine.Input.SetMousePosition(screenPoint);
			if (pressed) UnityEngine.Input.SetTouch(0, screenPoint, TouchPhase.Moved);

			RaycastResult hit = FirstHit(screenPoint, e.dragging ? e.pointerDrag : null);
			e.pointerCurrentRaycast = hit;
			HandlePointerExitAndEnter(e, hit.gameObject);
			if (!pressed || e.pointerDrag == null || (screenPoint - e.pressPosition).sqrMagnitude == 0f && !e.dragging) return;

			if (!e.dragging && ShouldStartDrag(e))
			{
				ExecuteEvents.Execute(e.pointerDrag, e, ExecuteEvents.beginDragHandler);
				e.dragging = true;
			}
			if (e.dragging)
			{
				if (e.pointerPress != e.pointerDrag)
				{
					ExecuteEvents.Execute(e.pointerPress, e, ExecuteEvents.pointerUpHandler);
					e.eligibleForClick = false;
					e.pointerPress = null;
					e.rawPointerPress = null;
				}
				ExecuteEvents.Execute(e.pointerDrag, e, ExecuteEvents.dragHandler);
			}
		}

		static bool ShouldStartDrag(PointerEventData e)
		{
			if (!e.useDragThreshold) return true;
			EventSystem system = EventSystem.current;
			float threshold = system != null ? system.pixelDragThreshold : 10f;
			return (e.pressPosition - e.position).sqrMagnitude >= threshold * threshold;
		}

		// Releases the pointer: up on what was pressed, a click when it is released over the same handler, else a drop
		// on what is under it when dragging, then the end of the drag.
		public static void Release()
		{
			if (!pressed) return;
			pressed = false;
			CanvasUpdate.Refresh();
			PointerEventData e = data;
			UnityEngine.Input.SetMouseButton(0, false);
			UnityEngine.Input.SetTouch(0, e.position, TouchPhase.Ended);

			RaycastResult hit = releaseTarget != null ? HitOn(releaseTarget, e.position) : FirstHit(e.position, e.dragging ? e.pointerDrag : null);
			releaseTarget = null;
			GameObject over = hit.gameObject;
			e.pointerCurrentRaycast = hit;

			ExecuteEvents.Execute(e.pointerPress, e, ExecuteEvents.pointerUpHandler);
			GameObject clickHandler = ExecuteEvents.GetEventHandler<IPointerClickHandler>(over);
			if (e.pointerPress != null && e.pointerPress == clickHandler && e.eligibleForClick)
				ExecuteEvents.Execute(e.pointerPress, e, ExecuteEvents.pointerClickHandler);
			else if (e.pointerDrag != null && e.dragging)
				ExecuteEvents.ExecuteHierarchy(over, e, ExecuteEvents.dropHandler);

			e.eligibleForClick = false;
			e.pointerPress = null;
			e.rawPointerPress = null;
			if (e.pointerDrag != null && e.dragging) ExecuteEvents.Execute(e.pointerDrag, e, ExecuteEvents.endDragHandler);
			e.dragging = false;
			e.pointerDrag = null;

			if (over != e.pointerEnter)
			{
				HandlePointerExitAndEnter(e, null);
				HandlePointerExitAndEnter(e, over);
			}
		}

		// Exit for the objects the pointer left, enter for the ones it is now over (the object and its parents are hovered).
		static void HandlePointerExitAndEnter(PointerEventData e, GameObject newEnter)
		{
			if (newEnter == null || e.pointerEnter == null)
			{
				foreach (GameObject hovered in e.hovered.ToArray()) ExecuteEvents.Execute(hovered, e, ExecuteEvents.pointerExitHandler);
				e.hovered.Clear();
				if (newEnter == null)
				{
					e.pointerEnter = null;
					return;
				}
			}
			if (e.pointerEnter == newEnter && newEnter != null) return;

			GameObject commonRoot = FindCommonRoot(e.pointerEnter, newEnter);
			if (e.pointerEnter != null)
			{
				for (Transform t = e.pointerEnter.transform; t != null; t = t.parent)
				{
					if (commonRoot != null && commonRoot.transform == t) break;
					ExecuteEvents.Execute(t.gameObject, e, ExecuteEvents.pointerExitHandler);
					e.hovered.Remove(t.gameObject);
				}
			}
			e.pointerEnter = newEnter;
			for (Transform t = newEnter.transform; t != null && t.gameObject != commonRoot; t = t.parent)
			{
				ExecuteEvents.Execute(t.gameObject, e, ExecuteEvents.pointerEnterHandler);
				e.hovered.Add(t.gameObject);
			}
		}

		static GameObject FindCommonRoot(GameObject a, GameObject b)
		{
			if (a == null || b == null) return null;
			for (Transform ta = a.transform; ta != null; ta = ta.parent)
				for (Transform tb = b.transform; tb != null; tb = tb.parent)
					if (ta == tb) return ta.gameObject;
			return null;
		}

		#endregion

		#region Host commands

		// `tap NAME`: down, up and click on the object (or the nearest parent that handles each), at its screen position.
		public static void Tap(GameObject target)
		{
			Press(target);
			releaseTarget = target;
			Release();
		}

		// `drag NAME POINT...`: presses the object, runs a frame, then moves through the points (the drag begins at the
		// first), a frame each, and releases at the last: a drop on what is under it and the end of the drag.
		public static void Drag(GameObject target, IList<Vector2> points, Action runFrame)
		{
			Press(target);
			data.useDragThreshold = false;
			if (runFrame != null) runFrame();
			foreach (Vector2 point in points)
			{
				Move(point);
				if (runFrame != null) runFrame();
			}
			Release();
			if (runFrame != null) runFrame();
		}

		// `path POINT...`: presses at the first point, moves through the others and releases, with a frame after each step.
		public static void Path(IList<Vector2> points, Action runFrame)
		{
			if (points.Count == 0) return;
			Press(points[0]);
			if (runFrame != null) runFrame();
			for (int i = 1; i < points.Count; i++)
			{
				Move(points[i]);
				if (runFrame != null) runFrame();
			}
			Release();
			if (runFrame != null) runFrame();
		}

		#endregion
	}
}
