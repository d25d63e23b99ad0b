// Stand-in for the Unity engine: UIBehaviour and the EventSystem (the current one, its drag threshold).
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	/// <summary>
	/// The current event system is the first enabled one, as in Unity; ClearAll, which Unity lacks,
	/// empties that list.
	/// </summary>
	public abstract class UIBehaviour : MonoBehaviour
	{
		protected virtual void Awake() { }

		protected virtual void OnEnable() { }

		protected virtual void Start() { }

		protected virtual void OnDisable() { }

		protected virtual void OnDestroy() { }

		public virtual bool IsActive() { return isActiveAndEnabled; }
	}

	public class EventSystem : UIBehaviour
	{
		static readonly List<EventSystem> m_EventSystems = new List<EventSystem>();

		public static EventSystem current
		{
			get { return m_EventSystems.Count > 0 ? m_EventSystems[0] : null; }
			set
			{
				int index = m_EventSystems.IndexOf(value);
				if (index >= 0)
				{
					m_EventSystems.RemoveAt(index);
					m_EventSystems.Insert(0, value);
				}
			}
		}

		[SerializeField]
		int m_DragThreshold = 10;

		public int pixelDragThreshold
		{
			get { return m_DragThreshold; }
			set { m_DragThreshold = value; }
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			m_EventSystems.Add(this);
		}

		protected override void OnDisable()
		{
			m_EventSystems.Remove(this);
			base.OnDisable();
		}

		internal static void ClearAll() { m_EventSystems.Clear(); }
	}
}
