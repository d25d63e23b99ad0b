/*
 * Switches the object between moving as a NavMeshAgent and standing as a NavMeshObstacle. The
 * component being turned off is disabled at once, and the other is enabled one frame later.
 * IsFinished stays false until then, so a blocking state waits for the switch. If both are already
 * set as requested it finishes at once; if either component is missing it only logs a warning.
 */
using System;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using elbeRo.General;
using elbeRo.GameObjectStateMachine;
using elbeRo.StateMachine;
using elbeRo.StateMachine.Actions.GameObject;
using elbeRo.StateMachine.Parameters;
using elbeRo.Attributes;

namespace HorseHotel.GameLogic.Shared.StateMachine.Actions.AI
{
    [AddComponentMenu("HorseHotel/Shared/AI/Set Agent Obstacle")]
    public class SetAgentObstacle : AbstractGameObjectAction, IBlockingAction
    {
        [SerializeField]
        BoolParameter enableObstacle;

        public bool IsFinished { get; private set; }

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            NavMeshAgent agent = GameObject.GetComponent<NavMeshAgent>();
            NavMeshObstacle obstacle = GameObject.GetComponent<NavMeshObstacle>();

            if(agent != null && obstacle != null)
            {
                // Already done when the obstacle's enabled state matches the request and the
                // agent's is its opposite.
                if(agent.enabled != this.enableObstacle.Value && obstacle.enabled == this.enableObstacle.Value)
                {
                    this.IsFinished = true;
                }
                else
                {
                    this.IsFinished = false;
                    if(this.enableObstacle.Value)
                    {
                        agent.enabled = false;
                        // The obstacle is enabled a frame after the agent is disabled, so in this
                        // path the two are not active in the same frame.
                        elbeRo.General.Coroutine.WaitFrames(1, () =>
                        {
                            if(obstacle != null)
                            {
                                obstacle.enabled = true;
                            }
                            else
                            {
                                Debug.LogWarning("NavMeshObstacle on Horse is Null!");
                            }
                            this.IsFinished = true;
                        });
                    }
                    else
                    {
                        obstacle.enabled = false;
                        // Same one-frame gap in reverse: the agent comes back only after the
                        // obstacle is off.
                        elbeRo.General.Coroutine.WaitFrames(1, () =>
                        {
                            if(agent != null)
                            {
                                agent.enabled = true;
                            }
                            else
                            {
                                Debug.LogWarning("NavMeshAGent on Horse is Null!");
                            }
                            this.IsFinished = true;
                        });
                    }
                }
            }
            else
            {
                Debug.LogWarning("No NavMeshAGent / NavMeshObstacle found on current Object!");
            }
        }
    }
}
