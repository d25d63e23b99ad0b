/*
 * On state entry, makes the horse's controller drop either a random item or the configured one.
 * Nothing happens when the horse has no HorseController.
 */
using elbeRo.Attributes;
using UnityEngine;
using HorseHotel.GameLogic.Horses;
using HorseHotel.GameLogic.Items;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Actions.Horses
{
	[AddComponentMenu("HorseHotel/Horses/Drop Item")]
	public sealed class DropItem : AbstractHorseAction
	{
		#region USE RANDOM ITEM
		[SerializeField]
		#endregion
		private bool useRandomItem = true;

		#region ITEM
		[SerializeField]
		[HideIf("useRandomItem", true)]
		private ItemSettings item;
		#endregion

		public override void OnStateEnter()
		{
			base.OnStateEnter();

			var horseController = HorseController;
			if (horseController)
			{
				if (useRandomItem)
				{
					horseController.DropRandomItem();
				}
				else
				{
					horseController.DropItem(item);
				}
			}
		}
	}
}
