/*
 * Matches player-related progress when the goal type fits and the "trigger" value, read as a
 * PlayerGoal.TriggerType, equals the goal's Trigger.
 */
#region

using HorseHotel.GameLogic.Quests.Goals;
using HorseHotel.GameLogic.Quests.Records;

#endregion

namespace HorseHotel.GameLogic.Quests.Controller
{
	public class PlayerGoalController : AbstractQuestGoalController<QuestGoalRecord, PlayerGoal>
	{
		#region public methods

		public PlayerGoalController(QuestRecord questRecord, PlayerGoal questGoal, QuestGoalRecord questGoalRecord)
            : base(questRecord, questGoal, questGoalRecord) {}

		public override bool CheckProgressEvent(QuestProgress progress)
		{
			bool result = base.CheckProgressEvent(progress);
			if (result)
			{
                PlayerGoal.TriggerType trigger;
				progress.TryGetValue("trigger", out trigger);
                // Unlike the string-trigger controllers, this has no empty-trigger wildcard: every
                // goal needs an exact enum match.
                result &= trigger == questGoal.Trigger;
			}

			return result;
		}

		#endregion
	}
}
