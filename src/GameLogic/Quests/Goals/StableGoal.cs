/*
 * Quest goal keyed to stable care actions, with trigger food, water or clean picked in the
 * inspector and defaulting to food; StableGoalController decides which reported progress counts
 * toward it.
 */
using HorseHotel.GameLogic.Quests.Controller;
using HorseHotel.GameLogic.Quests.Records;
using elbeRo.Attributes;
using UnityEngine;

namespace HorseHotel.GameLogic.Quests.Goals;

[AddComponentMenu("Stable")]
public sealed class StableGoal : AbstractQuestGoal
{
  [SerializeField]
  [StringPopup(new string[] {"food", "water", "clean"})]
  private string trigger = "food";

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
    return new StableGoalController(questRecord, this, record);
  }

  public override QuestGoalRecord CreateRecord(QuestRecord questRecord, int cycles = 0)
  {
    return new QuestGoalRecord(questRecord, this);
  }
}
