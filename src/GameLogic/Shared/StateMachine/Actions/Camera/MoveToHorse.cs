/*
 * Eases the camera to a position and rotation read from a Vector3 parameter and a Quaternion
 * parameter at state entry. IsFinished is cleared only when waitTillFinished is set, and the
 * controller's completion callback sets it true again.
 */
using UnityEngine;
using elbeRo.StateMachine.Parameters;
using HorseHotel.GameLogic.World.Buildings;
using HorseHotel.GameLogic.Horses;
using elbeRo.Serialization;
using HorseHotel.Camera;

namespace HorseHotel.GameLogic.Shared.StateMachine.Actions.Camera
{
    [AddComponentMenu("HorseHotel/Shared/Camera/Move To Horse")]
    public sealed class MoveToHorse : AbstractCameraAction
    {
        [SerializeField]
        private QuaternionParameter resultRotation;
        [SerializeField]
        private Vector3Parameter resultPosition;
        [SerializeField] 
        private bool waitTillFinished;
        [SerializeField]
        private FloatParameter time = 0;
        [SerializeField]
        private GoEaseType easeType = GoEaseType.QuadInOut;
        [SerializeField]
        private GoUpdateType updateType = GoUpdateType.TimeScaleIndependentUpdate;
        

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            IsFinished = !waitTillFinished;

            // The values are read once here, so changing the parameters later does not redirect a
            // move already under way.
            CameraController.Instance.Move(resultPosition.Value, resultRotation.Value, time, easeType, updateType, HandleFinished);
        }

        private void HandleFinished()
        {
            IsFinished = true;
        }
    }
}
