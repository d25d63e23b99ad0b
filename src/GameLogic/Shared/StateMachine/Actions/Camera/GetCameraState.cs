/*
 * On state entry, copies the camera controller's current camera state into the state parameter,
 * where other actions of the machine can read it.
 */
using HorseHotel.GameLogic.Minigames;
using HorseHotel.GameLogic.Shared.StateMachine.Actions.Camera;
using elbeRo.GameObjectStateMachine;
using elbeRo.StateMachine;
using elbeRo.StateMachine.Parameters;
using UnityEngine;

namespace HorseHotel.GameLogic.Shared.StateMachine.Actions.Camera
{
    [AddComponentMenu("HorseHotel/Shared/Camera/Get Camera State")]
    public sealed class GetCameraState : AbstractCameraAction
    {
        [SerializeField]
        InstanceParameter state;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            this.state.Value = elbeRo.Singleton.MonoBehaviourSingleton<HorseHotel.Camera.CameraController>.Instance.GetCameraState();
        }
    }
}
