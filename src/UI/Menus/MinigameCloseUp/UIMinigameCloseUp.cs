/*
 * Runs the close-up menu for a horse minigame. On enable it reads the current minigame target as a
 * horse and fills in the name, energy bar and progress ticks. Each action button fires a named
 * trigger on the current runtime's state machine controller. Back cancels the minigame, escape
 * replays the back click, and the file button opens the horse's file dialog. The medicine button
 * is gated by a blocker image that UpdateTicks sets, so the blocker must be set before medicine
 * clicks are judged.
 */
using Facebook.Unity;
using HorseHotel.GameLogic.Horses;
using HorseHotel.GameLogic.Minigames;
using HorseHotel.Platform;
using HorseHotel.UI.Dialogs;
using elbeRo.Audio;
using elbeRo.Extensions;
using elbeRo.General;
using elbeRo.Singleton;
using elbeRo.UI.UGUI;
using UnityEngine;
using UnityEngine.UI;
using elbeRo.StateMachine;
using elbeRo.AssetVerifier.Attributes;

namespace HorseHotel.UI.Menus.MinigameCloseUp
{
    [AddComponentMenu("HorseHotel/UI/Menus/MinigameCloseUp/UI: MinigameCloseUp")]
    public class UIMinigameCloseUp : AbstractMenuSingleton<UIMinigameCloseUp>
    {
        [VerifyNotNull]
        [SerializeField, Header("Buttons")]
        private GameObject backButton;
        [VerifyNotNull]
        [SerializeField]
        private GameObject brushButton;
        [VerifyNotNull]
        [SerializeField]
        private GameObject medicineButton;
        /// <summary>
        /// Covers the medicine button when medicine cannot be given; its enabled flag is also what
        /// the click handler reads to ignore clicks.
        /// </summary>
        [VerifyNotNull]
        [SerializeField]
        private Image medicineButtonBlocker;
        [VerifyNotNull]
        [SerializeField]
        private GameObject treatButton;
        [VerifyNotNull]
        [SerializeField]
        private GameObject jumpingButton;
        [VerifyNotNull]
        [SerializeField]
        private GameObject lungeButton;
        [VerifyNotNull]
        [SerializeField]
        private GameObject petButton;
        [VerifyNotNull]
        [SerializeField]
        private GameObject dressageButton;
        [VerifyNotNull]
        [SerializeField]
        private GameObject horseFileButton;

        /// <summary>
        /// Tick images mark actions that are done or no longer needed; treat and pet have none.
        /// </summary>
        [VerifyNotNull]
        [SerializeField, Header("Ticks")]
        private Image medicineButtonTick;
        [VerifyNotNull]
        [SerializeField]
        private Image brushButtonTick;
        [VerifyNotNull]
        [SerializeField]
        private Image lungeButtonTick;
        [VerifyNotNull]
        [SerializeField]
        private Image jumpingButtonTick;
        [VerifyNotNull]
        [SerializeField]
        private Image dressageButtonTick;

        [SerializeField, VerifyNotNull, Header("Other")]
        private UIEnergyBarRenderer energyBar;
        [SerializeField, VerifyNotNull]
        private Text horseName;

        protected override void Awake()
        {
            base.Awake();

            // Every button is wired once in Awake, so the handlers stay attached across later
            // enable and disable cycles of the menu.
            UGUIEventListener.Get(backButton).onPointerClick += HandleBackButtonClickEvent;
            UGUIEventListener.Get(brushButton).onPointerClick += HandleBrushButtonClickEvent;
            UGUIEventListener.Get(treatButton).onPointerClick += HandleTreatButtonClickEvent;
            UGUIEventListener.Get(medicineButton).onPointerClick += HandleMedicineButtonClickEvent;
            UGUIEventListener.Get(jumpingButton).onPointerClick += HandleJumpingButtonClickEvent;
            UGUIEventListener.Get(lungeButton).onPointerClick += HandleLungeButtonClickEvent;
            UGUIEventListener.Get(petButton).onPointerClick += HandlePetButtonClickEvent;
            UGUIEventListener.Get(dressageButton).onPointerClick += HandleDressageButtonClickEvent;
            UGUIEventListener.Get(horseFileButton).onPointerClick += HandleHorseFileButtonClickEvent;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Expects the current minigame's target to be a HorseController; the cast yields null
            // for any other target, and the next lines then fail.
            var target = MinigameRuntimeManager.Current.Target as HorseController;
            energyBar.SetEnergyLevel(target.HorseRecord);
            // Ticks and the medicine blocker are only refreshed here, so they show the horse's
            // state as it was when the menu was enabled.
            UpdateTicks(target);

            horseName.text = target.HorseRecord.GetLocalizedName();
        }

        private void UpdateTicks(HorseController target)
        {
            // The medicine tick shows only for a Healthy horse; any other disease value hides it.
            medicineButtonTick.enabled = target.HorseRecord.Disease == HorseDisease.Healthy;
            // Blocks medicine when the horse is healthy or has already had medicine today; for
            // example, a sick horse that was treated this morning stays blocked until
            // RecievedMedicineToday is cleared.
            medicineButtonBlocker.enabled = target.HorseRecord.Disease == HorseDisease.Healthy || target.HorseRecord.RecievedMedicineToday;
            // A tick appears once the attribute reaches MaxAttributeValue; because the test is >=,
            // a value above the maximum also counts. The mapping is brush to Care, lunge to Trust,
            // dressage to Agility and jumping to Strength.
            brushButtonTick.enabled = target.HorseRecord.Attributes.GetAttribute(HorseAttributeType.Care).Value >= HorseAttributes.MaxAttributeValue;
            lungeButtonTick.enabled = target.HorseRecord.Attributes.GetAttribute(HorseAttributeType.Trust).Value >= HorseAttributes.MaxAttributeValue;
            dressageButtonTick.enabled = target.HorseRecord.Attributes.GetAttribute(HorseAttributeType.Agility).Value >= HorseAttributes.MaxAttributeValue;
            jumpingButtonTick.enabled = target.HorseRecord.Attributes.GetAttribute(HorseAttributeType.Strength).Value >= HorseAttributes.MaxAttributeValue;
        }

        protected override void HandleEscapeEvent()
        {
            base.HandleEscapeEvent();
            // Escape is routed through the back button's own click path with no GameObject, which
            // the handler ignores, so both inputs cancel the minigame the same way.
            UGUIEventListener.Get(backButton).OnPointerClick(null);
        }

        private void HandleBackButtonClickEvent(GameObject go)
        {
            // The current runtime is used as a truth test, so clicks do nothing when
            // no minigame runtime is current.
            if (MinigameRuntimeManager.Current)
            {
                MinigameRuntimeManager.Current.CancelMinigame();
            }
        }

        private void HandleBrushButtonClickEvent(GameObject go)
        {
            if (MinigameRuntimeManager.Current)
            {
                // Each action assumes the runtime's controller is a StateMachineController; the
                // trigger name must match a trigger that its state machine knows.
                StateMachineController controller = MinigameRuntimeManager.Current.Controller as StateMachineController;
                controller.SetTrigger("StartBrush");
            }
        }
        private void HandleTreatButtonClickEvent(GameObject go)
        {
            if (MinigameRuntimeManager.Current)
            {
                StateMachineController controller = MinigameRuntimeManager.Current.Controller as StateMachineController;
                controller.SetTrigger("StartTreat");
            }
        }
        private void HandleMedicineButtonClickEvent(GameObject go)
        {
			// The runtime check and the blocker are both required, so a click on a blocked
			// medicine button sets no trigger.
			if (MinigameRuntimeManager.Current && !medicineButtonBlocker.enabled) 
            {
				StateMachineController controller = MinigameRuntimeManager.Current.Controller as StateMachineController;
				controller.SetTrigger("StartMedicine");
            }
        }
        private void HandleJumpingButtonClickEvent(GameObject go)
        {
            if (MinigameRuntimeManager.Current)
            {
                StateMachineController controller = MinigameRuntimeManager.Current.Controller as StateMachineController;
                controller.SetTrigger("StartJumping");
            }
        }
        private void HandleLungeButtonClickEvent(GameObject go)
        {
            if (MinigameRuntimeManager.Current)
            {
                StateMachineController controller = MinigameRuntimeManager.Current.Controller as StateMachineController;
                controller.SetTrigger("StartLunge");
            }
        }
        private void HandlePetButtonClickEvent(GameObject go)
        {
            if (MinigameRuntimeManager.Current)
            {
                StateMachineController controller = MinigameRuntimeManager.Current.Controller as StateMachineController;
                controller.SetTrigger("StartPet");

                // The stroke is logged to tracking only when a runtime is current, right after its
                // trigger is set.
                Platform.Tracking.LogStrokeHorse();
            }
        }
        private void HandleDressageButtonClickEvent(GameObject go)
        {
            if (MinigameRuntimeManager.Current)
            {
                StateMachineController controller = MinigameRuntimeManager.Current.Controller as StateMachineController;
                controller.SetTrigger("StartDressage");
            }
        }
        private void HandleHorseFileButtonClickEvent(GameObject go)
        {
            var target = MinigameRuntimeManager.Current.Target as HorseController;
            // Opens the file dialog for the same horse record that OnEnable used for the name and
            // ticks.
            HorseHotel.UI.Dialogs.UIHorseFileDialog.Instance.Show(target.HorseRecord);
        }
    }
}
