/*
 * On state entry, calls React on the horse's controller when the record and its controller are
 * both set.
 */
using UnityEngine;
using HorseHotel.GameLogic.Horses;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Actions.Horses
{
	[AddComponentMenu("HorseHotel/Horses/React")]
	public sealed class React : AbstractHorseAction
	{
		public override void OnStateEnter()
		{
			base.OnStateEnter();

			HorseRecord horseRecord = HorseRecord;
			if (horseRecord && horseRecord.HorseController)
			{
				horseRecord.HorseController.React();
			}
		}
	}
}
