// Stand-in for the Unity engine: UI controls (Selectable, Slider); a slider's value follows the pointer across its rect.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Selectable : UIBehaviour
	{
		[SerializeField]
		bool m_Interactable = true;

		public bool interactable
		{
			get { return m_Interactable; }
			set { m_Interactable = value; }
		}

		// Interactable itself and not turned off by a canvas group above it.
		public virtual bool IsInteractable()
		{
			if (!m_Interactable) return false;
			for (Transform t = transform; t != null; t = t.parent)
			{
				foreach (CanvasGroup group in t.GetComponents<CanvasGroup>())
				{
					if (!group.enabled) continue;
					if (!group.interactable) return false;
					if (group.ignoreParentGroups) return true;
				}
			}
			return true;
		}
	}

	public class Slider : Selectable, IPointerDownHandler, IInitializePotentialDragHandler, IDragHandler
	{
		[Serializable]
		public class SliderEvent : UnityEvent<float> { }

		[SerializeField]
		float m_MinValue = 0f;

		[SerializeField]
		float m_MaxValue = 1f;

		[SerializeField]
		bool m_WholeNumbers;

		[SerializeField]
		protected float m_Value;

		[SerializeField]
		SliderEvent m_OnValueChanged = new SliderEvent();

		public float minValue
		{
			get { return m_MinValue; }
			set { m_MinValue = value; Set(m_Value); }
		}

		public float maxValue
		{
			get { return m_MaxValue; }
			set { m_MaxValue = value; Set(m_Value); }
		}

		public virtual float value
		{
			get { return m_WholeNumbers ? (float)Math.Round(m_Value) : m_Value; }
			set { Set(value); }
		}

		public float normalizedValue
		{
			get { return minValue == maxValue ? 0f : Mathf.InverseLerp(minValue, maxValue, value); }
			set { this.value = Mathf.Lerp(minValue, maxValue, value); }
		}

		public SliderEvent onValueChanged
		{
			get { return m_OnValueChanged; }
			set { m_OnValueChanged = value; }
		}

		protected virtual void Set(float input) { Set(input, true); }

		// Clamped (and rounded for whole numbers); listeners hear only a change.
		protected virtual void Set(float input, bool sendCallback)
		{
			float newValue = Mathf.Clamp(input, minValue, maxValue);
			if (m_WholeNumbers) newValue = (float)Math.Round(newValue);
			if (m_Value == newValue) return;
			m_Value = newValue;
			if (sendCallback && m_OnValueChanged != null) m_OnValueChanged.Invoke(newValue);
		}

		// The value from where the pointer is along the slider's rect, left (min) to right (max).
		void UpdateDrag(PointerEventData eventData)
		{
			RectTransform rt = transform as RectTransform;
			Vector2 local;
			if (rt == null || !RectTransformUtility.ScreenPointToLocalPointInRectangle(rt, eventData.position, eventData.pressEventCamera, out local)) return;
			Rect r = rt.rect;
			if (r.width <= 0f) return;
			// The value here always runs left to right across the slider's own rect. Unity's
			// Slider maps the pointer across its handle or fill area and follows its direction
			// setting.
			normalizedValue = Mathf.Clamp01((local.x - r.xMin) / r.width);
		}

		public virtual void OnPointerDown(PointerEventData eventData)
		{
			// Any pointer button moves the value in this stub. Unity's Slider reacts only to the
			// left button.
			if (IsActive() && IsInteractable()) UpdateDrag(eventData);
		}

		public virtual void OnInitializePotentialDrag(PointerEventData eventData)
		{
			eventData.useDragThreshold = false;
		}

		public virtual void OnDrag(PointerEventData eventData)
		{
			if (IsActive() && IsInteractable()) UpdateDrag(eventData);
		}
	}
}
