/*
 * Passes once the horse's agent raises its pointer-up event during the current state. The handler
 * is added on state entry and removed on exit, and the flag then stays true until the next entry.
 */
using HorseHotel.GameLogic.Horses;
using elbeRo.GameObjectStateMachine.Conditions;
using elbeRo.StateMachine.Parameters;
using UnityEngine;
using UnityEngine.EventSystems;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Conditions.Horses
{
	[AddComponentMenu("HorseHotel/Horses/Pointer Up")]
	public sealed class PointerUp : AbstractMinigameCondition
	{
		[SerializeField]
		private InstanceParameter horse;
		
		private bool isValid;

		public override bool Validate()
		{
			return isValid;
		}

		public override void OnStateEntered()
		{
			base.OnStateEntered();
			// Reset here so a release from an earlier visit cannot trigger the transition.
			isValid = false;
			
			if (horse.Value is HorseRecord)
			{
				var horseRecord = horse.Value as HorseRecord;
				if (horseRecord && horseRecord.HorseController)
				{
					horseRecord.HorseController.HorseAgent.OnPointerUp += HandlePointerUp;
				}
			}
		}

		public override void OnStateExit()
		{
			if (horse.Value is HorseRecord)
			{
				var horseRecord = horse.Value as HorseRecord;
				if (horseRecord && horseRecord.HorseController)
				{
					horseRecord.HorseController.HorseAgent.OnPointerUp -= HandlePointerUp;
				}
			}
		}

		private void HandlePointerUp(AbstractHorseAgent agent, PointerEventData pointerEvent)
		{
			isValid = true;
		}
	}
}
