/*
 * Pooled horse event for a satisfaction change, adding nothing to the horse reference of its base.
 */
using elbeRo.Database;
using elbeRo.EventSystems.Events;
using HorseHotel.Database;
using HorseHotel.GameLogic.Horses;
using UnityEngine;

namespace HorseHotel.Events.Horses {

	public sealed class SatisfactionChangedEvent : AbstractHorseEvent {
		public SatisfactionChangedEvent()
		{
		}
	}
}
