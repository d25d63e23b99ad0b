/*
 * On state entry, sets whether the horse's controller can be interacted with, when the horse has a
 * HorseController.
 */
using elbeRo.StateMachine.Parameters;
using UnityEngine;
using HorseHotel.GameLogic.Horses;
using HorseHotel.GameLogic.World.Tutorial.Actions;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Actions.Horses
{
	[AddComponentMenu("HorseHotel/Horses/Set Is Interactable")]
	public sealed class SetIsInteractable : AbstractHorseAction, ITutorialStateMachineAction
	{
		#region INTERACTABLE
		[SerializeField]
		private BoolParameter interactable = true;
		#endregion

		public override void OnStateEnter()
		{
			base.OnStateEnter();

			var horseController = HorseController;
			if (HorseController)
			{
				horseController.IsInteractable = interactable.Value;
			}
		}
	}
}
