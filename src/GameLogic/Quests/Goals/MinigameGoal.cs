/*
 * Quest goal tied to one minigame and a set of horse types kept as a flag mask. It builds a
 * MinigameGoalController and a plain record, offers a localized list of the selected horse names,
 * and is valid only when the local player has unlocked at least one selected type.
 */
using System;
using HorseHotel.GameLogic.Horses;
using HorseHotel.GameLogic.Minigames;
using HorseHotel.GameLogic.Player;
using HorseHotel.GameLogic.Quests.Controller;
using HorseHotel.GameLogic.Quests.Records;
using elbeRo.Localization;
using elbeRo.Attributes;
using UnityEngine;

namespace HorseHotel.GameLogic.Quests.Goals;

[AddComponentMenu("Minigame")]
public sealed class MinigameGoal : AbstractQuestGoal
{
  [SerializeField]
  private MinigameSettings minigame;
  [SerializeField]
  [EnumFlagMask]
  private HorseType horseType = (HorseType) (-1);

  public MinigameSettings Minigame
  {
    get
    {
      return this.minigame;
    }
  }

  public HorseType HorseType
  {
    get
    {
      return this.horseType;
    }
  }

  public string HorseName
  {
    get
    {
      string names = string.Empty;
      // Walks each declared enum value and appends the localized name of every value whose bits
      // overlap the mask, comma separated; a mask of 0 yields an empty string.
      foreach (HorseType type in Enum.GetValues(typeof (HorseType)))
      {
        if ((this.horseType & type) != 0)
        {
          if (!string.IsNullOrEmpty(names))
            names += ", ";
          names += Localizer.Get("IAPItem.Name.Horse_" + type.ToString(), null);
        }
      }
      return names;
    }
  }

  public override IQuestGoalController CreateController(
    QuestRecord questRecord,
    QuestGoalRecord record)
  {
    return new MinigameGoalController(questRecord, this, record);
  }

  public override QuestGoalRecord CreateRecord(QuestRecord questRecord, int cycles = 0)
  {
    return new QuestGoalRecord(questRecord, this);
  }

  public override bool GetIsValid()
  {
    return (LocalPlayer.Instance.Record.UnlockedHorseTypes & this.horseType) != 0;
  }
}
