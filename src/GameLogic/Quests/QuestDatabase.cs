/*
 * Quest database holding a single quest chain, with static lookups that fetch the registered
 * database and delegate to the chain by index or for the next quest.
 */
using HorseHotel.GameLogic.Player;
using elbeRo.AssetVerifier.Attributes;
using elbeRo.Attributes;
using elbeRo.Database;
using UnityEngine;

#nullable disable
namespace HorseHotel.GameLogic.Quests;

public sealed class QuestDatabase : AbstractGenericObjectDatabase<QuestSettings>
{
  [SerializeField]
  [HideInInspector]
  [VerifyContiguous]
  private QuestChain questChain;

  public static QuestSettings GetQuestAt(int index)
  {
    AbstractGenericObjectDatabase<QuestSettings> database;
    RuntimeDatabaseManager.TryGetDatabase<QuestSettings>(out database);
    QuestDatabase questDatabase = (QuestDatabase) database;
    // Indices outside the chain return null instead of throwing.
    return index >= 0 && index < questDatabase.questChain.Count ? questDatabase.questChain[index] : null;
  }

  public static QuestSettings GetNextQuest()
  {
    AbstractGenericObjectDatabase<QuestSettings> database;
    RuntimeDatabaseManager.TryGetDatabase<QuestSettings>(out database);
    return ((QuestDatabase) database).questChain.GetNextQuest();
  }
}
