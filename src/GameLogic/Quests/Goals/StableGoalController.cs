/*
 * Matches stable progress against a stable goal by its string "trigger". A goal with an empty
 * Trigger accepts any stable progress that passes the goal-type test.
 */
#region

using HorseHotel.GameLogic.Quests.Controller;
using HorseHotel.GameLogic.Quests.Records;

#endregion

namespace HorseHotel.GameLogic.Quests.Goals
{
    public class StableGoalController : AbstractQuestGoalController<QuestGoalRecord, StableGoal>
    {
        #region public methods

        public StableGoalController(QuestRecord questRecord, StableGoal questGoal, QuestGoalRecord questGoalRecord)
            : base(questRecord, questGoal, questGoalRecord)
        {}

        public override bool CheckProgressEvent(QuestProgress progress)
        {
            bool result = base.CheckProgressEvent(progress);
            // result is already true here, so the &= reduces to (found && equal) || goal trigger
            // empty.
            if (result) { result &= progress.TryGetValue("trigger", out string trigger) && trigger.Equals(questGoal.Trigger) || string.IsNullOrEmpty(questGoal.Trigger); }

            return result;
        }

        #endregion
    }
}
