/*
 * Hub menu of the stable minigame, from which the player opens the food, water or dirt
 * sub-minigame. A sub-minigame can be opened by a UI button or by clicking a starter object that
 * belongs to StableController. Either way the "GoToFood", "GoToDrink" or "GoToDirt" trigger is
 * fired on the running minigame's state machine. On enable, the menu caches that controller and
 * sets the check marks from the local player's state. It also switches on the starter objects and
 * subscribes to their clicks, and OnDisable undoes both. The back button and Escape cancel the
 * minigame.
 */
using HorseHotel.GameLogic.Horses;
using HorseHotel.GameLogic.Minigames;
using HorseHotel.GameLogic.Player;
using HorseHotel.GameLogic.World.Buildings.Stable;
using HorseHotel.Input;
using elbeRo.General;
using elbeRo.StateMachine;
using elbeRo.UI.UGUI;
using elbeRo.AssetVerifier.Attributes;
using UnityEngine;
using UnityEngine.UI;

namespace HorseHotel.UI.Menus.MinigameStable
{
    #region Menu

    [AddComponentMenu("HorseHotel/UI/Menus/MinigameCloseUp/UI: MinigameStable")]
    public class UIMinigameStable : AbstractMenuSingleton<UIMinigameStable>
    {
        #region Private Variables
        [HeaderAttribute("Buttons")]
        [SerializeField] [VerifyNotNull] private GameObject backButton;
        [SerializeField] [VerifyNotNull] private GameObject goToWaterButton;
        /// <summary>
        /// Check marks show whether each task is already done: water given, food given, stable
        /// clean.
        /// </summary>
        [SerializeField] private Image waterCheckMark;
        [SerializeField] [VerifyNotNull] private GameObject goToFoodButton;
        [SerializeField] private Image foodCheckMark;
        [SerializeField] [VerifyNotNull] private GameObject goToDirtButton;
        [SerializeField] private Image dirtCheckMark;

        /// <summary>
        /// Cached on each enable from the current minigame and used by all three go-to handlers.
        /// </summary>
        private StateMachineController controller;
        #endregion Private Variables

        protected override void Awake()
        {
            base.Awake();
            // UI buttons are wired once in Awake. The scene starter objects are wired per enable
            // because they belong to StableController, not to this menu.
            UGUIEventListener.Get(backButton).onPointerClick += HandleBackButtonClickEvent;
            UGUIEventListener.Get(goToWaterButton).onPointerClick += HandleGoToWaterButtonClickEvent;
            UGUIEventListener.Get(goToFoodButton).onPointerClick += HandleGoToFoodButtonClickEvent;
            UGUIEventListener.Get(goToDirtButton).onPointerClick += HandleGoToDirtButtonClickEvent;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            
            controller = MinigameRuntimeManager.Current.Controller as StateMachineController;
            // Check marks are read only on enable. The shown code does not update them while the
            // menu stays open.
            waterCheckMark.enabled = LocalPlayer.Instance.HasWater;
            foodCheckMark.enabled = LocalPlayer.Instance.HasFood;
            dirtCheckMark.enabled = LocalPlayer.Instance.IsClean;

            
            // Starter objects can only be clicked while this hub is enabled. OnDisable switches
            // them off again.
            SetActiveMinigameStarterCollider(true);
            UGUIEventListener.Get(StableController.Instance.StartFoodMinigameGameObject).onPointerClick += OnStartFoodMinigame;
            UGUIEventListener.Get(StableController.Instance.StartWaterMinigameGameObject).onPointerClick += OnStartWaterMinigame;
            UGUIEventListener.Get(StableController.Instance.StartDirtMinigameGameObject).onPointerClick += OnStartDirtMinigame;
        }

        private void OnDisable()
        {
            SetActiveMinigameStarterCollider(false);
            UGUIEventListener.Get(StableController.Instance.StartFoodMinigameGameObject).onPointerClick -= OnStartFoodMinigame;
            UGUIEventListener.Get(StableController.Instance.StartWaterMinigameGameObject).onPointerClick -= OnStartWaterMinigame;
            UGUIEventListener.Get(StableController.Instance.StartDirtMinigameGameObject).onPointerClick -= OnStartDirtMinigame;
        }
        
        /// <summary>
        /// All three starters are always switched together.
        /// </summary>
        public void SetActiveMinigameStarterCollider(bool enable)
        {
            StableController.Instance.StartFoodMinigameGameObject.SetActive(enable);
            StableController.Instance.StartWaterMinigameGameObject.SetActive(enable);
            StableController.Instance.StartDirtMinigameGameObject.SetActive(enable);
        }


        protected override void HandleEscapeEvent()
        {
            base.HandleEscapeEvent();
            UGUIEventListener.Get(backButton).OnPointerClick(null);
        }

        #region Event Functions
        private void HandleBackButtonClickEvent(GameObject go)
        {
            if (MinigameRuntimeManager.Current)
            {
                MinigameRuntimeManager.Current.CancelMinigame();
            }
        }
        private void HandleGoToFoodButtonClickEvent(GameObject go)
        {
            controller.SetTrigger("GoToFood");
        }
        private void HandleGoToWaterButtonClickEvent(GameObject go)
        {
            // The water button fires the "GoToDrink" trigger, not a trigger named after water.
            controller.SetTrigger("GoToDrink");
        }
        private void HandleGoToDirtButtonClickEvent(GameObject go)
        {
            controller.SetTrigger("GoToDirt");
        }

        /// <summary>
        /// Besides firing the trigger, starting from a scene object hides all three starters, so
        /// the scene cannot start a second sub-minigame.
        /// </summary>
        private void OnStartFoodMinigame(GameObject go)
        {
            HandleGoToFoodButtonClickEvent(go);
            SetActiveMinigameStarterCollider(false);
        }

        private void OnStartWaterMinigame(GameObject go)
        {
            HandleGoToWaterButtonClickEvent(go);
            SetActiveMinigameStarterCollider(false);
        }

        private void OnStartDirtMinigame(GameObject go)
        {
            HandleGoToDirtButtonClickEvent(go);
            SetActiveMinigameStarterCollider(false);
        }
        #endregion Event Functions
    }

    #endregion Menu
}
