/*
 * Pooled player event for shutdown, carrying only the player from its base.
 */
using elbeRo.Database;
using elbeRo.EventSystems.Events;
using HorseHotel.Database;
using HorseHotel.GameLogic.Player;
using UnityEngine;

namespace HorseHotel.Events.Player {

	public sealed class PlayerShutdownEvent : AbstractPlayerEvent {
		public PlayerShutdownEvent()
		{
		}
	}
	
}
