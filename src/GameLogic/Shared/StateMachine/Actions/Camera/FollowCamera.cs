/*
 * On every state update, moves the camera part of the way toward the position and rotation of the
 * cameraPoint object, with zero tween duration. lerpSpeed is a fraction per update, not per
 * second: 1 snaps to the point, and 0.5 halves the remaining gap each update. Lerp clamps it to
 * 0..1. cameraPoint must hold a MonoBehaviour.
 */
using HorseHotel.GameLogic.Minigames;
using HorseHotel.GameLogic.Shared.StateMachine.Actions.Camera;
using elbeRo.GameObjectStateMachine;
using elbeRo.StateMachine;
using elbeRo.StateMachine.Parameters;
using UnityEngine;

namespace HorseHotel.GameLogic.Shared.StateMachine.Actions.Camera
{
    [AddComponentMenu("HorseHotel/Shared/Camera/Follow Camera")]
    public sealed class FollowCamera : AbstractCameraAction
    {
        [SerializeField]
        InstanceParameter cameraPoint;

        [SerializeField]
        FloatParameter lerpSpeed = 1;

        public override void OnStateUpdated()
        {
            base.OnStateUpdated();

            Transform transform = ((MonoBehaviour)cameraPoint.Value).transform;

            Vector3 position = Vector3.Lerp(elbeRo.Singleton.MonoBehaviourSingleton<HorseHotel.Camera.CameraController>.Instance.cachedTransform.position, transform.position, lerpSpeed);
            Quaternion rotation = Quaternion.Lerp(elbeRo.Singleton.MonoBehaviourSingleton<HorseHotel.Camera.CameraController>.Instance.cachedTransform.rotation, transform.rotation, lerpSpeed);
            elbeRo.Singleton.MonoBehaviourSingleton<HorseHotel.Camera.CameraController>.Instance.Move(position, rotation, 0f, GoEaseType.Linear, GoUpdateType.TimeScaleIndependentUpdate, null);
        }
    }
}
