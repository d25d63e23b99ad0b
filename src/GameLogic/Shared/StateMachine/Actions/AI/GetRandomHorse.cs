/*
 * On state entry, searches the local player's horses for one that qualifies and stores its game
 * object in result. A horse qualifies if it has an agent, is not the input horse, is within
 * maxDistance of the input horse, and its state machine runtime has no FollowTarget object. Horses
 * are tried in record order and the first match is taken; result is null when none qualifies.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using elbeRo.GameObjectStateMachine;
using elbeRo.StateMachine;
using elbeRo.StateMachine.Actions.GameObject;
using elbeRo.StateMachine.Parameters;
using elbeRo.Attributes;
using HorseHotel.GameLogic.Horses;
using HorseHotel.GameLogic.Player;

namespace HorseHotel.GameLogic.Shared.StateMachine.Actions.AI
{
    [AddComponentMenu("HorseHotel/Shared/AI/Get Random Horse")]
    public class GetRandomHorse : SerializedAction, IStateMachineAction
    {
        [SerializeField]
        ObjectParameter horse;

        [SerializeField]
        GameObjectParameter result;

        [SerializeField]
        FloatParameter maxDistance = 20;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            HorseAgent inputHorse = horse.Value as HorseAgent;
            // horse must hold a HorseAgent, since its position is read for each candidate.
            List<HorseRecord> nearHorses = LocalPlayer.Instance.Record.Horses.FindAll(h => h.Agent != null && (HorseAgent)h.Agent != inputHorse && Vector3.Distance(h.Agent.Transform.position, inputHorse.Transform.position) <= maxDistance);

            for(int i = 0; i < nearHorses.Count; ++i)
            {
                GameObjectRuntime runtime = nearHorses[i].Agent.Transform.GetComponent<GameObjectRuntime>();
                if(runtime && runtime.GetObject("FollowTarget") == null)
                {
                    result.Value = nearHorses[i].Agent.Transform.gameObject;
                    return;
                }
            }

            result.Value = null;
        }
    }
}
