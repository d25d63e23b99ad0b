/*
 * Pops up a short notice for one quest with its description, progress and a success mark, then
 * hides itself. Show stores the quest and opens the dialog with a callback that plays the pop-up
 * sound and schedules Hide after hideDelay seconds, three by default.
 */
namespace HorseHotel.UI.Dialogs
{
    using UnityEngine;
    using elbeRo.Audio;
    using elbeRo.Extensions;
    using GameLogic.Quests.Goals;
    using GameLogic.Quests.Records;

    public sealed class UIQuestUpdateDialog : AbstractDialog<UIQuestUpdateDialog>
    {
        #region Inspector Variables   
        [SerializeField, elbeRo.AssetVerifier.Attributes.VerifyNotNull, Header("Texts")]
        private UnityEngine.UI.Text descriptionText;
        [SerializeField, elbeRo.AssetVerifier.Attributes.VerifyNotNull]
        private UnityEngine.UI.Text valueText;
        [SerializeField, elbeRo.AssetVerifier.Attributes.VerifyNotNull]
        private GameObject succeededHook;

        [SerializeField, elbeRo.AssetVerifier.Attributes.VerifyNotNull]
        private AudioObject popUpSound;
        #endregion

        #region Private Variables
        private QuestRecord questRecord = null;
        [SerializeField]
        private float hideDelay = 3.0f;
        #endregion

        #region Methods
        public void Show(QuestRecord quest)
        {
            this.questRecord = quest;
            this.ShowInternal(null, () =>
            {
                AudioManager.Play(this.popUpSound);
                elbeRo.General.Coroutine.WaitForSeconds(this.hideDelay, () =>
                {
                    this.Hide();
                });
            });
        }

        protected override void UpdateDataInternal()
        {
            // The goal returned by GetGoal<AbstractQuestGoal> supplies the progress pair, so a
            // goal at 2 of 5 prints "2/5".
            var goal = this.questRecord.Settings.GetGoal<AbstractQuestGoal>();
            this.questRecord.TryGetGoalRecord(goal, out QuestGoalRecord goalRecord);

            // Showing the quest here marks it visited, which the quest list items read to choose
            // between their "In" trigger and the Idle state.
            this.questRecord.Visited = true;
            bool isSucceeded = this.questRecord.GetIsSucceeded();

            if (this.descriptionText)
            {
                this.descriptionText.text = this.questRecord.GetLocalizedDescription();
            }

            if (this.valueText)
            {
                this.valueText.text = $"{goalRecord.Progress}/{goalRecord.Value}";
            }

            if (this.succeededHook)
            {
                this.succeededHook.SetActive(isSucceeded);
            }
        }
        #endregion
    }
}
