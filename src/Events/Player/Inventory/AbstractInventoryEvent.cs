/*
 * Base for inventory events; it inherits the player and the change-type flags of PlayerRecordEvent
 * and adds no state.
 */
using elbeRo.Database;
using elbeRo.EventSystems.Events;
using HorseHotel.Database;
using HorseHotel.GameLogic.Player;
using UnityEngine;

namespace HorseHotel.Events.Player.Inventory {

	public abstract class AbstractInventoryEvent : PlayerRecordEvent {
		public AbstractInventoryEvent()
		{
		}
	}
	
}
