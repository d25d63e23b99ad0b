/*
 * Quest goal tied to parcel unlocks, with Unlock as its only trigger choice. It hands progress
 * checks to a PaddockElementGoalController and stays valid only while some parcels remain locked.
 */
using HorseHotel.GameLogic.Player;
using HorseHotel.GameLogic.Quests.Controller;
using HorseHotel.GameLogic.Quests.Records;
using HorseHotel.GameLogic.World.Paddock;
using elbeRo.Attributes;
using UnityEngine;

namespace HorseHotel.GameLogic.Quests.Goals;

[AddComponentMenu("Parcel")]
public sealed class ParcelGoal : AbstractQuestGoal
{
  [SerializeField]
  [StringPopup(new string[] {"Unlock"})]
  private string trigger = "Unlock";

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
    return new PaddockElementGoalController(questRecord, this, record);
  }

  public override QuestGoalRecord CreateRecord(QuestRecord questRecord, int cycles = 0)
  {
    return new QuestGoalRecord(questRecord, this);
  }

  public override bool GetIsValid()
  {
    // With a database maximum of 5, four unlocked parcels give 4 < 5 and the goal is valid; five
    // unlocked make it invalid.
    return LocalPlayer.Instance.Record.Parcels.CountAll(p => p.IsUnlocked) < ParcelDatabase.GetMaximumParcelCount();
  }
}
