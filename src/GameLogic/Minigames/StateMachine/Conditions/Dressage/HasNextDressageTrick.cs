/*
 * Checks whether the queue of remaining dressage tricks still holds any and compares that with the
 * equals parameter. When the queue is empty it also sends a Finished dressage trick event, on
 * every check that finds it empty.
 */
using System.Collections.Generic;
using HorseHotel.Events.Minigame;
using HorseHotel.GameLogic.Horses;
using HorseHotel.GameLogic.Minigames.Dressage;
using elbeRo.EventSystems;
using elbeRo.Input;
using elbeRo.Serialization;
using elbeRo.StateMachine.Parameters;
using UnityEngine;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Conditions.Dressage
{
	[AddComponentMenu("HorseHotel/Dressage/Has Next Dressage Trick")]
	public sealed class HasNextDressageTrick : AbstractMinigameCondition
	{
		[SerializeField]
		private InstanceParameter randomTricksQueue;

		[SerializeField]
		private BoolParameter equals;

		public override bool Validate()
		{
			var tricksQueue = (Queue<DressageTrickSettings>)randomTricksQueue.Value;
			var valid = tricksQueue.Count > 0;
			if(!valid)
			{
				EventSystem.Instance.SendEvent<DressageTrickEvent>(e => e.EventType = DressageTrickEvent.DressageTrickEventType.Finished);
			}
			// With equals false the condition passes exactly while the queue is empty.
			return equals.Value == valid;
		}
	}
}
