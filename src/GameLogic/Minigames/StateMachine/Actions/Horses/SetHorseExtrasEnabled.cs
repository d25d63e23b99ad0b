/*
 * On state entry, sets the gear and rider visibility flags on the HorseAgent found on the given
 * GameObject.
 */
using HorseHotel.GameLogic.Horses;
using elbeRo.StateMachine.Parameters;
using UnityEngine;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Actions.Horses
{
	[AddComponentMenu("HorseHotel/Horses/Set Extras Enabled")]
	public sealed class SetHorseExtrasEnabled : AbstractAction
	{
		#region HORSE
		[SerializeField]
		private GameObjectParameter horse;
		#endregion

		#region ENABLE GEAR
		[SerializeField]
		private BoolParameter enableGear;
		#endregion

		#region ENABLE RIDER
		[SerializeField]
		private BoolParameter enableRider;
		#endregion

		public override void OnStateEnter()
		{
			base.OnStateEnter();

			// The parameter is a GameObject, not a record; a missing HorseAgent component skips
			// both flags.
			var horseAgent = horse.Value.GetComponent<HorseAgent>();
			if (horseAgent != null)
			{
				horseAgent.GearEnabled = enableGear.Value;
				horseAgent.RiderEnabled = enableRider.Value;
			}
		}
	}
}
