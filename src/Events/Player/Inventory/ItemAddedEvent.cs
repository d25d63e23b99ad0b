/*
 * Pooled event naming the item record added to a player's inventory; the item is cleared before
 * the base resets the player and the change type.
 */
using elbeRo.Database;
using elbeRo.EventSystems.Events;
using HorseHotel.Database;
using HorseHotel.GameLogic.Items;
using HorseHotel.GameLogic.Player;
using UnityEngine;

namespace HorseHotel.Events.Player.Inventory {

	public sealed class ItemAddedEvent : AbstractInventoryEvent {
		public ItemAddedEvent()
		{
		}

		public ItemRecord Item { get; set; }

		public override void OnReturnedToPool()
		{
			this.Item = null;

			base.OnReturnedToPool();
		}
	}
	
}
