/*
 * On entering its state, wraps the inherited quest in a new QuestRecord, with 0 as its second
 * constructor argument, and hands it to LocalPlayer.AcceptQuest.
 */
using HorseHotel.GameLogic.Player;
using HorseHotel.GameLogic.Quests.Records;
using UnityEngine;

namespace HorseHotel.GameLogic.Shared.StateMachine.Actions.Quests {
    /// <summary>
	/// Start the given <see cref="QuestSettings"/> instance.
	/// </summary>
	[AddComponentMenu("HorseHotel/Shared/Quests/Accept Quest")]
    public sealed class AcceptQuest : AbstractQuestAction {
        #region Methods
        public override void OnStateEnter() {
            base.OnStateEnter();
            LocalPlayer.Instance.AcceptQuest(new QuestRecord(quest, 0));
        }
        #endregion
    }
}
