// Replacement for the maker's framework (elbeRo): draggable UI item, its drag lifecycle and the list of items being dragged.
using System;
using System.Collections.Generic;
using elbeRo.General;
using UnityEngine;
using UnityEngine.EventSystems;

namespace elbeRo.UI.UGUI
{
	public abstract class AbstractDragDropItem : CachedMonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		private static readonly List<AbstractDragDropItem> draggedItems = new List<AbstractDragDropItem>();

		static AbstractDragDropItem()
		{
			EngineLoop.Resetting += () => draggedItems.Clear();
		}

		public static List<AbstractDragDropItem> DraggedItems
		{
			get { return draggedItems; }
		}

		public static bool IsAnyDrag
		{
			get { return draggedItems.Count > 0; }
		}

		[SerializeField]
		protected bool isDraggable = true;

		// Drag along the surface under the pointer instead of the canvas plane.
		[SerializeField]
		protected bool dragOnSurfaces;

		// A clone is destroyed when its drag ends.
		[SerializeField]
		protected bool clone;

		[SerializeField]
		private bool interactable = true;

		protected bool isDragging;

		// The parent the item had when the drag began.
		protected Transform parent;

		public event Action<AbstractDragDropItem, PointerEventData> OnBeginDragging;
		public event Action<AbstractDragDropItem, PointerEventData> OnDragging;
		public event Action<AbstractDragDropItem, PointerEventData> OnEndDragging;

		public bool Interactable
		{
			get { return interactable; }
			set { interactable = value; }
		}

		public virtual void OnBeginDrag(PointerEventData eventData)
		{
			if (isDraggable && interactable && !isDragging)
			{
				OnDragStartInternal(eventData);
			}
		}

		public virtual void OnDrag(PointerEventData eventData)
		{
		}

		public virtual void OnEndDrag(PointerEventData eventData)
		{
			if (isDragging)
			{
				isDragging = false;
				draggedItems.Remove(this);
				OnStopDragInternal(eventData);
				FireOnEndDrag(this, eventData);
			}
		}

		protected virtual void OnDragStartInternal(PointerEventData eventData)
		{
			isDragging = true;
			parent = cachedTransform.parent;
			if (!draggedItems.Contains(this))
			{
				draggedItems.Add(this);
			}
			FireOnBeginDragging(this, eventData);
		}

		protected virtual void OnDragInternal(PointerEventData eventData)
		{
		}

		protected virtual void OnStopDragInternal(PointerEventData eventData)
		{
		}

		protected void FireOnBeginDragging(AbstractDragDropItem item, PointerEventData eventData)
		{
			if (OnBeginDragging != null) OnBeginDragging(item, eventData);
		}

		protected void FireOnDragging(AbstractDragDropItem item, PointerEventData eventData)
		{
			if (OnDragging != null) OnDragging(item, eventData);
		}

		protected void FireOnEndDrag(AbstractDragDropItem item, PointerEventData eventData)
		{
			if (OnEndDragging != null) OnEndDragging(item, eventData);
		}
	}
}
