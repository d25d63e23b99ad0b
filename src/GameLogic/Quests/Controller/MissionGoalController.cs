/*
 * Matches mission progress, as reported by PlayerRecord.AddMission and RemoveMission, against a
 * mission goal using the "trigger" parameter.
 */
#region

using HorseHotel.GameLogic.Missions;
using HorseHotel.GameLogic.Quests.Goals;
using HorseHotel.GameLogic.Quests.Records;
using elbeRo.Attributes;

#endregion

namespace HorseHotel.GameLogic.Quests.Controller
{
	public class MissionGoalController : AbstractQuestGoalController<QuestGoalRecord, MissionGoal>
	{
		#region public methods

		public MissionGoalController(QuestRecord questRecord, MissionGoal questGoal, QuestGoalRecord questGoalRecord)
		        : base(questRecord, questGoal, questGoalRecord)
		{ }

		public override bool CheckProgressEvent(QuestProgress progress)
		{
			bool result = base.CheckProgressEvent(progress);
			if (result)
			{
				MissionRecord missionRecord;
				progress.TryGetValue("record", out missionRecord);

				string trigger;
				// && binds tighter than ||, so a goal with an empty Trigger matches any mission
				// progress. Otherwise the progress trigger must equal it: "finish" satisfies only
				// goals whose Trigger is "finish".
				result = progress.TryGetValue("trigger", out trigger) && trigger.Equals(questGoal.Trigger) || string.IsNullOrEmpty(questGoal.Trigger);
			}

			return result;
		}

		#endregion
	}
}
