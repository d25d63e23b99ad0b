/*
 * Pooled player event that also records which parts of the player record changed, as combinable
 * flags; both the player and the flags are cleared on return to the pool.
 */
using elbeRo.EventSystems.Events;
using System;

namespace HorseHotel.Events.Player
{
    public class PlayerRecordEvent : AbstractPlayerEvent
    {
        public RecordChangeType Type { get; set; }

        public override void OnReturnedToPool()
        {
            base.OnReturnedToPool();

            this.Type = default(RecordChangeType);
        }

        /// <summary>
        /// Flag values are powers of two so they combine, e.g. Credits | Inventory is 5; the pool
        /// reset's default of 0 sets none of them.
        /// </summary>
        [Flags]
        public enum RecordChangeType
        {
            Credits = 0x0001,
            Days = 0x0002,
            Inventory = 0x0004,
        }
    }
}
