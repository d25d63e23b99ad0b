/*
 * A token with a fixed integer value; when the inherited constant flag is off, it returns the
 * named goal property instead.
 */
using UnityEngine;
using HorseHotel.GameLogic.Quests.Goals;
using HorseHotel.GameLogic.Quests.Records;

namespace HorseHotel.GameLogic.Quests.Tokens
{
    public sealed class IntToken : AbstractToken
    {
        [UnityEngine.SerializeField]
        int value;

        public override string GetValue(QuestGoalRecord record)
        {
            return this.constant ? this.value.ToString() : GetPropertyValue(record);
        }
    }
}
