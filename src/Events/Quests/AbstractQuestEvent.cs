/*
 * Base for pooled quest events carrying the QuestRecord involved, which is cleared when the event
 * returns to the pool.
 */
using elbeRo.EventSystems.Events;
using HorseHotel.GameLogic.Quests.Records;

namespace HorseHotel.Events.Quests
{
    public abstract class AbstractQuestEvent : GameEvent
    {
        public QuestRecord Quest { get; set; }

        public override void OnReturnedToPool()
        {
            base.OnReturnedToPool();

            this.Quest = null;
        }
    }
}
