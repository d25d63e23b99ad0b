/*
 * Fires one weighted random trigger on the state machine controller, but only while no minigame is
 * running. It tries on state entry and, if skipped there, on each later update until it has run
 * once. A tired horse uses up the attempt without firing a trigger.
 */
using System;
using HorseHotel.GameLogic.Horses;
using elbeRo.Attributes;
using elbeRo.GameObjectStateMachine;
using elbeRo.StateMachine;
using elbeRo.StateMachine.Actions.GameObject;
using elbeRo.StateMachine.Parameters;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;

namespace HorseHotel.GameLogic.Shared.StateMachine.Actions.AI
{
    [AddComponentMenu("HorseHotel/Shared/AI/Get Random Idle Action")]
    public class GetRandomIdleAction : AbstractGameObjectAction
    {
        /// <summary>
        /// Pairs a controller trigger name with a weight; the weights need not sum to 1.
        /// </summary>
        [System.Serializable]
        public struct ActionProbability
        {
            [SerializeField]
            public string parameterName;

            [SerializeField]
            public float probability;
        }

        [SerializeField]
        ActionProbability[] possibleActions;

        float totalCoefficient;
        bool executedAction;

        /// <summary>
        /// Recomputed from the weights on every read.
        /// </summary>
        public float TotalCoefficient
        {
            get
            {
                totalCoefficient = 0;
                for(int i = 0; i < possibleActions.Length; ++i)
                {
                    totalCoefficient += possibleActions[i].probability;
                }

                return totalCoefficient;
            }
        }

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            executedAction = false;

            if(GameLogic.Minigames.MinigameRuntimeManager.Current == null)
            {
                ExecuteRandomAction();
            }
        }

        public override void OnStateUpdated()
        {
            base.OnStateUpdated();

            if(!this.executedAction && GameLogic.Minigames.MinigameRuntimeManager.Current == null)
            {
                ExecuteRandomAction();
            }
        }

        private void ExecuteRandomAction()
        {
            // Set before the tired check, so a tired horse is not retried on later updates of the
            // same state.
            executedAction = true;

            AbstractHorseAgent agent = GameObject.GetComponent<AbstractHorseAgent>();
            if(agent && agent.Record != null)
            {
                HorseRecord horseRecord = agent.Record as HorseRecord;
                if(horseRecord.IsTired)
                {
                    return;
                }
            }

            float random = UnityEngine.Random.Range(0f, this.TotalCoefficient);
            float selector = 0;

            // Weights 1, 3 and 1 give a total of 5. A roll of 2.5 passes the running sum 1, stops
            // at 4 and fires the second trigger. An entry with weight 0 is never chosen.
            for(int n = possibleActions.Length, i = 0; i < n; i++)
            {
                selector += possibleActions[i].probability;
                if(random < selector)
                {
                    IStateMachineController controller = Controller as IStateMachineController;
                    controller.SetTrigger(possibleActions[i].parameterName);
                    return;
                }
            }
        }
    }
}
