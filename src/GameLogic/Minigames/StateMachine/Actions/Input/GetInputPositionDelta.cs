/*
 * Writes the pointer's last movement delta, taken from the same pointer the input module tracks,
 * to a Vector2 parameter. This happens once on state enter, and again on every update when
 * everyFrame is set. With normalize on, pixels are divided by the screen size, so (96, 54) on a
 * 1920×1080 screen becomes (0.05, 0.05).
 */
using UnityEngine;
using UnityEngine.EventSystems;
using elbeRo.Input;
using elbeRo.StateMachine.Parameters;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Actions.Input
{
	/// <summary>
	/// Gets the input UI position delta in pixel space.
	/// </summary>
	[AddComponentMenu("HorseHotel/Input/Get Input Position Delta")]
    public sealed class GetInputPositionDelta : AbstractAction
    {
        #region Inspector
        [SerializeField]
        private bool everyFrame;
        [SerializeField]
        private bool normalize = true;
        [SerializeField, Parameter(AllowedType = ParameterAttribute.Type.ParameterReference)]
        private Vector2Parameter result;
        #endregion

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            CalculateInputPositionDelta();
        }

        private void CalculateInputPositionDelta()
        {
            // Touch 0 on mobile and the left mouse button otherwise, the same choice
            // GetInputPosition makes.
            PointerEventData pointerEventData = AdvancedInputModule.Current.GetLastPointerEventDataPublic((Application.isMobilePlatform ? 0 : AdvancedInputModule.kMouseLeftId));
            // With no pointer data, result keeps its earlier value.
            if (pointerEventData != null)
            {
                Vector2 positionDelta = pointerEventData.delta;

                result.Value = normalize ? new Vector2(positionDelta.x / Screen.width, positionDelta.y / Screen.height) : positionDelta;
            }
        }

        public override void OnStateUpdated()
        {
            base.OnStateUpdated();

            if (everyFrame)
            {
                CalculateInputPositionDelta();
            }
        }
    }
}
