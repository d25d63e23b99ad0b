/*
 * On state entry, writes the game object of the camera controller's camera into mainCamera,
 * reading the controller singleton each time the state is entered.
 */
using HorseHotel.GameLogic.Minigames;
using HorseHotel.GameLogic.Minigames.StateMachine.Actions;
using elbeRo.GameObjectStateMachine;
using elbeRo.StateMachine;
using elbeRo.StateMachine.Parameters;
using UnityEngine;

namespace HorseHotel.GameLogic.Shared.StateMachine.Actions.Camera
{
    [AddComponentMenu("Camera/Camera: Get Main Camera")]
    public sealed class GetMainCamera : AbstractAction
    {
        [SerializeField]
        GameObjectParameter mainCamera;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            this.mainCamera.Value = elbeRo.Singleton.MonoBehaviourSingleton<HorseHotel.Camera.CameraController>.Instance.Camera.gameObject;
        }
    }
}
