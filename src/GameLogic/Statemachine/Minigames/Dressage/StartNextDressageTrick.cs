/*
 * On state enter, takes the next trick from the queued random tricks and stores it in
 * currentTrick. It then sends a Start DressageTrickEvent carrying that trick and trickCount.
 */
using System.Collections.Generic;
using HorseHotel.Events.Minigame;
using HorseHotel.GameLogic.Minigames.Dressage;
using HorseHotel.GameLogic.Minigames.StateMachine.Actions;
using elbeRo.EventSystems;
using elbeRo.StateMachine.Parameters;
using UnityEngine;

namespace HorseHotel.GameLogic.Statemachine.Minigames.Dressage
{
	[AddComponentMenu("HorseHotel/Minigame/Dressage/Start Next Dressage Trick")]
    public class StartNextDressageTrick : AbstractAction
    {
        [SerializeField]
        private InstanceParameter randomTricksQueue;

        [SerializeField]
        private InstanceParameter currentTrick;

        [SerializeField]
        private IntParameter trickCount;

        public override void OnStateEnter()
        {
            base.OnStateEnter();
            var trickQueue = (Queue<DressageTrickSettings>) (randomTricksQueue.Value);
            // Dequeue throws on an empty queue, so the state machine must not enter this state
            // once all tricks are used.
            currentTrick.Value = trickQueue.Dequeue();
            // Assigns the dequeued queue back to the parameter so that it holds the shortened
            // queue.
            randomTricksQueue.Value = trickQueue;

            EventSystem.Instance.SendEvent<DressageTrickEvent>(e =>
                { e.Trick = (DressageTrickSettings) currentTrick.Value; 
				  e.TrickCount = trickCount.Value;
				  e.EventType = DressageTrickEvent.DressageTrickEventType.Start;
				});
        }
    }
}
