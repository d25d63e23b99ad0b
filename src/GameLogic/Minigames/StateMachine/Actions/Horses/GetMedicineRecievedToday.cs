/*
 * On state entry, copies the horse record's RecievedMedicineToday flag into the result; a value
 * that is not a HorseRecord leaves it unchanged.
 */
using elbeRo.StateMachine.Parameters;
using UnityEngine;
using HorseHotel.GameLogic.Horses;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Actions.Horses
{
	[AddComponentMenu("HorseHotel/Horses/Get medicine recieved today")]
	public sealed class GetMedicineRecievedToday : AbstractAction
	{
		#region HORSE
		[SerializeField]
		private InstanceParameter horse;
		#endregion

		#region RESULT MEDICINE RECIEVED
		[SerializeField]
		private BoolParameter resultMedicineRecieved;
		#endregion

		public override void OnStateEnter()
		{
			base.OnStateEnter();

			var horseRecord = horse.Value as HorseRecord;
			if (horseRecord != null)
			{
				resultMedicineRecieved.Value = horseRecord.RecievedMedicineToday;
			}
		}
	}
}
