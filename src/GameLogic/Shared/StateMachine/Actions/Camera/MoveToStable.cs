/*
 * Eases the camera to the close-up camera point of the stable that is the current minigame target.
 * When the target is no stable, or the stable has no close-up camera, nothing moves and IsFinished
 * is not changed. Otherwise waitTillFinished decides whether the state waits for HandleFinished.
 */
using UnityEngine;
using elbeRo.StateMachine.Parameters;
using HorseHotel.GameLogic.World.Buildings.Stable;
using HorseHotel.Camera;
using HorseHotel.GameLogic.Minigames;

namespace HorseHotel.GameLogic.Shared.StateMachine.Actions.Camera
{
    [AddComponentMenu("HorseHotel/Shared/Camera/Move To Stable")]
    public sealed class MoveToStable : AbstractCameraAction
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

            // The 'as' cast gives null for any target that is not a StableController.
            StableController controller = MinigameRuntimeManager.Current.Target as StableController;

            if (controller != null)
            {
                var target = controller.CloseUpCamera;

                if (target)
                {
                    IsFinished = !waitTillFinished;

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
