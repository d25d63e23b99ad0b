/*
 * Base for shared actions that act on one quest, holding the QuestSettings that subclasses such as
 * AcceptQuest read.
 */
using HorseHotel.GameLogic.Quests;
using UnityEngine;

namespace HorseHotel.GameLogic.Shared.StateMachine.Actions.Quests
{
    public abstract class AbstractQuestAction : AbstractSharedAction
    {
        #region Fields
        [SerializeField]
        protected QuestSettings quest;
        #endregion
    }
}
