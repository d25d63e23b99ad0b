/*
 * Medicine minigame menu. It exposes its drag-drop items and the UI bar transition, which the
 * items use to hide the bar during a drag and bring it back afterwards. The back button and Escape
 * both cancel the running minigame.
 */
using System.Collections.Generic;
using HorseHotel.GameLogic.Minigames;
using HorseHotel.UI.Dialogs;
using elbeRo.Extensions;
using elbeRo.UI.UGUI;
using UnityEngine;
using elbeRo.Database;
using elbeRo.AssetVerifier.Attributes;
using HorseHotel.GameLogic.Player;
using elbeRo.Audio;
using elbeRo.Singleton;
using elbeRo.StateMachine;
using HorseHotel.GameLogic.Horses;
using HorseHotel.GameLogic.Items;
using HorseHotel.GameLogic.World.Buildings.Stable;
using HorseHotel.Input;
using HorseHotel.Events.Player.Inventory;
using elbeRo.EventSystems;

namespace HorseHotel.UI.Menus.MinigameMedicine
{
    #region Menu

    [AddComponentMenu("HorseHotel/UI/Menus/MinigameMedicine/UI: MinigameMedicine")]
    public class UIMinigameMedicine : AbstractMenuSingleton<UIMinigameMedicine>
    {
        public List<UIMinigameMedicineDragDropItem2D> DragDropItems
        {
            get { return dragDropItems; }
        }

        public elbeRo.UI.Transition.PositionTransition UiBarTransition
        {
            get { return uiBarTransition; }
        }

        [HeaderAttribute("Buttons")]
        [SerializeField] [VerifyNotNull] private GameObject backButton;
        /// <summary>
        /// Medicine items assigned in the inspector and exposed through DragDropItems.
        /// </summary>
        [SerializeField] private List<UIMinigameMedicineDragDropItem2D> dragDropItems;
        /// <summary>
        /// Bar tweened out when a drag starts and back in when it ends.
        /// </summary>
        [SerializeField] elbeRo.UI.Transition.PositionTransition uiBarTransition;

        protected override void Awake()
        {
            base.Awake();


            #region Back Button
            // Subscribed once in Awake rather than per enable.
            UGUIEventListener.Get(backButton).onPointerClick += HandleBackButtonClickEvent;
            #endregion Back Button
        }

        protected override void HandleEscapeEvent()
        {
            base.HandleEscapeEvent();
            // Escape goes through the same click path as the back button, with a null sender.
            UGUIEventListener.Get(backButton).OnPointerClick(null);
        }

        private void HandleBackButtonClickEvent(GameObject go)
        {
            
            // Cancelling only happens while a minigame is running. Otherwise the click is ignored.
            if (MinigameRuntimeManager.Current)
            {
                MinigameRuntimeManager.Current.CancelMinigame();
            }
        }
    }

    #endregion Menu
}
