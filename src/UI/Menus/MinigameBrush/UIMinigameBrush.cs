/*
 * Menu shown during the brushing minigame. It exposes its drag-and-drop items and the interaction
 * bar transition, which the brush drag item reaches through the singleton Instance. The back
 * button and the escape key both cancel the running minigame.
 */
using System.Collections.Generic;

using UnityEngine;

using HorseHotel.Camera;
using HorseHotel.Input;
using HorseHotel.GameLogic.Minigames;

using elbeRo.Singleton;
using elbeRo.AssetVerifier.Attributes;
using elbeRo.UI.Transition;
using elbeRo.UI.UGUI;
using elbeRo.Extensions;
using elbeRo.Input;
using elbeRo.General;
using elbeRo.UI.Window;

using HorseHotel.UI.Menus.MainMenu;

using UnityEngine.EventSystems;

namespace HorseHotel.UI.Menus.MinigameBrush
{
	[AddComponentMenu("HorseHotel/UI/Menus/MinigameBrush/UI: MinigameBrush")]
	public class UIMinigameBrush : AbstractMenuSingleton<UIMinigameBrush>
	{
		[SerializeField]
		[Header("Buttons")]
		[VerifyNotNull]
		private GameObject backButton;
	
		/// <summary>
		/// Assigned in the inspector and exposed read-only through DragDropItems.
		/// </summary>
		[SerializeField]
		private List<UIMinigameBrushDragDropItem2D> dragDropItems;
		/// <summary>
		/// Tweened out when a brush drag starts and back in when it ends.
		/// </summary>
		[SerializeField]
		private PositionTransition interactionBarTransition;
	

		public List<UIMinigameBrushDragDropItem2D> DragDropItems => dragDropItems;
		public PositionTransition InteractionBarTransition => interactionBarTransition;
		#region Initialization

		protected override void Awake()
		{
			base.Awake();

			// Register Events
			UGUIEventListener.Get(backButton).onPointerClick += this.HandleBackButtonClickEvent;
		}
		#endregion

		#region Input
		/// <summary>
		/// Escape fires the back button's click with no event data, so both take the same path.
		/// </summary>
		protected override void HandleEscapeEvent()
		{
			base.HandleEscapeEvent();

			// Trigger 'Back/Cancel' button
			UGUIEventListener.Get(backButton).OnPointerClick(null);
		}
		#endregion

		#region Private Callbacks
		
		#region Menu Buttons
		private void HandleBackButtonClickEvent(GameObject go)
		{
			// With no current minigame, a back press does nothing.
			if (MinigameRuntimeManager.Current)
			{
				MinigameRuntimeManager.Current.CancelMinigame();
			}
		}
		#endregion
		#endregion
	}
}
