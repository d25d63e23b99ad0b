/*
 * Passes once the horse's agent reports a drop whose dragged object is the configured
 * drag-and-drop GameObject. The drop handler is added on state entry and removed on exit.
 */
using HorseHotel.GameLogic.Horses;
using elbeRo.GameObjectStateMachine.Conditions;
using elbeRo.StateMachine.Parameters;
using UnityEngine;
using UnityEngine.EventSystems;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Conditions.Horses
{
	[AddComponentMenu("HorseHotel/Horses/Drop")]
	public sealed class Drop : AbstractMinigameCondition
	{
		[SerializeField]
		private InstanceParameter horse;
		
		[SerializeField]
		private GameObjectParameter dragAndDrop;
		
		private bool isValid;

		public override bool Validate()
		{
			return isValid;
		}

		public override void OnStateEntered()
		{
			base.OnStateEntered();
			// Reset on entry so a drop from an earlier visit to this state cannot satisfy the
			// condition.
			isValid = false;
			
			if (horse.Value is HorseRecord)
			{
				var horseRecord = horse.Value as HorseRecord;
				if (horseRecord && horseRecord.HorseController)
				{
					horseRecord.HorseController.HorseAgent.OnDrop += HandleDropEvent;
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
					horseRecord.HorseController.HorseAgent.OnDrop -= HandleDropEvent;
				}
			}
		}

		private void HandleDropEvent(AbstractHorseAgent agent, PointerEventData pointerEvent)
		{
			// A later drop of another object sets this back to false, so only the most recent drop
			// counts.
			isValid = pointerEvent.pointerDrag == (GameObject) dragAndDrop;
		}
	}
}
