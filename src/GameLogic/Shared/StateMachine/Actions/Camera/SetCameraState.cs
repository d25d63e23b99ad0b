/*
 * Applies a camera state from an instance parameter, either instantly through SetCameraState or
 * eased through the controller's Move. HideIf hides time, easeType and updateType in the inspector
 * while smooth is off, since only the eased path uses them. A parameter that is not a CameraState
 * only logs a warning.
 */
using UnityEngine;
using elbeRo.StateMachine.Parameters;
using HorseHotel.GameLogic.World.Buildings;
using HorseHotel.GameLogic.Horses;
using elbeRo.Serialization;
using HorseHotel.Camera;
using elbeRo.Attributes;

namespace HorseHotel.GameLogic.Shared.StateMachine.Actions.Camera
{
    [AddComponentMenu("HorseHotel/Shared/Camera/Set Camera State")]
    public sealed class SetCameraState : AbstractCameraAction
    {
        [SerializeField]
        private InstanceParameter state;
        [SerializeField]
        private bool smooth;
        [SerializeField, HideIf("smooth", false)]
        private float time = 0;
        [SerializeField]
        private bool waitTillFinished;
        [SerializeField, HideIf("smooth", false)]
        private GoEaseType easeType = GoEaseType.QuadInOut;
        [SerializeField, HideIf("smooth", false)]
        private GoUpdateType updateType = GoUpdateType.TimeScaleIndependentUpdate;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            if(state.Value is CameraState)
            {
                CameraState cameraState = (CameraState)state.Value;

                if (smooth)
                {
                    // Only the eased branch sets IsFinished; the instant branch leaves it
                    // unchanged.
                    IsFinished = !waitTillFinished;
                    CameraController.Instance.Move(cameraState.position, cameraState.rotation, time, easeType, updateType, HandleFinished);
                }
                else
                {
                    CameraController.Instance.SetCameraState(cameraState);
                }
            }
            else
            {
                Debug.LogWarning("Instance parameter is not a camera state");
            }
        }

        private void HandleFinished()
        {
            IsFinished = true;
        }
    }
}
