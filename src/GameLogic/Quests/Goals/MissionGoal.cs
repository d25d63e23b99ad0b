/*
 * Quest goal keyed to a mission event whose trigger string is picked in the inspector from accept,
 * deny or finish, defaulting to finish; MissionGoalController decides which reports match it.
 */
using HorseHotel.GameLogic.Quests.Controller;
using HorseHotel.GameLogic.Quests.Records;
using elbeRo.Attributes;
using UnityEngine;

namespace HorseHotel.GameLogic.Quests.Goals;

[AddComponentMenu("Mission")]
public sealed class MissionGoal : AbstractQuestGoal
{
  [SerializeField]
  [StringPopup(new string[] {"accept", "deny", "finish"})]
  private string trigger = "finish";

  public string Trigger
  {
    get
    {
      return this.trigger;
    }
  }

  public override IQuestGoalController CreateController(
    QuestRecord questRecord,
    QuestGoalRecord record)
  {
    return new MissionGoalController(questRecord, this, record);
  }

  public override QuestGoalRecord CreateRecord(QuestRecord questRecord, int cycles = 0)
  {
    return new QuestGoalRecord(questRecord, this);
  }
}
