/*
 * Passes after the pointer has left the horse's agent and has not re-entered since. Exit and enter
 * handlers are added on state entry and removed on exit; exit sets the flag, enter clears it.
 */
using HorseHotel.GameLogic.Horses;
using elbeRo.GameObjectStateMachine.Conditions;
using elbeRo.StateMachine.Parameters;
using UnityEngine;
using UnityEngine.EventSystems;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Conditions.Horses
{
	[AddComponentMenu("HorseHotel/Horses/Pointer Exit")]
	public sealed class PointerExit : AbstractMinigameCondition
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
			// Starts false even if the pointer is already outside the horse, so an actual exit
			// event is needed to pass.
			isValid = false;
			
			if (horse.Value is HorseRecord)
			{
				var horseRecord = horse.Value as HorseRecord;
				if (horseRecord && horseRecord.HorseController)
				{
					horseRecord.HorseController.HorseAgent.OnPointerExit += HandlePointerExit;
					// Listening to enter as well makes the condition fail again if the pointer
					// returns before the transition is taken.
					horseRecord.HorseController.HorseAgent.OnPointerEnter += HandlePointerEnter;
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
					horseRecord.HorseController.HorseAgent.OnPointerExit -= HandlePointerExit;
					horseRecord.HorseController.HorseAgent.OnPointerEnter -= HandlePointerEnter;
				}
			}
		}

		private void HandlePointerExit(AbstractHorseAgent agent, PointerEventData pointerEvent)
		{
			isValid = true;
		}

		private void HandlePointerEnter(AbstractHorseAgent agent, PointerEventData pointerEvent)
		{
			isValid = false;
		}
	}
}
