using elbeRo.Extensions;
using elbeRo.StateMachine.Actions.Animator;
using UnityEngine;
using elbeRo.StateMachine.Parameters;
using elbeRo.Input;
using UnityEngine.EventSystems;
using HorseHotel.GameLogic.Minigames.StateMachine.Actions;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Actions.Minigames
{
    /// <summary>
    /// Applies the Mouse / Touch coordinates to real world points, but only on x and y axis
    /// </summary>
    [AddComponentMenu("HorseHotel/Minigame/Update Head Position")]
    public sealed class UpdateHeadPosition : AbstractAnimatorAction
    {
        private Vector2 screenSize;
        private Vector2 halfScreen;

        //----------------
        // Serialized Variables
        //----------------
        [SerializeField]
        private StringParameter xCoordinateParameter;

        [SerializeField]
        private StringParameter yCoordinateParameter;

        //----------------
        // Cached Variables
        //----------------
        private int xCoordinateParameterHash = -1;
        private int yCoordinateParameterHash = -1;

        //----------------
        // Actions
        //----------------

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            // The hashes and screen size are taken on entry only. A screen resize while the state
            // runs is not picked up.
            xCoordinateParameterHash = Animator.StringToHash(xCoordinateParameter.Value);
            yCoordinateParameterHash = Animator.StringToHash(yCoordinateParameter.Value);

            screenSize = new Vector2(Screen.width, Screen.height);
            // Example: on 1920x1080 the centre is (960, 540).
            halfScreen = screenSize / 2;

            if (animator)
            {
                PerformAction(animator);
            }
        }

        public override void OnStateUpdated()
        {
            base.OnStateUpdated();
            if (animator)
            {
                PerformAction(animator);
            }
        }

        private void PerformAction(Animator animator)
        {
            // Mobile reads the first touch, id 0. Desktop reads the mouse pointer, id -1.
            var pointerId = Application.isMobilePlatform ? 0 : AdvancedInputModule.kMouseLeftId;

            // get the pointer for the global input module pointer setup.
            var mouse = AdvancedInputModule.Current.GetLastPointerEventDataPublic(pointerId);
            if (mouse != null && animator)
            {
                var mousePosition = mouse.position;

                // convert to a relative viewport position. will result in -1.0f, -1.0f on the lower left and 1.0f, 1.0f on the upper right
                var animationPosition = new Vector2((mousePosition.x - halfScreen.x) / screenSize.x, (mousePosition.y - halfScreen.y) / screenSize.y) * 2;
                // X is negated so the head turns the right way. The 0.25 damping smooths out jumps
                // in the pointer.
                animator.SetFloat(xCoordinateParameterHash, -animationPosition.x, 0.25f, Time.deltaTime);
                animator.SetFloat(yCoordinateParameterHash, animationPosition.y, 0.25f, Time.deltaTime);
            }
        }
    }
}
