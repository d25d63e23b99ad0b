/*
 * Listens on the global event system for QuestFinished events while its state is active, and
 * compares whether one has arrived with the configured equals flag. The listener is added on entry
 * and removed on exit.
 */
using HorseHotel.Events.Quests;
using elbeRo.EventSystems;
using elbeRo.Singleton;
using UnityEngine;

namespace HorseHotel.GameLogic.Shared.StateMachine.Conditions.Items
{
    [AddComponentMenu("HorseHotel/Shared/Quests/Quest Finished And Collected")]
    public sealed class QuestFinishedAndCollected : AbstractSharedCondition
    {
        [SerializeField] private bool equals = true;
        
        /// <summary>
        /// Set by any QuestFinished event while the state is active; reset on each entry.
        /// </summary>
        private bool questFinished;
        
        public override bool Validate()
        {
            // With equals false, the condition holds until a quest finishes and then turns false;
            // for example, no event and equals false gives true.
            return questFinished == equals;
        }
        
        public override void OnStateEntered()
        {
            base.OnStateEntered();
            this.questFinished = false;
            AbstractSingleton<EventSystem>.Instance.AddListener<QuestFinished>(HandleQuestFinished);
        }
        
        void HandleQuestFinished(QuestFinished _event)
        {
            this.questFinished = true;
        }
        
        public override void OnStateExit()
        {
            base.OnStateExit();
            AbstractSingleton<EventSystem>.Instance.RemoveListener<QuestFinished>(HandleQuestFinished);
        }
    }
}
