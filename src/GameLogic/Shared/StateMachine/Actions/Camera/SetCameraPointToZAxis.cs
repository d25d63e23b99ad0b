/*
 * Computes a camera pose for a horse's close-up view and writes it into position and rotation
 * parameters, without moving the camera. It runs only when the instance parameter holds a horse
 * record with a controller.
 */
using UnityEngine;
using elbeRo.StateMachine.Parameters;
using HorseHotel.GameLogic.World.Buildings;
using HorseHotel.GameLogic.Horses;
using elbeRo.Serialization;

namespace HorseHotel.GameLogic.Shared.StateMachine.Actions.Camera
{
    [AddComponentMenu("HorseHotel/Shared/Camera/Set Camerapoint To Z Axis")]
    public sealed class SetCameraPointToZAxis : AbstractCameraAction
    {
        [SerializeField]
        private InstanceParameter horse;
        [SerializeField]
        private QuaternionParameter resultRotation;
        [SerializeField]
        private Vector3Parameter resultPosition;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            var record = horse.Value as HorseRecord;
            if (record && record.HorseController)
            {
                Camerapoint camerapoint = record.HorseController.HorseAgent.CloseUpCamera;
                HorseAgent agent = record.Agent as HorseAgent;

                // Example: agent at (10,0,3) with a close-up local offset of (0,2,-4) gives
                // (10,2,-1). The offset is added unrotated, so it stays along world axes whichever
                // way the horse faces, and the local rotation is used directly as the world
                // rotation.
                resultPosition.Value = agent.cachedTransform.position + camerapoint.cachedTransform.localPosition;
                resultRotation.Value = camerapoint.cachedTransform.localRotation;
            }
        }
    }
}
