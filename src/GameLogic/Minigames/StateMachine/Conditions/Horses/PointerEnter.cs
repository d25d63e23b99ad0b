/*
 * Passes once the horse's agent raises its pointer-enter event during the current state. The
 * handler is added on entry and removed on exit, and the flag stays true even after the pointer
 * leaves.
 */
using HorseHotel.GameLogic.Horses;
using elbeRo.GameObjectStateMachine.Conditions;
using elbeRo.StateMachine.Parameters;
using UnityEngine;
using UnityEngine.EventSystems;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Conditions.Horses
{
	[AddComponentMenu("HorseHotel/Horses/Pointer Enter")]
	public sealed class PointerEnter : AbstractMinigameCondition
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
			// Cleared on each entry so an enter from an earlier visit does not carry over.
			isValid = false;
			
			// Without a HorseRecord that has a controller, nothing is subscribed and the condition
			// stays false.
			if (horse.Value is HorseRecord)
			{
				var horseRecord = horse.Value as HorseRecord;
				if (horseRecord && horseRecord.HorseController)
				{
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
					horseRecord.HorseController.HorseAgent.OnPointerEnter -= HandlePointerEnter;
				}
			}
		}

		private void HandlePointerEnter(AbstractHorseAgent agent, PointerEventData pointerEvent)
		{
			isValid = true;
		}
	}
}
