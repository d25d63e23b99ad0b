/*
 * On entering its state, asks QuestManager to start the quest chain for the LocalPlayer singleton.
 * The quest to start is chosen by QuestManager, not configured here.
 */
using HorseHotel.GameLogic.Player;
using HorseHotel.GameLogic.Quests;
using UnityEngine;

namespace HorseHotel.GameLogic.Shared.StateMachine.Actions.Quests
{
    /// <summary>
	/// Starts the next <see cref="QuestSettings"/>.
	/// </summary>
	[AddComponentMenu("HorseHotel/Shared/Quests/Start Quest Chain")]
    public sealed class StartQuestChain : AbstractSharedAction
    {
        #region Methods
        public override void OnStateEnter()
        {
            base.OnStateEnter();

            QuestManager.StartQuestChain(LocalPlayer.Instance);
        }
        #endregion
    }
}
