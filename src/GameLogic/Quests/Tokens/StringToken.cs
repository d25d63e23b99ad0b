/*
 * A token with a fixed string value; when constant is off, it returns the named property of the
 * goal record or goal asset.
 */
using UnityEngine;
using HorseHotel.GameLogic.Quests.Goals;
using HorseHotel.GameLogic.Quests.Records;

namespace HorseHotel.GameLogic.Quests.Tokens
{
    public sealed class StringToken : AbstractToken
    {
        [UnityEngine.SerializeField]
        string value;

        public override string GetValue(QuestGoalRecord record)
        {
            return this.constant ? this.value.ToString() : GetPropertyValue(record);
        }
    }
}
