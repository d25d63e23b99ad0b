/*
 * Reads where the current pointer hits a UI rectangle when its state is entered. The pointer used
 * is touch 0 on mobile and the left mouse button elsewhere. If onSurface is set and the pointer is
 * over a RectTransform, that object is written to surface. The screen point is then projected onto
 * that rectangle's plane and written to position.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using elbeRo.Input;
using elbeRo.StateMachine.Parameters;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Actions.Input
{
	/// <summary>
	/// Gets the input position and also the it might assome the surface you are pointing on.
	/// </summary>
	[AddComponentMenu("HorseHotel/Input/Get Input Position")]
    public sealed class GetInputPosition : AbstractAction
    {
        #region Inspector
        [SerializeField, Parameter(AllowedType = ParameterAttribute.Type.ParameterReference)]
        private Vector3Parameter position;
        [SerializeField, Parameter(AllowedType = ParameterAttribute.Type.ParameterReference)]
        private GameObjectParameter surface;
        [SerializeField]
        private bool onSurface = true;
        #endregion

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            RectTransform inputSurface = null;
            // GetLastPointerEventDataPublic can return null, for example before any pointer event;
            // both checks below guard against that.
            PointerEventData pointerEventData = AdvancedInputModule.Current.GetLastPointerEventDataPublic((Application.isMobilePlatform ? 0 : AdvancedInputModule.kMouseLeftId));
            if (onSurface && pointerEventData != null && pointerEventData.pointerEnter && pointerEventData.pointerEnter.transform as RectTransform)
            {
                inputSurface = pointerEventData.pointerEnter.transform as RectTransform;
                surface.Value = inputSurface.gameObject;
            }

            Vector3 worldPosition;
            // The projection uses the camera that was recorded at press time. If it fails, for
            // instance when the ray runs parallel to the plane, the previous position is kept.
            if (pointerEventData != null && inputSurface &&
                RectTransformUtility.ScreenPointToWorldPointInRectangle(inputSurface, pointerEventData.position, pointerEventData.pressEventCamera, out worldPosition))
            {
                position.Value = worldPosition;
            }
        }
    }
}
