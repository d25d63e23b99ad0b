/*
 * Matches treat progress when the "record" item's settings are exactly the goal's Item, compared
 * with ==.
 */
#region

using HorseHotel.GameLogic.Items;
using HorseHotel.GameLogic.Quests.Controller;
using HorseHotel.GameLogic.Quests.Records;

#endregion

namespace HorseHotel.GameLogic.Quests.Goals
{
	public class TreatGoalController : AbstractQuestGoalController<QuestGoalRecord, TreatGoal>
    {
		#region public methods

		public TreatGoalController(QuestRecord questRecord, TreatGoal questGoal, QuestGoalRecord questGoalRecord)
		        : base(questRecord, questGoal, questGoalRecord)
		{ }

		public override bool CheckProgressEvent(QuestProgress progress)
		{
			bool result = base.CheckProgressEvent(progress);
			if (result)
			{
				ItemRecord itemRecord;
				progress.TryGetValue("record", out itemRecord);

				// Assigning instead of using &= is equivalent here because result is true at this
				// point. A "record" that converts to false fails the goal.
				result = itemRecord && questGoal.Item == itemRecord.ItemSettings;
			}

			return result;
		}

		#endregion
	}
}
