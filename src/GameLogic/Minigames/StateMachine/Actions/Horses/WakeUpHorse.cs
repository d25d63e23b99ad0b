/*
 * On state entry, fires the agent animator's "Wake_Up" trigger and clears the sleep effect. It
 * needs a horse agent, an animator in its children and a record. Unless force is set, a tired
 * HorseRecord keeps the horse asleep.
 */
using HorseHotel.GameLogic.Horses;
using elbeRo.StateMachine.Parameters;
using UnityEngine;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Actions.Horses
{
	[AddComponentMenu("HorseHotel/Horses/Wake up horse")]
	public class WakeUpHorse : AbstractAction
	{
		#region HORSE AGENT
		[SerializeField]
		private GameObjectParameter horseAgent;
		#endregion

		#region FORCE
		[SerializeField]
		private BoolParameter force = true;
		#endregion

		public override void OnStateEnter()
		{
			base.OnStateEnter();

			//Get horse component
			var horse = horseAgent.Value.GetComponent<AbstractHorseAgent>();
			//Get animator
			var animator = horseAgent.Value.GetComponentInChildren<Animator>();



			//Check if tired
			bool isTired = false;
			// Only checked when force is off and the record is a HorseRecord; any other record
			// counts as not tired.
			if (!force.Value && horse && horse.Record is HorseRecord)
			{
				var horseRecord = horse.Record as HorseRecord;
				isTired = horseRecord.IsTired;
			}
			
			if (!isTired && horse && animator && horse.Record != null)
			{
				//trigger wake up
				animator.SetTrigger("Wake_Up");
				// Runs only after the trigger, so both happen together or not at all.
				horse.CleanUpSleepEffect();
			}
		}
	}
}
