/*
 * Passes when whether the queue of remaining lunge tricks is non-empty matches the equals
 * parameter; unlike the dressage check, it sends no event when the queue is empty.
 */
using System.Collections.Generic;
using HorseHotel.GameLogic.Minigames.Lunge;
using HorseHotel.GameLogic.Tutorial.Conditions;
using elbeRo.EventSystems;
using elbeRo.StateMachine.Parameters;
using UnityEngine;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Conditions.Lunge
{
	[AddComponentMenu("HorseHotel/Lunge/Has Next Lunge Trick")]
	public sealed class HasNextLungeTrick : AbstractMinigameCondition
	{
		[SerializeField]
		private InstanceParameter randomTricksQueue;
		
		[SerializeField]
		private BoolParameter equals;

		public override bool Validate()
		{
			var tricksQueue = (Queue<LungeTrickSettings>) randomTricksQueue.Value;
			var valid = tricksQueue.Count > 0;
			return equals.Value == valid;
		}
	}
}
