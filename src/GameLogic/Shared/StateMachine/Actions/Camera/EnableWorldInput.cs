/*
 * On state entry, switches the PhysicsRaycaster on the camera controller's object on or off, so
 * event-system pointer events on 3D world objects follow the enable flag. If the object has no
 * raycaster, nothing changes.
 */
using elbeRo.StateMachine.Actions;
using UnityEngine;
using UnityEngine.Assertions;
using HorseHotel.Camera;
using UnityEngine.EventSystems;

namespace HorseHotel.GameLogic.Shared.StateMachine.Actions.Camera
{
    [AddComponentMenu("HorseHotel/Shared/Input/Enable World Input")]
    public sealed class EnableWorldInput : AbstractCameraAction 
    {
        [SerializeField]
        private bool enable = true;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            // Physics raycaster
            var physicsRaycaster = CameraController.Instance.GetComponent<PhysicsRaycaster>();

            if (physicsRaycaster)
            {
                physicsRaycaster.enabled = enable;
            }
        }
    }
}
