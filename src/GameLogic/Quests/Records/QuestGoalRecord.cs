/*
 * Saved progress for one goal of one quest, serialized both by Unity and as a data contract. It
 * stores the goal's asset id and a reference to its quest, and derives the target value from the
 * goal settings scaled by the quest's repeat cycles; progress is clamped to that target.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using HorseHotel.Database;
using HorseHotel.GameLogic.Quests.Goals;
using elbeRo.Serialization;
using UnityEngine;

#nullable disable
namespace HorseHotel.GameLogic.Quests.Records;

[Serializable]
[DataContract]
public class QuestGoalRecord : SerializedUnique
{
  [SerializeField]
  [DataMember]
  private string assetId;
  [SerializeField]
  [DataMember]
  private int progress;
  [SerializeField]
  [DataMember]
  private QuestRecordRef quest = new QuestRecordRef();

  public QuestGoalRecord(QuestRecord quest, AbstractQuestGoal goal)
  {
    this.assetId = goal.Id;
    this.Quest = quest;
  }

  [IgnoreDataMember]
  public string AssetId
  {
    get
    {
      return this.assetId;
    }
  }

  [IgnoreDataMember]
  public QuestRecord Quest
  {
    get
    {
      return this.quest.Record;
    }
    set
    {
      this.quest.Record = value;
    }
  }

  [IgnoreDataMember]
  public int Progress
  {
    get
    {
      return this.progress;
    }
  }

  [IgnoreDataMember]
  public int Value
  {
    get
    {
      AbstractQuestGoal goal;
      if (!this.Quest.Settings.TryGetQuestGoal(this.assetId, out goal))
        return 0;
      float scaledValue = goal.Value;
      int cycles = this.Quest.Cycles;
      // The multiplier applies once per cycle, and only for repeating quests: goal value 3,
      // multiplier 2 and 2 cycles give 12, then the result is rounded to the nearest int.
      while (this.Quest.Settings.Repeat && --cycles >= 0)
        scaledValue *= this.Quest.Settings.Multiplier;
      return Mathf.RoundToInt(scaledValue);
    }
  }

  public bool GetIsFinished() => this.progress >= this.Value;

  public bool ReportProgress(int progress)
  {
    // Negative reports lower progress but never below 0.
    this.progress = Mathf.Clamp(this.progress + progress, 0, this.Value);
    return true;
  }

  [Conditional("DEVELOPER_CONSOLE")]
  public void Restart() => this.progress = 0;

  [Conditional("DEVELOPER_CONSOLE")]
  public void Succeed() => this.progress = this.Value;
}
