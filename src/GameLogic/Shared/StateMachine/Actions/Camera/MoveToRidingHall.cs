/*
 * Eases the camera to the riding hall's center camera point, found through the
 * RidingHallController singleton rather than the minigame target. When there is no controller
 * instance or no center camera, nothing moves and IsFinished is not changed. Otherwise completion
 * is gated by waitTillFinished as in the sibling move actions.
 */
using UnityEngine;
using elbeRo.StateMachine.Parameters;
using HorseHotel.GameLogic.World.Buildings.RidingHall;
using HorseHotel.Camera;

namespace HorseHotel.GameLogic.Shared.StateMachine.Actions.Camera
{
    [AddComponentMenu("HorseHotel/Shared/Camera/Move To RidingHall")]
    public sealed class MoveToRidingHall : AbstractCameraAction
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
        private bool ignoreFOV = true;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            RidingHallController controller = RidingHallController.Instance;

            if (controller != null)
            {
                var target = controller.CenterCamera;

                if (target)
                {
                    IsFinished = !waitTillFinished;

                    // Uses the point's world-space pose.
                    CameraController.Instance.Move(target.cachedTransform.position, target.cachedTransform.rotation, time, easeType, updateType, HandleFinished);
                }
            }
        }

        private void HandleFinished()
        {
            IsFinished = true;
        }
    }
}
