/*
 * Takes the next trick off the lunge trick queue stored by the random trick selection and makes it
 * the current trick, so each entry shortens the queue by one. The queue must not be empty, since
 * Queue.Dequeue throws InvalidOperationException then.
 */
using System.Collections.Generic;
using elbeRo.StateMachine.Parameters;
using UnityEngine;
using HorseHotel.GameLogic.Minigames.StateMachine;
using HorseHotel.GameLogic.Minigames.StateMachine.Actions;
using HorseHotel.GameLogic.Minigames.Lunge;

namespace HorseHotel.GameLogic.Statemachine.Minigames.Lunge
{
    [AddComponentMenu("HorseHotel/Minigame/Lunge/Start Next Lunge Trick")]
    public class StartNextLungeTrick : AbstractAction
    {
        // -------------------------------------------
        // Serialized Variables
        // -------------------------------------------
        [SerializeField]
        private InstanceParameter randomTricksQueue;

		[SerializeField]
        private InstanceParameter currentTrick;

        // -------------------------------------------
        // State
        // -------------------------------------------
        public override void OnStateEnter()
        {
            base.OnStateEnter();
			var tricksQueue = (Queue<LungeTrickSettings>) randomTricksQueue.Value;
			currentTrick.Value = tricksQueue.Dequeue();
			Debug.Log("Start next Lunge Trick: " + (currentTrick.Value as LungeTrickSettings).name); 
        }
    }
}
