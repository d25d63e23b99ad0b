/*
 * Matches minigame progress against a minigame goal. The goal can restrict which minigame counts
 * through its Minigame settings and which horses count through its HorseType flags. Progress that
 * lacks a "horse" value passes the horse check.
 */
#region

using HorseHotel.GameLogic.Horses;
using HorseHotel.GameLogic.Minigames.StateMachine;
using HorseHotel.GameLogic.Quests.Controller;
using HorseHotel.GameLogic.Quests.Records;
using UnityEngine;

#endregion

namespace HorseHotel.GameLogic.Quests.Goals
{
	public class MinigameGoalController : AbstractQuestGoalController<QuestGoalRecord, MinigameGoal>
	{
		#region public methods

		public MinigameGoalController(QuestRecord questRecord, MinigameGoal questGoal, QuestGoalRecord questGoalRecord)
		        : base(questRecord, questGoal, questGoalRecord)
		{ }

		public override bool CheckProgressEvent(QuestProgress progress)
		{
			bool result = base.CheckProgressEvent(progress);
			if (result)
			{
				MinigameRuntime minigameRuntime;
				progress.TryGetValue("runtime", out minigameRuntime);
				if (minigameRuntime)
				{
					// With no minigame set on the goal, any run counts. Otherwise the run's
					// settings Id must equal the goal's minigame Id.
					result &= questGoal.Minigame == null || minigameRuntime.MinigameSettingsInstance.Id.Equals(questGoal.Minigame.Id);
				}
				else
				{
					// Progress without a runtime can only satisfy goals that name no minigame.
					result &= questGoal.Minigame == null;
				}

				HorseRecord horseRecord;
				progress.TryGetValue("horse", out horseRecord);
				if (horseRecord)
				{
					// At least one horse flag has to overlap: goal flags 6 and a horse of type 4
					// give 4 and pass, while a horse of type 1 gives 0 and fails.
					result &= (questGoal.HorseType & horseRecord.Settings.HorseType) != 0;
					Debug.Log("The horse type " + horseRecord.Settings.HorseType + " applies for this goal " + Record.Quest.GetLocalizedDescription());
				}
			}

			return result;
		}

		#endregion
	}
}
