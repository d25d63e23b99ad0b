/*
 * A UI item that can be dragged. While dragged, it is moved under a DragDropRoot, or else its
 * canvas, and drawn last so it appears on top. It follows the pointer by projecting the screen
 * position onto a dragging plane. On release it returns to its previous parent and marks the
 * enclosing layout group for rebuild. Drag start is cancelled when no parent canvas exists.
 * ToggleUIActivation sets its look per status: full alpha and clickable when active, half alpha
 * and not clickable otherwise, with a tick or cross mark for finished or disabled.
 */
using HorseHotel.GameLogic.Items;
using elbeRo.Extensions;
using elbeRo.Singleton;
using elbeRo.UI.UGUI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace HorseHotel.Input
{
	
	public abstract class DragDropItem2D : AbstractDragDropItem
	{

		[SerializeField]
		protected Image tickMark;

		[SerializeField]
		protected Image crossMark;

		/// <summary>
		/// The RectTransform whose plane the pointer is projected onto; set at drag start and, with
		/// dragOnSurfaces, replaced by whatever surface is under the pointer.
		/// </summary>
		private RectTransform draggingPlane;
		private Graphic graphic;

		protected bool finished;

		protected override void Awake()
		{

			base.Awake();

			this.graphic = this.GetComponent<Graphic>();

		}

		public override void OnDrag(PointerEventData data)
		{

			base.OnDrag(data);

			if (this.isDraggable && this.isDragging == true)
			{

				// With dragOnSurfaces the plane follows the RectTransform under the pointer, so
				// the item takes that surface's position plane and rotation.
				if (this.dragOnSurfaces && data.pointerEnter != null && (data.pointerEnter.transform as RectTransform) != null)
				{
					this.draggingPlane = data.pointerEnter.transform as RectTransform;
				}

				RectTransform rt = this.GetComponent<RectTransform>();
				Vector3 globalMousePos;
				// If the screen point cannot be projected onto the plane, the item keeps its last
				// position, but the dragging callbacks below still run.
				if (RectTransformUtility.ScreenPointToWorldPointInRectangle(this.draggingPlane, data.position, data.pressEventCamera, out globalMousePos))
				{
					rt.position = globalMousePos;
					rt.rotation = this.draggingPlane.rotation;
				}

				this.FireOnDragging(this, data);

				this.OnDragInternal(data);

			}

		}

        protected override void OnDragStartInternal(PointerEventData data)
        {
            
            // Checked before isDragging is set, so without a canvas the item never enters the drag
            // state and OnDrag and OnEndDrag do nothing.
            Canvas canvas = this.GetComponentInParent<Canvas>();
			if (canvas == null)
			{
				return;
			}

			this.isDragging = true;


			// Saved so OnStopDragInternal can put the item back where it came from.
			this.parent = this.cachedTransform.parent;

            DragDropRoot ddrInstance = DragDropRoot.Instance;
			if (ddrInstance != null)
			{
				this.cachedTransform.SetParent(ddrInstance.cachedTransform, false);
			}
			else
			{
				this.cachedTransform.SetParent(canvas.transform, false);
			}
			// Last sibling is drawn last, so the dragged item appears over the other children of
			// its new parent.
			this.cachedTransform.SetAsLastSibling();

			if (this.dragOnSurfaces)
			{
				this.draggingPlane = this.transform as RectTransform;
			}
			else
			{
				this.draggingPlane = canvas.transform as RectTransform;
			}

			// The check keeps the item from appearing twice in DraggedItems if a drag start is
			// processed again.
			if (DraggedItems.Contains(this) == false)
			{
				DraggedItems.Add(this);
			}

			this.FireOnBeginDragging(this, data);
			// Running one drag step right away snaps the item to the pointer instead of waiting
			// for the next pointer move.
			this.OnDrag(data);

        }

        protected override void OnStopDragInternal(PointerEventData eventData)
        {

            // Returns the item to its saved parent; the layout rebuild below then puts it back in
            // its slot if a layout group manages that parent.
            this.cachedTransform.SetParent(this.parent);

			if (this.parent)
			{
				// GetComponentInParent also checks the parent object itself, so a layout group
				// directly on the parent is found.
				LayoutGroup layoutGroup = this.parent.GetComponentInParent<LayoutGroup>();
				if (layoutGroup)
				{
					LayoutRebuilder.MarkLayoutForRebuild(layoutGroup.GetComponent<RectTransform>());
				}
			}

        }

        public override void OnEndDrag(PointerEventData eventData)
		{

			if (this.isDraggable && this.isDragging == true)
			{

				this.isDragging = false;

				if (DraggedItems.Contains(this) == true)
				{
					DraggedItems.Remove(this);
				}

				// The item is removed from DraggedItems and back under its parent before
				// FireOnEndDrag, so listeners see it in place; a clone is destroyed only after
				// listeners have run.
				this.OnStopDragInternal(eventData);
				
				this.FireOnEndDrag(this, eventData);

				if (this.clone == true)
				{
					this.cachedGameObject.Destroy();
				}

			}

		}

		public void ToggleUIActivation(DragDropItemStatus status)
		{

			// Only the Finished status sets this flag; every other status clears it.
			this.finished = (status == DragDropItemStatus.Finished);

			Image image = this.GetComponent<Image>();

			switch (status)
			{

				case DragDropItemStatus.Active:
					// The last argument ignores time scale, so the half-second fade still plays
					// when game time is paused.
					image.CrossFadeAlpha(1f, 0.5f, true);

					if (this.tickMark)
					{
						this.tickMark.enabled = false;
					}
					if (this.crossMark)
					{
						this.crossMark.enabled = false;
					}

					image.raycastTarget = true;
					break;
				case DragDropItemStatus.Finished:
					image.CrossFadeAlpha(0.5f, 0.5f, true);

					if (this.tickMark)
					{
						this.tickMark.enabled = true;
					}
					if (this.crossMark)
					{
						this.crossMark.enabled = false;
					}
					// Turning off raycasts on every state except Active stops the item from
					// catching the pointer, so it cannot be dragged again.
					image.raycastTarget = false;
					break;
				case DragDropItemStatus.Disabled:
					image.CrossFadeAlpha(0.5f, 0.5f, true);
					
					if (this.tickMark)
					{
						this.tickMark.enabled = false;
					}
					if (this.crossMark)
					{
						this.crossMark.enabled = true;
					}
					image.raycastTarget = false;
					break;
				case DragDropItemStatus.Upcoming:
					image.CrossFadeAlpha(0.5f, 0.5f, true);
					
					if (this.tickMark)
					{
						this.tickMark.enabled = false;
					}
					if (this.crossMark)
					{
						this.crossMark.enabled = false;
					}
					image.raycastTarget = false;
					break;
			}

		}		

	}
	
}
