/*
 * Quest goal keyed to player-level events chosen from TriggerType, such as credit changes, mission
 * rewards, daily spins or day cycles; PlayerGoalController does the matching.
 */
using HorseHotel.GameLogic.Quests.Controller;
using HorseHotel.GameLogic.Quests.Records;
using UnityEngine;

namespace HorseHotel.GameLogic.Quests.Goals;

[AddComponentMenu("Player")]
public sealed class PlayerGoal : AbstractQuestGoal
{
  [SerializeField]
  private PlayerGoal.TriggerType trigger;

  public PlayerGoal.TriggerType Trigger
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
    return new PlayerGoalController(questRecord, this, record);
  }

  public override QuestGoalRecord CreateRecord(QuestRecord questRecord, int cycles = 0)
  {
    return new QuestGoalRecord(questRecord, this);
  }

  /// <summary>
  /// Unity stores enum fields as their integer values, so reordering these members changes which
  /// trigger existing assets refer to.
  /// </summary>
  public enum TriggerType
  {
    AddCredits,
    RemoveCredits,
    MissionReward,
    DailySpin,
    DayCycle,
  }
}
