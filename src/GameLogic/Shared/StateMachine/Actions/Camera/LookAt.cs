/*
 * Turns the camera controller's transform toward a target game object, optionally easing onto it.
 * targetPosition is the point actually looked at. On entry it is either the target plus offset,
 * or, with instantFocus off, a point ahead of the camera, so the view starts unchanged. With
 * everyFrame set, each update looks at that point and then pulls it toward the target plus offset
 * by lerpSpeed.
 */
using UnityEngine;
using elbeRo.StateMachine.Parameters;
using HorseHotel.Camera;

namespace HorseHotel.GameLogic.Shared.StateMachine.Actions.Camera
{
    [AddComponentMenu("HorseHotel/Shared/Camera/Camera: Look At")]
    public sealed class LookAt : AbstractCameraAction
    {
        [SerializeField]
        private GameObjectParameter target;
        [SerializeField]
        private FloatParameter lerpSpeed;
        [SerializeField]
        private Vector3Parameter targetOffset;
        [SerializeField]
        private bool everyFrame;
        [SerializeField]
        private bool instantFocus = true;

        Vector3 targetPosition;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            if (instantFocus)
            {
                targetPosition = target.Value.transform.position + targetOffset.Value;
            }
            else
            {
                // A point five units along the camera's forward axis; looking at it leaves the
                // view direction as it is, giving the lerp its start.
                targetPosition = CameraController.Instance.cachedTransform.position + CameraController.Instance.cachedTransform.forward * 5;
            }
            

            LookAtTarget();
        }

        public override void OnStateUpdated()
        {
            base.OnStateUpdated();

            if (everyFrame)
            {
                LookAtTarget();
                UpdateLerpTarget();
            }
        }

        private void UpdateLerpTarget()
        {
            if (lerpSpeed != null)
            {
                // Example: with lerpSpeed 0.1 the point closes 10% of the remaining gap each
                // update. Because the lerp is unclamped, values above 1 overshoot the target.
                targetPosition = Vector3.LerpUnclamped(targetPosition, target.Value.transform.position + targetOffset.Value, lerpSpeed.Value);
            }
            
        }

        private void LookAtTarget()
        {
            if (target.Value)
            {
                CameraController.Instance.cachedTransform.LookAt(targetPosition);
            }
        }
    }
}
