/*
 * On state entry, writes the flag parameter to the horse record's RecievedMedicineToday; a value
 * that is not a HorseRecord is ignored.
 */
using elbeRo.StateMachine.Parameters;
using UnityEngine;
using HorseHotel.GameLogic.Horses;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Actions.Horses
{
	[AddComponentMenu("HorseHotel/Horses/Set medicine recieved today")]
	public sealed class SetMedicineRecievedToday : AbstractAction
	{
		#region HORSE
		[SerializeField]
		private InstanceParameter horse;
		#endregion

		#region MEDICINE RECIEVED
		[SerializeField]
		private BoolParameter medicineRecieved;
		#endregion

		public override void OnStateEnter()
		{
			base.OnStateEnter();

			var horseRecord = horse.Value as HorseRecord;
			if (horseRecord != null)
			{
				horseRecord.RecievedMedicineToday = medicineRecieved.Value;
			}
		}
	}
}
