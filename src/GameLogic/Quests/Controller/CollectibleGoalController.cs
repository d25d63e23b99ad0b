/*
 * Matches collectible-pickup progress against a collectible goal. After the goal-type test, an
 * empty Items list accepts any pickup. Otherwise the progress's "itemRecord" must convert to true
 * and carry item settings that are listed in the goal.
 */
#region

using HorseHotel.GameLogic.Quests.Goals;
using HorseHotel.GameLogic.Quests.Records;
using HorseHotel.GameLogic.World;
using UnityEngine;

#endregion

namespace HorseHotel.GameLogic.Quests.Controller
{
	public class CollectibleGoalController : AbstractQuestGoalController<QuestGoalRecord, CollectibleGoal>
	{
		#region public methods

		public CollectibleGoalController(QuestRecord questRecord, CollectibleGoal questGoal, QuestGoalRecord questGoalRecord)
		        : base(questRecord, questGoal, questGoalRecord)
		{ }

		public override bool CheckProgressEvent(QuestProgress progress)
		{
			bool result = base.CheckProgressEvent(progress);
			if (result)
			{
				CollectibleRecord itemRecord;
				progress.TryGetValue("itemRecord", out itemRecord);
                // For example, a goal listing two item settings rejects a pickup whose item
                // settings are neither of them.
                result &= questGoal.Items.Count == 0 || itemRecord && questGoal.Items.Contains(itemRecord.ItemRecord.ItemSettings);
			}

			return result;
		}

		#endregion
	}
}
