/*
 * Controls a parcel goal. On creation it aligns stored progress with the current parcel unlocks,
 * then accepts progress whose "trigger" matches the goal's Trigger, with an empty goal trigger
 * matching everything.
 */
#region

using HorseHotel.GameLogic.Player;
using HorseHotel.GameLogic.Quests.Goals;
using HorseHotel.GameLogic.Quests.Records;
using HorseHotel.GameLogic.World.Paddock;
using elbeRo.Attributes;
using elbeRo.Database;
using elbeRo.EventSystems.Events;

#endregion

namespace HorseHotel.GameLogic.Quests.Controller
{
	public class PaddockElementGoalController : AbstractQuestGoalController<QuestGoalRecord, ParcelGoal>
	{
		#region public methods

		public PaddockElementGoalController(QuestRecord questRecord, ParcelGoal questGoal, QuestGoalRecord questGoalRecord)
		        : base(questRecord, questGoal, questGoalRecord)
		{
            // Requires LocalPlayer.Instance.Record to exist. Progress is set to one less than the
            // number of unlocked parcels by reporting the difference. For example, 4 unlocked
            // parcels and progress 1 report 2. Progress of 3 reports nothing, and progress of 5
            // reports -2.
            int unlocks = LocalPlayer.Instance.Record.Parcels.CountAll((ParcelRecord p) => p.IsUnlocked) - 1;
            if (questGoalRecord.Progress != unlocks)
            {
                questGoalRecord.ReportProgress(unlocks - questGoalRecord.Progress);
            }
        }

		public override bool CheckProgressEvent(QuestProgress progress)
		{
			bool result = base.CheckProgressEvent(progress);
			if (result)
			{
				string trigger;
				// The condition parses as (found && equal) || goal trigger empty, the same way as
				// in MissionGoalController.
				result = progress.TryGetValue("trigger", out trigger) && trigger.Equals(questGoal.Trigger) || string.IsNullOrEmpty(questGoal.Trigger);
			}

			return result;
		}

		#endregion

	}
}
