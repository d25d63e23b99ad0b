/*
 * Event sent when a ParcelRecord's unlock flag changes; returning it to the pool clears Record, so
 * a reused instance never carries an old record.
 */
using elbeRo.EventSystems.Events;

namespace HorseHotel.GameLogic.World.Paddock
{
    public class ParcelUnlockEvent : GameEvent
    {

        public ParcelRecord Record
        {
            get;
            set;
        }

        public override void OnReturnedToPool()
        {
            base.OnReturnedToPool();
            this.Record = null;
        }
    }
}
