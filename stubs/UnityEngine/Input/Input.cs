// Stand-in for the Unity engine: Input (keys, virtual buttons, mouse, touches), fed by the host; Down/Up last one frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Tab = 9,
		Return = 13,
		Escape = 27,
		Space = 32,
		Mouse0 = 323,
		Mouse1 = 324,
		Mouse2 = 325
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public TouchPhase phase { get; set; }
	}

	public sealed class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
		static readonly List<Touch> touchList = new List<Touch>();
		static Vector3 mouse;
		static bool hooked;

		// Unity's default virtual buttons, by the key that drives them.
		static readonly Dictionary<string, KeyCode> buttons = new Dictionary<string, KeyCode>
		{
			{ "Cancel", KeyCode.Escape },
			{ "Submit", KeyCode.Return },
			{ "Jump", KeyCode.Space },
			{ "Fire1", KeyCode.Mouse0 }
		};

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

		public static bool GetButtonUp(string buttonName) { return GetKeyUp(ButtonKey(buttonName)); }

		static KeyCode ButtonKey(string buttonName)
		{
			KeyCode key;
			if (buttonName != null && buttons.TryGetValue(buttonName, out key)) return key;
			throw new ArgumentException("Input Button " + buttonName + " is not setup.");
		}

		public static Vector3 mousePosition { get { return mouse; } }

		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }

		public static int touchCount { get { return touchList.Count; } }

		public static Touch GetTouch(int index)
		{
			if (index < 0 || index >= touchList.Count) throw new ArgumentException("Index out of bounds.");
			return touchList[index];
		}

		#region Fed by the host

		// Presses (true) or releases (false) a key; GetKeyDown / GetKeyUp answer true until the end of the next frame.
		public static void SetKey(KeyCode key, bool pressed)
		{
			Hook();
			if (pressed && held.Add(key)) down.Add(key);
			else if (!pressed && held.Remove(key)) up.Add(key);
		}

		// A key pressed and released within the next frame: GetKeyDown and GetKeyUp both answer true in it.
		public static void PressKey(KeyCode key)
		{
			SetKey(key, true);
			SetKey(key, false);
		}

		public static void SetMousePosition(Vector2 position)
		{
			Hook();
			mouse = new Vector3(position.x, position.y, 0f);
		}

		public static void SetMouseButton(int button, bool pressed) { SetKey(KeyCode.Mouse0 + button, pressed); }

		// Starts, moves or ends the touch with this finger id (phase Began, Moved, Ended); ended touches go after the next frame.
		public static void SetTouch(int fingerId, Vector2 position, TouchPhase phase)
		{
			Hook();
			int index = touchList.FindIndex(t => t.fingerId == fingerId);
			Touch touch = index >= 0 ? touchList[index] : new Touch { fingerId = fingerId, position = position };
			touch.deltaPosition = phase == TouchPhase.Began ? Vector2.zero : touch.deltaPosition + (position - touch.position);
			touch.position = position;
			touch.deltaTime = Time.deltaTime;
			// A touch that began and ended before any frame saw it keeps its end.
			touch.phase = phase;
			if (index >= 0) touchList[index] = touch;
			else touchList.Add(touch);
		}

		#endregion

		static void Hook()
		{
			if (hooked) return;
			hooked = true;
			EngineLoop.AfterLateUpdate += EndFrame;
			EngineLoop.Resetting += Clear;
		}

		// After a frame: Down/Up flags are gone, ended touches removed, the others stationary until moved again.
		static void EndFrame(float deltaTime)
		{
			down.Clear();
			up.Clear();
			touchList.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
			for (int i = 0; i < touchList.Count; i++)
			{
				Touch touch = touchList[i];
				touch.phase = TouchPhase.Stationary;
				touch.deltaPosition = Vector2.zero;
				touchList[i] = touch;
			}
		}

		static void Clear()
		{
			held.Clear();
			down.Clear();
			up.Clear();
			touchList.Clear();
			mouse = Vector3.zero;
		}
	}
}
