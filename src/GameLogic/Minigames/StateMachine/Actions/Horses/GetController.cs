/*
 * On state entry, stores the horse's HorseController in the result parameter; without one the
 * result keeps its old value.
 */
using elbeRo.StateMachine.Parameters;
using UnityEngine;
using HorseHotel.GameLogic.Horses;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Actions.Horses
{
	[AddComponentMenu("HorseHotel/Horses/Get Controller")]
	public sealed class GetController : AbstractHorseAction
	{
		#region RESULT CONTROLLER
		[SerializeField]
		private InstanceParameter result;
		#endregion

		public override void OnStateEnter()
		{
			base.OnStateEnter();

			var horseController = HorseController;
			if (horseController)
			{
				result.Value = horseController;
			}
		}
	}
}
