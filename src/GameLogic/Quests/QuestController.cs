/*
 * Runtime wrapper around one accepted quest that owns a controller per goal and routes progress
 * reports to them. The constructor links itself into the record and Dispose unlinks it.
 * ReportProgress updates matching goal records, then raises change and success events and shows
 * the quest update dialog.
 */
using System;
using System.Collections.Generic;
using HorseHotel.Events.Quests;
using HorseHotel.GameLogic.Quests.Controller;
using HorseHotel.GameLogic.Quests.Goals;
using HorseHotel.GameLogic.Quests.Records;
using HorseHotel.UI.Dialogs;
using elbeRo.EventSystems;
using elbeRo.Singleton;
using UnityEngine;

#nullable disable
namespace HorseHotel.GameLogic.Quests;

public class QuestController : IDisposable
{
  private List<IQuestGoalController> goalControllers = new List<IQuestGoalController>();

  public QuestController(QuestRecord questRecord)
  {
    this.Record = questRecord;
    // This back link lets QuestManager.CreateController skip records that already have a
    // controller.
    this.Record.Controller = this;
    for (int index = 0; index < questRecord.Settings.Goals.Count; ++index)
    {
      AbstractQuestGoal goal = questRecord.Settings.Goals[index];
      // Null goal entries are skipped, so there can be fewer controllers than goals.
      if (goal)
      {
        IQuestGoalController controller = goal.CreateController(questRecord, questRecord.CreateOrLoadGoalRecord(goal));
        this.goalControllers.Add(controller);
      }
    }
  }

  public QuestRecord Record { get; private set; }

  /// <summary>
  /// These operators let callers test a controller with if (controller), the same way Unity objects
  /// are tested.
  /// </summary>
  public static implicit operator bool(QuestController obj) => obj != null;

  public static bool operator true(QuestController obj) => obj != null;

  public static bool operator false(QuestController obj) => obj == null;

  public void Dispose()
  {
    int index = this.goalControllers.Count;
    while (--index >= 0)
      this.goalControllers.RemoveAt(index);
    if (!this.Record)
      return;
    this.Record.Controller = null;
  }

  public ReportProgressResult ReportProgress(QuestProgress progress)
  {
    ReportProgressResult result = ReportProgressResult.None;
    // A quest that has already succeeded ignores further reports and returns None.
    if (this.Record.GetIsSucceeded())
      return result;
    for (int index = 0; index < this.goalControllers.Count; ++index)
    {
      IQuestGoalController goalController = this.goalControllers[index];
      if (goalController.CheckProgressEvent(progress))
      {
        goalController.Record.ReportProgress(progress.Progress);
        result |= ReportProgressResult.Reported;
        // GoalFinished is set if any goal that accepted this report is finished afterwards,
        // including one that was already full.
        if (goalController.Record.GetIsFinished())
          result |= ReportProgressResult.GoalFinished;
      }
    }
    if (result != ReportProgressResult.None)
    {
      // Events and the dialog fire once per report rather than once per goal, and only when some
      // goal accepted the report.
      AbstractSingleton<EventSystem>.Instance.SendEvent<QuestChangedEvent>(@event => @event.Quest = this.Record);
      if (this.Record.GetIsSucceeded())
        AbstractSingleton<EventSystem>.Instance.SendEvent<QuestSucceeded>(@event => @event.Quest = this.Record);
      MonoBehaviourSingleton<UIQuestUpdateDialog>.Instance.Show(this.Record);
    }
    return result;
  }
}
