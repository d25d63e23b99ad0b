using HorseHotel.Input;
using UnityEngine;
using UnityEngine.EventSystems;

namespace HorseHotel.GameLogic.Agent
{
    /// <summary>
    /// Base for clickable characters driven by a controller; the record is reached through the
    /// controller.
    /// </summary>
    public abstract class AbstractAgent : AbstractClickableMonoBehaviour, IAgent
    {
        public virtual IAgentController Controller { get; set; }

        public IAgentRecord Record
        {
            get
            {
                if(Controller != null)
                {
                    return Controller.Record;
                }

                // No controller means no record.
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
            // The controller is cleared first, so the Record read below is always null and the
            // record's controller link is not cleared here.
            Controller = null;

            if(Record != null)
            {
                Record.Controller = null;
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

        public override void HandleClickEvent(PointerEventData eventData)
        {

        }
    }
}
