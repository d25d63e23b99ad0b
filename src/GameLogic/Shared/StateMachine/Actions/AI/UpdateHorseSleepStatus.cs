/*
 * On state entry, asks the horse agent on the action's game object to refresh its sleep status,
 * passing forceUpdate through. Nothing happens when there is no game object, no agent, or an agent
 * without a record.
 */
using HorseHotel.GameLogic.Horses;
using elbeRo.StateMachine.Actions.GameObject;
using UnityEngine;

namespace HorseHotel.GameLogic.Shared.StateMachine.Actions.AI
{
    [AddComponentMenu("HorseHotel/Shared/AI/Update Horse Sleep Status")]
    public class UpdateHorseSleepStatus : AbstractGameObjectAction
    {
        [SerializeField]
        private bool forceUpdate;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            if(GameObject != null)
            {
                var agent = GameObject.GetComponent<AbstractHorseAgent>();
                if(agent && agent.Record != null)
                {
                    agent.UpdateSleepStatus(forceUpdate);
                }
            }
        }
    }
}
