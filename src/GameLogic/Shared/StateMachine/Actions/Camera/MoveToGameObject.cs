/*
 * Eases the camera to a spot a fixed distance behind a game object, keeping the controller's
 * initial rotation. With no object set, nothing moves and IsFinished is left alone. Otherwise
 * waitTillFinished and HandleFinished gate completion as in the other move actions.
 */
using UnityEngine;
using elbeRo.StateMachine.Parameters;
using HorseHotel.GameLogic.World.Buildings;
using HorseHotel.GameLogic.Horses;
using elbeRo.Serialization;
using HorseHotel.Camera;

namespace HorseHotel.GameLogic.Shared.StateMachine.Actions.Camera
{
    [AddComponentMenu("HorseHotel/Shared/Camera/Move To GameObject")]
    public sealed class MoveToGameObject : AbstractCameraAction
    {
        [SerializeField]
        private GameObjectParameter gameObject;
        [SerializeField]
        private bool waitTillFinished;
        [SerializeField]
        private FloatParameter time = 0;
        [SerializeField]
        private GoEaseType easeType = GoEaseType.QuadInOut;
        [SerializeField]
        private GoUpdateType updateType = GoUpdateType.TimeScaleIndependentUpdate;
        [SerializeField]
        private float distance = 5;
        

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            if (gameObject.Value)
            {
                IsFinished = !waitTillFinished;

                Quaternion initialRot = CameraController.Instance.InitialState.rotation;
                // initialRot * Vector3.back is the initial view's backward axis. Example: with
                // identity initial rotation and distance 5, an object at (2,0,10) gives (2,0,5),
                // so the camera faces the object from 5 units away.
                Vector3 targetPosition = gameObject.Value.transform.position + initialRot * Vector3.back * distance;

                CameraController.Instance.Move(targetPosition, initialRot, time, easeType, updateType, HandleFinished);
            }
        }

        private void HandleFinished()
        {
            IsFinished = true;
        }
    }
}
