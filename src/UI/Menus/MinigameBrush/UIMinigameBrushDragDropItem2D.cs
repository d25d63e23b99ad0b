/*
 * Drag handle for the brush. While it is dragged, its image hides, the minigame state machine gets
 * an InstantiateBrush trigger and the interaction bar tweens out. On release, it snaps back to its
 * start position, shows its image again and, if still interactable, tweens the bar back in.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using HorseHotel.Input;
using HorseHotel.Camera;

using elbeRo.AssetVerifier.Attributes;
using elbeRo.Extensions;
using elbeRo.Input;
using elbeRo.StateMachine;

using HorseHotel.GameLogic.Minigames;
using elbeRo.General;
using elbeRo.Singleton;

namespace HorseHotel.UI.Menus.MinigameBrush
{
	[AddComponentMenu("UI/Menus/UI: Minigame Brush DragDropItem2D")]
	public sealed class UIMinigameBrushDragDropItem2D : DragDropItem2D
	{
		/// <summary>
		/// Local position captured in Awake, which OnEndDrag restores.
		/// </summary>
		private Vector3 originalPosition;

		#region Initialization
		protected override void Awake()
		{
			base.Awake();
			originalPosition = this.cachedTransform.localPosition;
		}
		#endregion

		public override void OnBeginDrag(PointerEventData eventData)
		{
			base.OnBeginDrag(eventData);
			if (Interactable)
			{
				this.cachedGameObject.GetComponent<Image>().enabled = false;
				(MinigameRuntimeManager.Current.Controller as StateMachineController).SetTrigger("InstantiateBrush");
				UIMinigameBrush.Instance.InteractionBarTransition.TweenOut();
			}
		}

		public override void OnEndDrag(PointerEventData eventData)
		{
			base.OnEndDrag(eventData);

			// The reset and re-show run even when not interactable, so the handle always returns
			// visible to its slot.
			this.cachedTransform.localPosition = originalPosition;
			this.cachedGameObject.GetComponent<Image>().enabled = true;
			
			if (Interactable)
			{
				UIMinigameBrush.Instance.InteractionBarTransition.TweenIn();
			}
		}
	}
}
