/*
 * Compares the local player's collected-item count with a configured number; with the default
 * GreaterOrEqual and 1, the condition holds once the count reaches 1.
 */
using HorseHotel.GameLogic.Player;
using elbeRo.StateMachine;
using UnityEngine;

namespace HorseHotel.GameLogic.Shared.StateMachine.Conditions.Player
{
    [AddComponentMenu("HorseHotel/Shared/Player/Number of Items Collected")]
    public sealed class NumItemsPicked : AbstractSharedCondition
    {
        [SerializeField] private int items = 1;
        [SerializeField] private Comparer comparer =  Comparer.GreaterOrEqual;
        
        public override bool Validate()
        {
            return StateMachineUtils.CompareFloat(LocalPlayer.Instance.Record.NumCollectedItems, items, comparer);
        }
    }
}
