/*
 * Asks the camera controller to focus on the given object with the set zoom and smoothing. When
 * waitTillFinished is on, the state stays blocked until the controller's completion callback
 * fires. With no object set, nothing is requested and IsFinished keeps its previous value.
 */
using System;
using HorseHotel.GameLogic.Minigames;
using HorseHotel.GameLogic.Shared.StateMachine.Actions.Camera;
using elbeRo.GameObjectStateMachine;
using elbeRo.StateMachine.Parameters;
using UnityEngine;
using UnityEngine.Events;

namespace HorseHotel.GameLogic.Shared.StateMachine.Actions.Camera
{
    [AddComponentMenu("HorseHotel/Shared/Camera/Focus Object")]
    public sealed class FocusObject : AbstractCameraAction
    {
        [SerializeField]
        GameObjectParameter gameObject;

        [SerializeField]
        bool waitTillFinished;

        [SerializeField]
        float zoom = 5f;

        bool smooth = true;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            if(gameObject.Value)
            {
                this.IsFinished = !this.waitTillFinished;
                elbeRo.Singleton.MonoBehaviourSingleton<HorseHotel.Camera.CameraController>.Instance.FocusObject(gameObject.Value.transform, this.smooth, this.zoom, null, () =>
                {
                    this.IsFinished = true;
                });
            }
        }
    }
}
