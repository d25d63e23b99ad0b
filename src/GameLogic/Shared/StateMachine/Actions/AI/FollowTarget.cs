/*
 * Moves the navigation agent toward a target object, aiming at a point distanceOffset short of it
 * on the line from the agent. The point is recomputed on entry and on every state update. Nothing
 * happens while the target parameter is empty.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using elbeRo.GameObjectStateMachine;
using elbeRo.StateMachine;
using elbeRo.StateMachine.Actions.GameObject;
using elbeRo.StateMachine.Actions.NavMeshAgent;
using elbeRo.StateMachine.Parameters;
using elbeRo.Attributes;
using HorseHotel.GameLogic.Horses;

namespace HorseHotel.GameLogic.Shared.StateMachine.Actions.AI
{
    [AddComponentMenu("HorseHotel/Shared/AI/Follow Target")]
    public class FollowTarget : AbstractNavMeshAgentAction
    {
        [SerializeField]
        GameObjectParameter target;

        [SerializeField]
        float distanceOffset = 2f;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            UpdateDestination();
        }

        public override void OnStateUpdated()
        {
            base.OnStateUpdated();
            UpdateDestination();
        }

        void UpdateDestination()
        {
            if(target.Value)
            {
                Vector3 targetPosition = target.Value.transform.position;
                Vector3 direction = (targetPosition - Agent.transform.position).normalized;
                // Example: agent at (0,0,0), target at (10,0,0) and offset 2 give (8,0,0). If the
                // agent already stands on the target, direction is zero and the destination is the
                // target itself.
                Vector3 destination = targetPosition - direction * distanceOffset;

                Debug.DrawLine(Agent.transform.position, destination, Color.yellow);

                Agent.SetDestination(destination);
            }
        }
    }
}
