/*
 * Base for pooled minigame events carrying the minigame's settings, which are cleared when the
 * event returns to the pool.
 */
using elbeRo.EventSystems.Events;
using HorseHotel.GameLogic.Minigames;

namespace HorseHotel.Events.Minigame
{
    public abstract class AbstractMinigameEvent : GameEvent
    {
        public MinigameSettings Minigame { get; set; }

        public override void OnReturnedToPool()
        {
            base.OnReturnedToPool();

            this.Minigame = null;
        }
    }
}
