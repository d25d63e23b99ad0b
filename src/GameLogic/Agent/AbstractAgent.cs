/*
 * Base for clickable scene agents that are driven by a controller and reach their record through
 * it. Movement and rotation write the cached transform directly. On destruction the agent drops
 * its controller and clears the record's controller link.
 */
using HorseHotel.Input;
using UnityEngine;
using UnityEngine.EventSystems;

namespace HorseHotel.GameLogic.Agent
{
    public abstract class AbstractAgent : AbstractClickableMonoBehaviour, IAgent
    {
        public virtual IAgentController Controller { get; set; }

        /// <summary>
        /// Null when no controller is attached, since the record is only reachable through the
        /// controller.
        /// </summary>
        public IAgentRecord Record
        {
            get
            {
                if(Controller != null)
                {
                    return Controller.Record;
                }

                return null;
            }
        }

        public abstract void TriggerAnimation(string trigger, int index = -1);

        public abstract void PlayAnimation(string name, int index = -1);

        public Transform Transform
        {
            get
            {
                return cachedTransform;
            }
        }

        protected virtual void OnDestroy()
        {
            // The record is read before the controller is cleared, since it is reached through it.
            var record = Record;
            Controller = null;

            if(record != null)
            {
                // Clears the record's back-link so the record no longer holds the controller of a
                // destroyed agent.
                record.Controller = null;
            }
        }

        public virtual void MovePosition(Vector3 position)
        {
            cachedTransform.position = position;
        }

        public virtual void MoveRotation(Quaternion rotation)
        {
            cachedTransform.rotation = rotation;
        }

        /// <summary>
        /// Click handling does nothing here; subclasses override it to react.
        /// </summary>
        public override void HandleClickEvent(PointerEventData eventData)
        {

        }
    }
}
