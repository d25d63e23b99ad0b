/*
 * Lists the local player's quests in a fixed set of item widgets and refreshes them when quests
 * start, succeed, finish or change. Listeners for these four quest events are added in OnEnable
 * and removed in OnDisable, so the dialog only reacts while enabled. Each event handler calls
 * UpdateData, and start and change events also play their own sound.
 */
namespace HorseHotel.UI.Dialogs
{
    using System.Linq;
    using UnityEngine;
    using elbeRo.Audio;
    using elbeRo.EventSystems;
    using elbeRo.General;
    using elbeRo.Serialization;
    using elbeRo.UI.Transition;
    using elbeRo.UI.UGUI;
    using Events.Quests;
    using GameLogic;
    using GameLogic.Player;
    using GameLogic.Quests.Goals;
    using GameLogic.Quests.Records;
    using Menus;

    [AddComponentMenu("HorseHotel/UI/Dialogs/UI: Quests Dialog")]
    public sealed class UIQuestsDialog : AbstractDialog<UIQuestsDialog>
    {
        #region Inspector Variables   
        [SerializeField, elbeRo.AssetVerifier.Attributes.VerifyContiguous]
        private UIQuestsDialogItem[] items;

        [SerializeField, elbeRo.AssetVerifier.Attributes.VerifyNotNull, Header("Quest Sounds")]
        private AudioObject questStartedSound;
        [SerializeField, elbeRo.AssetVerifier.Attributes.VerifyNotNull]
        private AudioObject questChangedSound;
        #endregion

        #region Private Methods
        protected override void OnEnable()
        {
            base.OnEnable();

            EventSystem.Instance.AddListener<QuestStarted>(this.HandleQuestStartedEvent);
            EventSystem.Instance.AddListener<QuestSucceeded>(this.HandleQuestSucceededEvent);
            EventSystem.Instance.AddListener<QuestFinished>(this.HandleQuestFinishedEvent);
            EventSystem.Instance.AddListener<QuestChangedEvent>(this.HandleQuestChangedEvent);
        }
        private void OnDisable()
        {
            EventSystem.Instance.RemoveListener<QuestStarted>(this.HandleQuestStartedEvent);
            EventSystem.Instance.RemoveListener<QuestSucceeded>(this.HandleQuestSucceededEvent);
            EventSystem.Instance.RemoveListener<QuestFinished>(this.HandleQuestFinishedEvent);
            EventSystem.Instance.RemoveListener<QuestChangedEvent>(this.HandleQuestChangedEvent);
        }

        public void Show()
        {
            this.ShowInternal(null);
        }

        protected override void UpdateDataInternal()
        {
            // The records are copied to an array so they can be matched to items by index.
            QuestRecord[] records = LocalPlayer.Instance.Record.Quests.ToArray();
            // Items are filled by index: with four items and two quests, items 0 and 1 get the
            // records and items 2 and 3 get null, which hides them; quests beyond the item count
            // are not shown.
            for (int i = 0; i < this.items.Length; i++)
            {
                QuestRecord questRecord = null;
                if (records.Length > i)
                {
                    questRecord = records[i];
                }

                this.items[i].UpdateData(questRecord);
            }
        }
        private void HandleQuestStartedEvent(QuestStarted @event)
        {
            this.UpdateData();
            AudioManager.Play(this.questStartedSound);
        }
        /// <summary>
        /// Succeeded and finished quests refresh without a sound; only start and change events play
        /// one.
        /// </summary>
        private void HandleQuestSucceededEvent(QuestSucceeded @event)
        {
            this.UpdateData();
        }
        private void HandleQuestFinishedEvent(QuestFinished @event)
        {
            this.UpdateData();
        }
        private void HandleQuestChangedEvent(QuestChangedEvent @event)
        {
            this.UpdateData();
            AudioManager.Play(this.questChangedSound);
        }
        #endregion
    }
}
