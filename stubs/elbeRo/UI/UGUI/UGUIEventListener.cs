// Replacement for the maker's framework (elbeRo): UGUI event listener, forwards pointer events of a GameObject to delegates.
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace elbeRo.UI.UGUI
{
	public class UGUIEventListener : MonoBehaviour, IPointerClickHandler, IPointerDownHandler
	{
		public Action<GameObject> onPointerClick;
		public Action<GameObject> onPointerDown;

		[SerializeField]
		private bool interactable = true;

		public bool Interactable
		{
			get { return interactable; }
			set { interactable = value; }
		}

		public static UGUIEventListener Get(GameObject go)
		{
			UGUIEventListener listener = go.GetComponent<UGUIEventListener>();
			if (!listener)
			{
				listener = go.AddComponent<UGUIEventListener>();
			}
			return listener;
		}

		// Called by the event system, or with null to click in code.
		public void OnPointerClick(PointerEventData eventData = null)
		{
			if (interactable && onPointerClick != null)
			{
				onPointerClick(gameObject);
			}
		}

		public void OnPointerDown(PointerEventData eventData = null)
		{
			if (interactable && onPointerDown != null)
			{
				onPointerDown(gameObject);
			}
		}
	}
}
