/*
 * Compares the local player's recorded day count with a configured threshold using the chosen
 * comparer; with the default GreaterOrEqual and days set to 3, it holds from day 3 on.
 */
using HorseHotel.GameLogic.Player;
using elbeRo.StateMachine;
using UnityEngine;

namespace HorseHotel.GameLogic.Shared.StateMachine.Conditions.Player
{
    [AddComponentMenu("HorseHotel/Shared/Player/Number of Days Played")]
    public sealed class NumDaysPlayed : AbstractSharedCondition
    {
        [SerializeField] private float days;
        [SerializeField] private Comparer comparer =  Comparer.GreaterOrEqual;
        
        public override bool Validate()
        {
            return StateMachineUtils.CompareFloat(LocalPlayer.Instance.Record.Days, days, comparer);
        }
        
    }
}
