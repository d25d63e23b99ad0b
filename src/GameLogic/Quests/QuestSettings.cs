/*
 * Asset describing one quest: description and image, goal list, item and credit rewards, tokens,
 * and whether it repeats with a multiplier. Lookup helpers find goals by type or by id, and
 * GetIsValid asks every goal whether it can currently be pursued. Lists left null by serialization
 * are replaced with empty ones when the asset is enabled.
 */
using System;
using System.Collections.Generic;
using HorseHotel.GameLogic.Items;
using HorseHotel.GameLogic.Quests.Goals;
using HorseHotel.GameLogic.Quests.Tokens;
using elbeRo.AssetVerifier.Attributes;
using elbeRo.Attributes;
using elbeRo.Database;
using UnityEngine;

namespace HorseHotel.GameLogic.Quests;

public sealed class QuestSettings : IdAsset
{
  [SerializeField]
  [VerifyLocalizationAvailable]
  [LocalizedString]
  [HideInInspector]
  private string questDescription;
  [SerializeField]
  [Preview(typeof (Sprite))]
  [HideInInspector]
  private Sprite image;
  [SerializeField]
  [HideInInspector]
  [VerifyNotNull]
  [VerifyContiguous]
  private List<AbstractQuestGoal> goals;
  [SerializeField]
  [VerifyNotNull]
  [VerifyContiguous]
  private List<ItemSettings> rewardItems;
  [SerializeField]
  private int rewardCredits;
  [SerializeField]
  [HideInInspector]
  private List<AbstractToken> tokens;
  [SerializeField]
  private bool repeat;
  [SerializeField]
  [HideIf("repeat", false)]
  private float multiplier = 2f;

  public string Description
  {
    get
    {
      return this.questDescription;
    }
  }

  public Sprite Image
  {
    get
    {
      return this.image;
    }
  }

  public List<AbstractQuestGoal> Goals
  {
    get
    {
      return this.goals;
    }
  }

  public List<ItemSettings> RewardItems
  {
    get
    {
      return this.rewardItems;
    }
  }

  public int RewardCredits
  {
    get
    {
      return this.rewardCredits;
    }
  }

  public bool HasRewardItems
  {
    get
    {
      // Counts list entries, so a list holding only null entries still reports item rewards.
      return this.rewardItems.Count > 0;
    }
  }

  public bool HasRewardCredits
  {
    get
    {
      return this.rewardCredits > 0;
    }
  }

  public bool Repeat
  {
    get
    {
      return this.repeat;
    }
  }

  public float Multiplier
  {
    get
    {
      return this.multiplier;
    }
  }

  public List<AbstractToken> Tokens
  {
    get
    {
      return this.tokens;
    }
  }

  private void OnEnable()
  {
    if (this.goals == null)
      this.goals = new List<AbstractQuestGoal>();
    if (this.rewardItems == null)
      this.rewardItems = new List<ItemSettings>();
    if (this.tokens == null)
      this.tokens = new List<AbstractToken>();
  }

  public AbstractQuestGoal GetGoal(Type type)
  {
    int count = this.Goals.Count;
    for (int index = 0; index < count; ++index)
    {
      AbstractQuestGoal goal = this.Goals[index];
      // Subclasses match too: the first non-null goal whose type is assignable to the requested
      // type is returned.
      if (goal && type.IsAssignableFrom(goal.GetType()))
        return goal;
    }
    return null;
  }

  public T GetGoal<T>() where T : AbstractQuestGoal
  {
    int count = this.Goals.Count;
    for (int index = 0; index < count; ++index)
    {
      AbstractQuestGoal goal = this.Goals[index];
      if (goal && typeof (T).IsAssignableFrom(goal.GetType()))
        return goal as T;
    }
    return null;
  }

  public void GetGoals(IList<AbstractQuestGoal> results, Type type)
  {
    int count = this.Goals.Count;
    for (int index = 0; index < count; ++index)
    {
      AbstractQuestGoal goal = this.Goals[index];
      if (goal && type.IsAssignableFrom(goal.GetType()))
        results.Add(goal);
    }
  }

  /// <summary>
  /// Returns the asset's own list, so changes made through it alter the quest settings.
  /// </summary>
  public List<AbstractQuestGoal> GetGoals() => this.Goals;

  /// <summary>
  /// Appends to results without clearing it first.
  /// </summary>
  public void GetGoals<T>(IList<T> results) where T : AbstractQuestGoal
  {
    int count = this.Goals.Count;
    for (int index = 0; index < count; ++index)
    {
      AbstractQuestGoal goal = this.Goals[index];
      if (goal && typeof (T).IsAssignableFrom(goal.GetType()))
        results.Add(goal as T);
    }
  }

  public bool TryGetQuestGoal(string id, out AbstractQuestGoal goal)
  {
    goal = null;
    int count = this.goals.Count;
    for (int index = 0; index < count; ++index)
    {
      // The first goal with an equal id wins, so duplicate ids resolve to the earliest entry.
      if (this.Goals[index].Id == id)
      {
        goal = this.goals[index];
        return true;
      }
    }
    return false;
  }

  public bool GetIsValid()
  {
    int count = this.goals.Count;
    bool isValid = true;
    // &= keeps calling every goal even after one reports invalid, and an empty goal list counts as
    // valid.
    for (int index = 0; index < count; ++index)
      isValid &= this.goals[index].GetIsValid();
    return isValid;
  }
}
