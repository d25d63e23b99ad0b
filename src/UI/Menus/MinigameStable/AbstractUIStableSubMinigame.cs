/*
 * Base for stable sub-minigame menus. Each time the menu is enabled it caches the state machine of
 * the current minigame. The back button, and Escape through it, fires "Return" on that cached
 * controller. A current minigame must exist whenever the menu is enabled.
 */
using HorseHotel.GameLogic.Horses;
using HorseHotel.GameLogic.Minigames;
using HorseHotel.GameLogic.Player;
using HorseHotel.GameLogic.World.Buildings.Stable;
using HorseHotel.Input;
using elbeRo.StateMachine;
using elbeRo.UI.UGUI;
using elbeRo.AssetVerifier.Attributes;
using UnityEngine;
using UnityEngine.UI;

namespace HorseHotel.UI.Menus.MinigameStable
{
    #region Menu
    public abstract class AbstractUIStableSubMinigame : AbstractMenuSingleton<AbstractUIStableSubMinigame>
    {
        #region Private Variables
        [HeaderAttribute("Buttons")]
        [SerializeField] [VerifyNotNull] private GameObject backButton;
        /// <summary>
        /// Refreshed on each enable, so it always belongs to the minigame that was current when the
        /// menu was shown.
        /// </summary>
        private StateMachineController controller;
        #endregion Private Variables

        protected override void Awake()
        {
            base.Awake();
            // The handler is bound once in Awake. It uses the controller cached later in OnEnable.
            UGUIEventListener.Get(backButton).onPointerClick += HandleBackButtonClickEvent;
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            controller = MinigameRuntimeManager.Current.Controller as StateMachineController;
            
        }


        protected override void HandleEscapeEvent()
        {
            base.HandleEscapeEvent();
            // Escape reuses the back-button path with a null sender.
            UGUIEventListener.Get(backButton).OnPointerClick(null);
        }

        #region Event Functions
        protected void HandleBackButtonClickEvent(GameObject go)
        {
            // Relies on OnEnable having run, since the controller is only set there.
            controller.SetTrigger("Return");
        }
        #endregion Event Functions
    }

    #endregion Menu
}
