/*
 * Runs the jumping minigame menu. Back sets the state machine's BackButton trigger, and escape
 * replays that click. A jump click here only plays an optional particle effect. Other code changes
 * the jump button through the public scale, toggle and property members. The optional effect and
 * background references are checked before use.
 */
using HorseHotel.GameLogic.Minigames;
using HorseHotel.Platform;
using elbeRo.General;
using elbeRo.Input;
using elbeRo.StateMachine;
using elbeRo.UI.UGUI;
using elbeRo.AssetVerifier.Attributes;
using UnityEngine;
using UnityEngine.UI;
using elbeRo.Extensions;

namespace HorseHotel.UI.Menus.MinigameJumping
{
    [AddComponentMenu("HorseHotel/UI/Menus/MinigameJumping/UI: MinigameJumping")]
    public class UIMinigameJumping : AbstractMenuSingleton<UIMinigameJumping>
    {
        [SerializeField, VerifyNotNull, Header("Buttons")]
        private GameObject backButton;
        [SerializeField, VerifyNotNull]
        private GameObject jumpButton;
        [SerializeField]
        private ParticleSystem jumpButtonEffect;
        [SerializeField]
        private Image jumpButtonBackground;
        [SerializeField]
        private GameObject tweenRoot;

        private float maxShrinkDistance;

        /// <summary>
        /// Exposed through MaxRectScale for code outside this menu; this class does not use it.
        /// </summary>
        [SerializeField]
        private float maxRectScale = 2f;

        public float MaxRectScale { get { return maxRectScale; } }
        public GameObject JumpButton { get { return jumpButton; } }

        protected override void Awake()
        {
            base.Awake();

            UGUIEventListener.Get(backButton).onPointerClick += HandleBackButtonClickEvent;
            UGUIEventListener.Get(jumpButton).onPointerClick += HandleJumpButtonClickEvent;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (jumpButtonEffect != null)
            {
                // Stops the effect on every enable so it starts from rest in each session.
                jumpButtonEffect.Stop();
            }
        }

        protected override void HandleEscapeEvent()
        {
            base.HandleEscapeEvent();
            UGUIEventListener.Get(backButton).OnPointerClick(null);
        }

        private void HandleBackButtonClickEvent(GameObject go)
        {
            if (MinigameRuntimeManager.Current)
            {
                StateMachineController controller = MinigameRuntimeManager.Current.Controller as StateMachineController;
                controller.SetTrigger("BackButton");
            }
        }

        private void HandleJumpButtonClickEvent(GameObject go)
        {
            if (jumpButtonEffect != null)
            {
                // Jumping itself is not triggered here; this handler only plays the optional
                // effect.
                jumpButtonEffect.Play();
            }
        }

        public void SetJumpButtonScale(float scale)
        {
            if (jumpButtonBackground)
            {
                // Scales only the x and y axes of the background, leaving z at 1.
                jumpButtonBackground.rectTransform.localScale = new Vector3(scale, scale, 1);
            }
        }

        public void ToggleJumpButton(bool show)
        {
            // Shows or hides the whole jump button group by activating tweenRoot.
            tweenRoot.SetActive(show);
        }
    }
}
