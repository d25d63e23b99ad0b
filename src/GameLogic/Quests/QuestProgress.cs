/*
 * Pooled message describing one progress report: the goal type it targets, an amount, and named
 * parameters that goal controllers read back. Create takes an instance from the pool and resets
 * it, and OnReturnedToPool clears it once QuestManager hands it back.
 */
using System;
using System.Collections.Generic;
using HorseHotel.GameLogic.Quests.Goals;
using elbeRo.Pooling;

#nullable disable
namespace HorseHotel.GameLogic.Quests;

public class QuestProgress : IPoolObject
{
  private Type goalType;
  private int progress;
  private Dictionary<string, object> parameters = new Dictionary<string, object>();

  public Type GoalType
  {
    get
    {
      return this.goalType;
    }
  }

  public int Progress
  {
    get
    {
      return this.progress;
    }
  }

  public bool TryGetValue<T>(string key, out T value)
  {
    value = default (T);
    object obj;
    if (!this.parameters.TryGetValue(key, out obj))
      return false;
    // A stored value of another type makes this cast throw.
    value = (T) obj;
    return true;
  }

  public QuestProgress AddParameter(string key, object value)
  {
    // Dictionary.Add throws if the key was already added to this report.
    this.parameters.Add(key, value);
    return this;
  }

  public void OnReturnedToPool()
  {
    this.goalType = null;
    this.parameters.Clear();
    this.progress = 0;
  }

  public static QuestProgress Create<T>(int progress) where T : AbstractQuestGoal
  {
    QuestProgress instance = ObjectPoolManager.CreateObject<QuestProgress>((IPoolObject) null);
    instance.goalType = typeof (T);
    instance.parameters.Clear();
    instance.progress = progress;
    return instance;
  }
}
