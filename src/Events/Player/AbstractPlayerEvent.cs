/*
 * Base for pooled events about a player, holding an IPlayer that is cleared on return to the pool
 * so no stale player carries over.
 */
using elbeRo.Database;
using elbeRo.EventSystems.Events;
using HorseHotel.Database;
using HorseHotel.GameLogic.Player;
using UnityEngine;

namespace HorseHotel.Events.Player {

	public abstract class AbstractPlayerEvent : GameEvent
	{
		public IPlayer Player { get; set; }

		public override void OnReturnedToPool()
		{
			base.OnReturnedToPool();

			this.Player = null;
		}
	}
	
}
