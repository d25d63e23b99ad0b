/*
 * Base asset for a single quest goal. It stores the owning QuestSettings and a numeric Value, and
 * each concrete goal builds its own progress record and the controller that filters QuestProgress
 * for it. Controllers are tied to goal types through the type parameters of
 * AbstractQuestGoalController.
 */
#region

using HorseHotel.GameLogic.Quests.Controller;
using HorseHotel.GameLogic.Quests.Records;
using elbeRo.Attributes;
using elbeRo.Database;
using UnityEngine;

#endregion

namespace HorseHotel.GameLogic.Quests.Goals
{
    [DisallowMultipleComponentAttribute(typeof(AbstractQuestGoal))]
	public abstract class AbstractQuestGoal : IdAsset
    {

		#region variables

		[SerializeField]
		[HideInInspector]
		private QuestSettings quest;

		[SerializeField]
		private int value = 1;

		#endregion

		#region properties

		public abstract IQuestGoalController CreateController(QuestRecord questRecord, QuestGoalRecord record);

		public abstract QuestGoalRecord CreateRecord(QuestRecord questRecord, int cycles = 0);

		public int Value
		{
			get { return value; }
		}

		public QuestSettings Quest
		{
			get { return quest; }
        }

        #endregion

        #region callbacks

        protected virtual void OnEnable()
        {
            // Every time the asset is enabled it is hidden from the hierarchy view.
            hideFlags = HideFlags.HideInHierarchy;
        }
        public virtual bool GetIsValid()
		{
			// The base goal always reports valid. Subclasses can override this to add their own
			// checks.
			return true;
		}

		#endregion

	}
}
