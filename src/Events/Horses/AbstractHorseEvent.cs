/*
 * Base for pooled events about one horse; returning to the pool clears the HorseRecord so a reused
 * event starts without the previous horse.
 */
using elbeRo.Database;
using elbeRo.EventSystems.Events;
using HorseHotel.Database;
using HorseHotel.GameLogic.Horses;
using UnityEngine;

namespace HorseHotel.Events.Horses {

	public abstract class AbstractHorseEvent : GameEvent
	{
		public HorseRecord Horse { get; set; }

		public override void OnReturnedToPool()
		{
			base.OnReturnedToPool();

			this.Horse = null;
		}
	}
	
}
