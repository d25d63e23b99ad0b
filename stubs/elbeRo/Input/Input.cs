// Replacement for the maker's framework (elbeRo): input helpers over the engine's touches and mouse, and the input module that exposes its pointer data.
using UnityEngine;
using UnityEngine.EventSystems;

namespace elbeRo.Input
{
	/// <summary>Touches when there are any, else the left mouse button while it is held.</summary>
	public static class InputHelper
	{
		public static int TouchCount
		{
			get
			{
				if (UnityEngine.Input.touchCount > 0) return UnityEngine.Input.touchCount;
				return UnityEngine.Input.GetMouseButton(0) ? 1 : 0;
			}
		}

		public static Vector2 GetTouchLocation(int index)
		{
			if (UnityEngine.Input.touchCount > index) return UnityEngine.Input.GetTouch(index).position;
			Vector3 mouse = UnityEngine.Input.mousePosition;
			return new Vector2(mouse.x, mouse.y);
		}

		public static bool IsInputAvailable()
		{
			return TouchCount > 0;
		}

		public static Vector3 GetInputScreenPosition()
		{
			if (UnityEngine.Input.touchCount > 0)
			{
				Vector2 touch = UnityEngine.Input.GetTouch(0).position;
				return new Vector3(touch.x, touch.y, 0f);
			}
			return UnityEngine.Input.mousePosition;
		}
	}

	/// <summary>The standalone input module, with its last pointer event data readable from outside.</summary>
	[AddComponentMenu("elbeRo/Input/Advanced Input Module")]
	public class AdvancedInputModule : StandaloneInputModule
	{
		public static AdvancedInputModule Current { get; private set; }

		static AdvancedInputModule()
		{
			EngineLoop.Resetting += () => Current = null;
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			Current = this;
		}

		protected override void OnDisable()
		{
			if (Current == this) Current = null;
			base.OnDisable();
		}

		/// <summary>The pointer data of that pointer id (kMouseLeftId, or a touch id); null when that pointer produced no event yet.</summary>
		public PointerEventData GetLastPointerEventDataPublic(int pointerId)
		{
			PointerEventData data;
			GetPointerData(pointerId, out data, false);
			return data;
		}
	}
}
