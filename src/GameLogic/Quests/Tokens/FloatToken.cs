/*
 * A token with a fixed float value, printed by ToString under the current culture; when constant
 * is off, it returns the named goal property instead.
 */
using UnityEngine;
using HorseHotel.GameLogic.Quests.Goals;
using HorseHotel.GameLogic.Quests.Records;

namespace HorseHotel.GameLogic.Quests.Tokens
{
    public sealed class FloatToken : AbstractToken
    {
        [UnityEngine.SerializeField]
        float value;

        public override string GetValue(QuestGoalRecord record)
        {
            return this.constant ? this.value.ToString() : GetPropertyValue(record);
        }
    }
}
