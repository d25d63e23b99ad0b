/*
 * Quest goal that holds a list of item settings and pairs itself with a CollectibleGoalController
 * for progress checks; its saved state is a plain QuestGoalRecord.
 */
using System.Collections.Generic;
using HorseHotel.GameLogic.Items;
using HorseHotel.GameLogic.Quests.Controller;
using HorseHotel.GameLogic.Quests.Records;
using elbeRo.AssetVerifier.Attributes;
using UnityEngine;

namespace HorseHotel.GameLogic.Quests.Goals;

[AddComponentMenu("Collectible")]
public sealed class CollectibleGoal : AbstractQuestGoal
{
  [SerializeField]
  [VerifyContiguous]
  private List<ItemSettings> items;

  public List<ItemSettings> Items
  {
    get
    {
      return this.items;
    }
  }

  public override IQuestGoalController CreateController(
    QuestRecord questRecord,
    QuestGoalRecord record)
  {
    return new CollectibleGoalController(questRecord, this, record);
  }

  /// <summary>
  /// The cycles argument goes unused here; repeat scaling happens later, when the record computes
  /// its target value from the quest's cycle count.
  /// </summary>
  public override QuestGoalRecord CreateRecord(QuestRecord questRecord, int cycles = 0)
  {
    return new QuestGoalRecord(questRecord, this);
  }
}
