/*
 * Base class for quest goal controllers. It keeps the quest record, the goal asset and that goal's
 * progress record, and exposes the progress record as Record. Subclasses call the base
 * CheckProgressEvent first and then narrow the match using parameters attached to the progress.
 */
#region

using HorseHotel.GameLogic.Quests.Goals;
using HorseHotel.GameLogic.Quests.Records;

#endregion

namespace HorseHotel.GameLogic.Quests.Controller
{
	public abstract class AbstractQuestGoalController <TGoalRecord, TGoal> : IQuestGoalController where TGoalRecord : QuestGoalRecord where TGoal : AbstractQuestGoal
	{

		#region variables

		protected QuestRecord questRecord;
		protected TGoalRecord questGoalRecord;
		protected TGoal       questGoal;

		#endregion

		public AbstractQuestGoalController(QuestRecord questRecord, TGoal questGoal, TGoalRecord questGoalRecord)
		{
			this.questRecord     = questRecord;
			this.questGoalRecord = questGoalRecord;
			this.questGoal       = questGoal;
		}

		#region properties

		public QuestGoalRecord Record
		{
			get { return questGoalRecord; }
		}

		#endregion

		#region public methods

		public virtual bool CheckProgressEvent(QuestProgress progress)
		{
			// Accepts progress whose GoalType is the goal's own type or one of its base types.
			return progress.GoalType.IsAssignableFrom(questGoal.GetType());
		}

		#endregion

	}
}
