/*
 * Passes when whether the count of recorded precision values equals the current lunge trick's
 * input count matches the equals parameter.
 */
using System.Collections.Generic;
using HorseHotel.GameLogic.Minigames.Lunge;
using HorseHotel.GameLogic.Tutorial.Conditions;
using elbeRo.StateMachine.Parameters;
using UnityEngine;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Conditions.Lunge
{
	[AddComponentMenu("HorseHotel/Lunge/All Lunge Inputs Finished")]
	public sealed class AllLungeInputsFinished : AbstractMinigameCondition
	{
		[SerializeField]
		private InstanceParameter precisionList;
		
		[SerializeField]
		private InstanceParameter currentTrick;
		
		[SerializeField]
		private BoolParameter equals;

		public override bool Validate()
		{
			var precisions = precisionList.Value as List<float>;
			var settings = currentTrick.Value as LungeTrickSettings;
			// Example: a trick with 3 inputs and 3 recorded precisions gives true.
			return equals.Value == (settings.Inputs.Count == precisions.Count);
		}
	}
}
