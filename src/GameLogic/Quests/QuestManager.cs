/*
 * Static registry of quest controllers for the player's accepted quests. Initialize builds one per
 * saved quest, AddQuest and RemoveQuest keep the list in step, ReportQuestProgress hands a pooled
 * progress object to every controller and then returns it to the pool, and Shutdown disposes them
 * all.
 */
using System.Collections.Generic;
using HorseHotel.Database;
using HorseHotel.GameLogic.Player;
using HorseHotel.GameLogic.Quests.Records;
using elbeRo.Pooling;
using elbeRo.Singleton;

#nullable disable
namespace HorseHotel.GameLogic.Quests;

public sealed class QuestManager : AbstractSingleton<QuestManager>
{
  private static List<QuestController> questControllers = new List<QuestController>();

  public static void Initialize(IPlayer player)
  {
    foreach (QuestRecord quest in player.Record.Quests)
      QuestManager.CreateController(quest);
  }

  public static void Clear()
  {
  }

  public static void Shutdown()
  {
    int index = QuestManager.questControllers.Count;
    while (--index >= 0)
    {
      QuestController questController = QuestManager.questControllers[index];
      questController.Dispose();
      QuestManager.questControllers.RemoveAt(index);
    }
  }

  public static bool AddQuest(QuestRecord questRecord)
  {
    return QuestManager.CreateController(questRecord);
  }

  public static bool RemoveQuest(QuestController controller)
  {
    bool removed = QuestManager.questControllers.Remove(controller);
    if (removed)
      controller.Dispose();
    return removed;
  }

  public static ReportProgressResult ReportQuestProgress(QuestProgress progress)
  {
    ReportProgressResult progressResult = ReportProgressResult.None;
    for (int index = 0; index < QuestManager.questControllers.Count; ++index)
    {
      QuestController questController = QuestManager.questControllers[index];
      progressResult |= questController.ReportProgress(progress);
    }
    // The progress object goes back to the pool here, so callers must not touch it after this
    // call.
    ObjectPoolManager.ReturnObject(progress);
    return progressResult;
  }

  public static bool StartQuestChain(IPlayer player)
  {
    bool accepted = false;
    QuestRuntimeDatabase quests = player.Record.Quests;
    // The chain is only seeded when the player holds fewer than 3 quests; the first 3 chain
    // entries are then tried.
    if (quests != null && quests.Count < 3)
    {
      for (int index = 0; index < 3; ++index)
      {
        QuestSettings questAt = QuestDatabase.GetQuestAt(index);
        if (questAt)
        {
          // accepted reflects only the last quest tried, and the saved chain index ends at the
          // last present entry, for example 2 when all three exist.
          accepted = player.AcceptQuest(new QuestRecord(questAt, 0));
          LocalPlayer.Instance.Record.LastQuestChainIndex = index;
        }
      }
    }
    return accepted;
  }

  private static QuestController CreateController(QuestRecord record)
  {
    QuestController questController = null;
    // A record that already has a controller yields null, which AddQuest turns into false through
    // the implicit bool operator.
    if (record.Controller == null)
    {
      questController = new QuestController(record);
      QuestManager.questControllers.Add(questController);
    }
    return questController;
  }
}
