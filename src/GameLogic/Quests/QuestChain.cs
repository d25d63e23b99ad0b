/*
 * Ordered list of quests owned by a quest database, used to pick the player's next quest.
 * GetNextQuest resumes from the index saved on the local player's record, scans forward for a
 * quest that is present, valid and not already held, and writes the chosen index back so the next
 * call continues after it.
 */
using System.Collections.Generic;
using HorseHotel.GameLogic.Player;
using elbeRo.AssetVerifier.Attributes;
using elbeRo.Attributes;
using elbeRo.Database;
using UnityEngine;

namespace HorseHotel.GameLogic.Quests;

public sealed class QuestChain : ScriptableObject, IIdAsset
{
  [SerializeField]
  [Guid]
  [VerifyNotNullOrEmpty]
  private string id;
  [SerializeField]
  [HideInInspector]
  private QuestDatabase parent;
  [SerializeField]
  [HideInInspector]
  [VerifyContiguous]
  private List<QuestSettings> quests = new List<QuestSettings>();
  [SerializeField]
  private bool cycle = true;

  public QuestSettings this[int index]
  {
    get
    {
      return this.quests[index];
    }
  }

  public int Count
  {
    get
    {
      return this.quests.Count;
    }
  }

  public QuestDatabase Parent
  {
    get
    {
      return this.parent;
    }
  }

  public string Id
  {
    get
    {
      return this.id;
    }
  }

  private void OnEnable()
  {
    // Hides the asset from the hierarchy and makes sure the quest list is not null after loading.
    this.hideFlags = HideFlags.HideInHierarchy;
    if (this.quests != null)
      return;
    this.quests = new List<QuestSettings>();
  }

  public bool Contains(QuestSettings quest)
  {
    return this.quests.Contains(quest);
  }

  public QuestSettings GetNextQuest()
  {
    int index = LocalPlayer.Instance.Record.LastQuestChainIndex;
    // -1 means no chain position has been stored yet, so no quest is offered.
    if (index == -1)
    {
      return null;
    }
    do
    {
      // With cycle on and 3 quests, a saved index of 2 steps to 0, 1, then 2, and the loop ends
      // after checking the saved index again; without cycle the index runs past the end and the
      // loop stops there.
      index = this.cycle ? (index + 1) % this.quests.Count : index + 1;
      if (index < this.quests.Count)
      {
        QuestSettings quest = this.quests[index];
        if (quest && quest.GetIsValid() && !LocalPlayer.Instance.HasQuest(quest))
        {
          LocalPlayer.Instance.Record.LastQuestChainIndex = index;
          return quest;
        }
      }
    }
    while (index < this.quests.Count && index != LocalPlayer.Instance.Record.LastQuestChainIndex % this.quests.Count);
    return null;
  }

  public QuestSettings GetPreviousQuest(QuestSettings quest)
  {
    int index = this.quests.IndexOf(quest);
    return index > 0 ? this.quests[index - 1] : null;
  }
}
