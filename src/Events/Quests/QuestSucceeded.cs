/*
 * Pooled quest event for a succeeded quest, carrying only the quest from its base.
 */
using elbeRo.Database;
using elbeRo.EventSystems.Events;
using HorseHotel.Database;
using HorseHotel.GameLogic.Quests.Records;
using UnityEngine;

namespace HorseHotel.Events.Quests {

	public sealed class QuestSucceeded : AbstractQuestEvent {
		public QuestSucceeded()
		{
		}
	}
	
}
