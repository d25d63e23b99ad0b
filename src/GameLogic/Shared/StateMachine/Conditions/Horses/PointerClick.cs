/*
 * Becomes valid once the horse held in the parameter is clicked while the state is active. On
 * entry it subscribes to that horse agent's click event, and on exit it unsubscribes. Both times
 * it first checks that the parameter holds a HorseRecord with a controller.
 */
using HorseHotel.GameLogic.Horses;
using elbeRo.StateMachine.Parameters;
using UnityEngine;
using UnityEngine.EventSystems;

namespace HorseHotel.GameLogic.Shared.StateMachine.Conditions.Horses
{
    [AddComponentMenu("HorseHotel/Shared/Horses/Pointer Click")]
    public sealed class PointerClick : AbstractSharedCondition
    {
        [SerializeField] private InstanceParameter horse;
        /// <summary>
        /// Reset on each entry, so a click from an earlier visit of the same state does not count.
        /// </summary>
        private bool isValid;
        
        public override bool Validate()
        {
            return isValid;
        }

        public override void OnStateEntered()
        {
            base.OnStateEntered();
            isValid = false;
            // If the parameter holds no HorseRecord or the horse has no controller, nothing is
            // subscribed and the condition stays false for the whole visit.
            if (horse.Value is HorseRecord)
            {
                var record = horse.Value as HorseRecord;
                if (record && record.HorseController)
                {
                    record.HorseController.HorseAgent.OnPointerClickEvent += HandlePointerClickEvent;
                }
            }
        }
        
        public override void OnStateExit()
        {
            if (horse.Value is HorseRecord)
            {
                var record = horse.Value as HorseRecord;
                if (record && record.HorseController)
                {
                    record.HorseController.HorseAgent.OnPointerClickEvent -= HandlePointerClickEvent;
                }
            }
        }

        /// <summary>
        /// Any click on the agent counts; the agent and event arguments are not inspected.
        /// </summary>
        private void HandlePointerClickEvent(AbstractHorseAgent agent, PointerEventData pointerEvent)
        {
            isValid = true;
        }
    }
}
