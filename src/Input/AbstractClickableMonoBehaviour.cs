/*
 * Base for scene objects that react to pointer clicks. It also tracks drags so that a click
 * arriving during a drag still counts if the pointer moved only a little. Subclasses implement
 * HandleClickEvent and may override ValidateClick, which by default blocks clicks while a minigame
 * runs, a menu transition is pending or IsInteractable is false.
 */
using HorseHotel.GameLogic.Minigames;
using elbeRo.General;
using elbeRo.Singleton;
using elbeRo.UI.Window;
using UnityEngine;
using UnityEngine.EventSystems;

namespace HorseHotel.Input
{
	
	// Camera-space clickable component
	public abstract class AbstractClickableMonoBehaviour : 
		CachedMonoBehaviour, 
		IPointerClickHandler,
		IBeginDragHandler,
		IEndDragHandler,
		IDragHandler
	{

		#region Variables

		private bool isInteractable = true;
		private bool currentlyDragging = false;
		private Vector2 dragStartPosition = Vector2.zero;

		#endregion

		#region Properties

		public bool IsInteractable
		{
			get
			{
				return this.isInteractable;
			}
			set
			{
				this.isInteractable = value;
			}
		}

		#endregion

		#region Event Handling

		public void OnPointerClick(PointerEventData eventData)
		{

			// fixes click problems on mobile devices, when physical touch is a little bit off
			// helps PC controls if mouse position is moving "a little" during click
			if (this.currentlyDragging == false || (eventData.position - this.dragStartPosition).sqrMagnitude < 0.5f * 200f)
			{
				// Reached when no drag is open, or when the pointer is within 10 units of the drag
				// start (squared distance below 0.5 * 200 = 100). For example, a move of (6, 8)
				// gives exactly 100 and is dropped, while (6, 7) gives 85 and passes.
				if (this.ValidateClick(eventData))
				{
					this.HandleClickEvent(eventData);
				}
			}

		}

		public virtual bool ValidateClick(PointerEventData eventData)
		{
			return MinigameRuntimeManager.Current == null && 
			       MenuManager.Instance.IsPendingTransition == false && 
			       this.IsInteractable;
		}

		public abstract void HandleClickEvent(PointerEventData eventData);

		public void OnBeginDrag(PointerEventData eventData)
		{
			// Stored so OnPointerClick can measure how far the pointer moved since the drag began.
			this.dragStartPosition = eventData.position;
			this.currentlyDragging = true;
		}

		public void OnDrag(PointerEventData eventData)
		{
		}

		public void OnEndDrag(PointerEventData eventData)
		{
			// Clearing the flag here means the distance tolerance only applies to clicks delivered
			// while a drag is still open.
			this.currentlyDragging = false;
		}

		#endregion
	}
	
}
