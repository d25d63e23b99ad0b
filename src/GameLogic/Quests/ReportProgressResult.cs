using System;

namespace HorseHotel.GameLogic.Quests;

/// <summary>
/// What a reported progress event did: Reported when at least one goal took it, GoalFinished
/// when such a goal is now finished.
/// </summary>
[Flags]
public enum ReportProgressResult
{
  None = 0,
  Reported = 1,
  GoalFinished = 2,
}
