/*
 * On state entry, unlocks the listed horse settings in the local player's record by passing the
 * whole array in one call.
 */
using UnityEngine;
using HorseHotel.GameLogic.Horses;
using HorseHotel.GameLogic.Player;

namespace HorseHotel.GameLogic.Shared.StateMachine.Actions.Horses
{
    [AddComponentMenu("HorseHotel/Shared/Horses/Unlock Variation")]
    public sealed class UnlockHorseVariation : AbstractSharedAction
    {
        [SerializeField]
        private HorseSettings[] horses; 

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            var player = LocalPlayer.Instance;
            player.Record.UnlockHorses(horses);
        }
    }
}
