/*
 * Quest goal naming a single item and handing progress matching to a TreatGoalController; like the
 * other goals, its record is a plain QuestGoalRecord built without using the cycles argument.
 */
using HorseHotel.GameLogic.Items;
using HorseHotel.GameLogic.Quests.Controller;
using HorseHotel.GameLogic.Quests.Records;
using elbeRo.AssetVerifier.Attributes;
using UnityEngine;

namespace HorseHotel.GameLogic.Quests.Goals;

[AddComponentMenu("Treat")]
public sealed class TreatGoal : AbstractQuestGoal
{
  [SerializeField]
  [VerifyNotNull]
  private ItemSettings item;

  public ItemSettings Item
  {
    get
    {
      return this.item;
    }
  }

  public override IQuestGoalController CreateController(
    QuestRecord questRecord,
    QuestGoalRecord record)
  {
    return new TreatGoalController(questRecord, this, record);
  }

  public override QuestGoalRecord CreateRecord(QuestRecord questRecord, int cycles = 0)
  {
    return new QuestGoalRecord(questRecord, this);
  }
}
