/*
 * On state entry, copies the horse record's IsRightMane flag into the result parameter when a
 * HorseController exists.
 */
using elbeRo.StateMachine.Parameters;
using UnityEngine;
using HorseHotel.GameLogic.Horses;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Actions.Horses
{
	[AddComponentMenu("HorseHotel/Horses/Get Horse Mane Side")]
	public sealed class GetHorseManeSide : AbstractHorseAction
	{
		#region RESULT IS RIGHT MANE
		[SerializeField]
		private BoolParameter isRightMane;
		#endregion

		public override void OnStateEnter()
		{
			base.OnStateEnter();

			if (HorseController != null)
			{
				isRightMane.Value = HorseController.HorseRecord.IsRightMane;
			}
		}
	}
}
