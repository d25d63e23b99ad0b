/*
 * Eases the camera back to the controller's stored initial position and rotation. IsFinished stays
 * false until the move completes only when waitTillFinished is set.
 */
using UnityEngine;
using elbeRo.StateMachine.Parameters;
using HorseHotel.GameLogic.World.Buildings;
using HorseHotel.GameLogic.Horses;
using elbeRo.Serialization;
using HorseHotel.Camera;

namespace HorseHotel.GameLogic.Shared.StateMachine.Actions.Camera
{
    [AddComponentMenu("HorseHotel/Shared/Camera/Move to Initial Position")]
    public sealed class MoveToInitialPosition : AbstractCameraAction
    {
        /// <summary>
        /// A plain float rather than a parameter, so the duration is fixed per action instance and
        /// cannot be driven by state-machine values.
        /// </summary>
        [SerializeField]
        private float time = 0;
        [SerializeField]
        private bool waitTillFinished;
        [SerializeField]
        private GoEaseType easeType = GoEaseType.QuadInOut;
        [SerializeField]
        private GoUpdateType updateType = GoUpdateType.TimeScaleIndependentUpdate;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            IsFinished = !waitTillFinished;

            CameraController.Instance.Move(CameraController.Instance.InitialState.position, CameraController.Instance.InitialState.rotation, time, easeType, updateType, HandleFinished);
        }

        private void HandleFinished()
        {
            IsFinished = true;
        }
    }
}
