/*
 * Computes once per state entry whether the horse's disease equals the configured type, inverted
 * when equals is false, and returns that cached result on every Validate.
 */
using HorseHotel.GameLogic.Horses;
using elbeRo.Serialization;
using elbeRo.StateMachine.Parameters;
using UnityEngine;

namespace HorseHotel.GameLogic.Minigames.Statemachine.Conditions.Horses
{
	[AddComponentMenu("HorseHotel/Horses/Is Disease of type")]
	public sealed class IsDiseaseOfType : StateMachine.Conditions.AbstractMinigameCondition
	{
		[SerializeField]
		private InstanceParameter horse;
		
		[SerializeField]
		private HorseDisease diseaseType;

		[SerializeField]
		private bool equals = true;

		private bool isValid;

		public override void OnStateEntered()
		{
			base.OnStateEntered();
			
			var horseRecord = horse.Value as HorseRecord;
			// Read as (Disease == diseaseType) == equals, because equality operators associate
			// left to right.
			isValid = horseRecord.Disease == diseaseType == equals;
		}

		public override bool Validate()
		{
			return isValid;
		}
	}
}
