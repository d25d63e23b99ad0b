/*
 * Writes how many horse slots the local player still has free into an int parameter: available
 * slots minus active horses, clamped to the range from 0 to the slot count.
 */
using elbeRo.StateMachine.Parameters;
using UnityEngine;
using HorseHotel.GameLogic.Player;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Actions.Missions
{
    [AddComponentMenu("HorseHotel/Missions/Get Free Horse Slot count")]
    public sealed class GetFreeHorseSlotCount : AbstractAction
    {
        // -------------------------------------------
        // Serialized Parameters
        // -------------------------------------------
        [SerializeField]
        private IntParameter result;

        // -------------------------------------------
        // State
        // -------------------------------------------
        public override void OnStateEnter()
        {
            base.OnStateEnter();
            var availableHorseSlots = LocalPlayer.Instance.AvailableHorseSlots;
            var activeHorseCount = LocalPlayer.Instance.ActiveHorsesCount;
            // Example: 5 slots and 3 active horses give 2; 5 slots and 7 active horses give -2,
            // which the clamp raises to 0.
            result.Value = Mathf.Clamp(availableHorseSlots - activeHorseCount, 0, availableHorseSlots);
        }
    }
}
