/*
 * Eases the camera to the world position and rotation of a camera point read from an instance
 * parameter. If the parameter holds no Camerapoint, the camera does not move and IsFinished is not
 * touched. Otherwise IsFinished becomes false only with waitTillFinished, and HandleFinished sets
 * it once the controller reports the move done.
 */
using UnityEngine;
using elbeRo.StateMachine.Parameters;
using HorseHotel.GameLogic.World.Buildings;
using HorseHotel.GameLogic.Horses;
using elbeRo.Serialization;
using HorseHotel.Camera;

namespace HorseHotel.GameLogic.Shared.StateMachine.Actions.Camera
{
    [AddComponentMenu("HorseHotel/Shared/Camera/Move To Camerapoint")]
    public sealed class MoveToCamera : AbstractCameraAction
    {
        [SerializeField]
        private InstanceParameter cameraParameter;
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

            Camerapoint resultCamera = cameraParameter.Value as Camerapoint;

            if (resultCamera != null)
            {
                IsFinished = !waitTillFinished;

                // World-space pose of the point, so the camera takes its exact placement and
                // orientation.
                Vector3 targetPosition = resultCamera.cachedTransform.position;
                Quaternion targetRotation = resultCamera.cachedTransform.rotation;

                CameraController.Instance.Move(targetPosition, targetRotation, time, easeType, updateType, HandleFinished);
            }
        }

        private void HandleFinished()
        {
            IsFinished = true;
        }
    }
}
