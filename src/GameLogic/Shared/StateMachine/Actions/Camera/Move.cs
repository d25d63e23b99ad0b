/*
 * Eases the camera to a world position and rotation taken from parameters, using the camera
 * controller's timed move. IsFinished is cleared only when waitTillFinished is set, and the
 * completion callback sets it back to true. This lets the state machine hold the state until the
 * move ends.
 */
using UnityEngine;
using elbeRo.StateMachine.Parameters;
using HorseHotel.Camera;

namespace HorseHotel.GameLogic.Shared.StateMachine.Actions.Camera
{
    [AddComponentMenu("HorseHotel/Shared/Camera/Move")]
    public sealed class Move : AbstractCameraAction 
    {
        [SerializeField] 
        private bool waitTillFinished;
        [SerializeField]
        private FloatParameter time = 0;
        [SerializeField]
        private GoEaseType easeType = GoEaseType.QuadInOut;
        [SerializeField]
        private GoUpdateType updateType = GoUpdateType.TimeScaleIndependentUpdate;
        [SerializeField]
        private Vector3Parameter worldPosition = Vector3.zero;
        [SerializeField]
        private QuaternionParameter worldRotation = Quaternion.identity;


        public override void OnStateEnter()
        {
            base.OnStateEnter();
            IsFinished = !waitTillFinished;

            CameraController.Instance.Move(worldPosition, worldRotation, time, easeType, updateType, HandleFinished);
        }

        private void HandleFinished()
        {
            IsFinished = true;
        }
    }
}
