/*
 * Pooled minigame event describing one dressage trick step: the trick, a count, and whether it
 * started, succeeded, failed or finished.
 */
using elbeRo.Database;
using elbeRo.EventSystems.Events;
using HorseHotel.Database;
using HorseHotel.GameLogic.Minigames;
using HorseHotel.GameLogic.Minigames.Dressage;

namespace HorseHotel.Events.Minigame {

	public class DressageTrickEvent : AbstractMinigameEvent {
		public DressageTrickEvent()
		{
		}

		public DressageTrickSettings Trick { get; set; }

		public int TrickCount { get; set; }

		public DressageTrickEventType EventType { get; set; }

		/// <summary>
		/// Clears the count and trick after the base has cleared the minigame, so a reused event
		/// starts at zero.
		/// </summary>
		public override void OnReturnedToPool()
		{
			base.OnReturnedToPool();

			this.TrickCount = 0;

			this.Trick = null;
		}

		public enum DressageTrickEventType
		{
			Start,
			Success,
			Fail,
			Finished,
		}
	}
	
}
