/*
 * Draggable medicine item. When an interactable drag starts, it hides its image, fires
 * "Instantiate" on the running minigame's state machine and tweens the menu's bar out. When a drag
 * ends, it snaps back to the position recorded in Awake, shows its image again and tweens the bar
 * in.
 */
using HorseHotel.GameLogic.Horses;
using HorseHotel.GameLogic.Minigames;
using HorseHotel.GameLogic.Player;
using HorseHotel.Input;
using elbeRo.EventSystems;
using elbeRo.Extensions;
using elbeRo.Pooling;
using elbeRo.StateMachine;
using elbeRo.UI.UGUI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace HorseHotel.UI.Menus.MinigameMedicine
{

    [AddComponentMenu("UI/Menus/UIMinigameMedicineDragDropItem2D")]
	public sealed class UIMinigameMedicineDragDropItem2D : DragDropItem2D
    {
        private Vector3 originalPosition;

        protected override void Awake()
        {
            base.Awake();
			// Records the item's layout position once, so every drag can put it back exactly
			// there.
			originalPosition = cachedTransform.localPosition;
        }

       

        public override void OnBeginDrag(PointerEventData eventData)
		{
			base.OnBeginDrag(eventData);

            // The base drag handling runs first. Only an interactable item hides itself and fires
            // the trigger.
            if (Interactable)
            {
                cachedGameObject.GetComponent<Image>().enabled = false;
                var controller = MinigameRuntimeManager.Current.Controller as StateMachineController;
                controller.SetTrigger("Instantiate");

                UIMinigameMedicine.Instance.UiBarTransition.TweenOut();
            }
		}
		
		public override void OnEndDrag (PointerEventData eventData)
		{
			base.OnEndDrag (eventData);
            // Restoring runs whether or not the drag was interactable, so the item always ends up
            // visible at its starting spot.
            cachedTransform.localPosition = originalPosition;
            cachedGameObject.GetComponent<Image>().enabled = true;
            UIMinigameMedicine.Instance.UiBarTransition.TweenIn();
		}
	}
}
