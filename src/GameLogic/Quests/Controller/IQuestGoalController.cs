#region

using HorseHotel.GameLogic.Quests.Records;

#endregion

namespace HorseHotel.GameLogic.Quests.Controller
{
	/// <summary>
	/// Runtime side of one quest goal: tells whether a progress event belongs to the goal and
	/// holds the goal record the progress is written to.
	/// </summary>
	public interface IQuestGoalController
	{

		#region properties

		QuestGoalRecord Record { get; }

		#endregion

		#region public methods

		bool CheckProgressEvent(QuestProgress progress);

		#endregion

	}
}
