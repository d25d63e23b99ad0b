/*
 * Displays one quest row: description, progress, success mark, reward credits and a finish button
 * that pays out the reward. UpdateData does not apply a record at once; it starts a wait that
 * holds until the row's animator has left its QuestItemIn state, finished any transition and
 * cleared its In and Out parameters, then activates or hides the row and fills it. The record's
 * Visited flag chooses between the In trigger and the Idle state, and the finish click handler is
 * removed on click and on pool return so one quest's button stops calling it.
 */
namespace HorseHotel.UI.Dialogs
{
    using System;
    using UnityEngine;
    using elbeRo.Extensions;
    using elbeRo.UI.Transition;
    using elbeRo.UI.UGUI;
    using elbeRo.General;
    using HorseHotel.Extensions;
    using GameLogic.Player;
    using GameLogic.Quests.Goals;
    using GameLogic.Quests.Records;
    using Menus;
    using elbeRo.Audio;

    [AddComponentMenu("HorseHotel/UI/Dialogs/UI: Quests Dialog Item")]
    public sealed class UIQuestsDialogItem : CachedMonoBehaviour, ITransitionContainer
    {
        #region Inspector Variables
        [SerializeField, elbeRo.AssetVerifier.Attributes.VerifyNotNull, Header("Buttons")]
        private GameObject finishQuestButton;

        [SerializeField, elbeRo.AssetVerifier.Attributes.VerifyNotNull, Header("Texts")]
        private UnityEngine.UI.Text descriptionText;
        [SerializeField, elbeRo.AssetVerifier.Attributes.VerifyNotNull]
        private UnityEngine.UI.Text valueText;
        [SerializeField, elbeRo.AssetVerifier.Attributes.VerifyNotNull]
        private GameObject succeeded;
        [SerializeField, elbeRo.AssetVerifier.Attributes.VerifyNotNull]
        private UnityEngine.UI.Text rewardCreditsText;
        [SerializeField, elbeRo.AssetVerifier.Attributes.VerifyNotNull]
        private UnityEngine.UI.Image rewardImage;

        [SerializeField, elbeRo.AssetVerifier.Attributes.VerifyNotNull, Header("Sound")]
        private AudioObject rewardAcceptSound;
        [SerializeField, elbeRo.AssetVerifier.Attributes.VerifyNotNull]
        private AudioObject singleRewardSound;
        #endregion

        #region Private Variables
        private AbstractTransition[] transitions = null;
        private Animator cachedAnimator = null;
        private elbeRo.General.Coroutine waitCoroutine;
        #endregion

        #region Properties
        public QuestRecord Quest
        {
            get;
            private set;
        }
        /// <summary>
        /// Collects every AbstractTransition under this object, inactive ones included, on first
        /// access and reuses that array afterwards.
        /// </summary>
        public AbstractTransition[] Transitions
        {
            get
            {
                if (this.transitions == null)
                {
                    this.transitions = this.GetComponentsInChildren<AbstractTransition>(true);
                }
                return this.transitions;
            }
        }
        #endregion

        #region Methods
        protected override void Awake()
        {
            base.Awake();
            this.cachedAnimator = this.GetComponent<Animator>();
        }
        private void OnDisable()
        {
            // A pending wait is killed when the row is disabled so its callback cannot activate or
            // fill the row later, and the animator is reset to Idle.
            if (this.waitCoroutine)
            {
                this.waitCoroutine.KillCoroutine();
                this.waitCoroutine = null;
            }
            this.cachedAnimator.Play("Idle");
        }

        public void UpdateData(QuestRecord questRecord)
        {
            // Only the newest record is applied: a wait from an earlier call is killed, so rapid
            // refreshes collapse into one.
            if (this.waitCoroutine)
            {
                this.waitCoroutine.KillCoroutine();
            }

            this.waitCoroutine = elbeRo.General.Coroutine.WaitWhile(() => (this.cachedAnimator.GetCurrentAnimatorStateInfo(0).IsName("QuestItemIn") ||
                    this.cachedAnimator.IsInTransition(0) || this.cachedAnimator.GetBool("Out") || this.cachedAnimator.GetBool("In")), () =>
                    {
                        this.waitCoroutine = null;
                        // The record's truth value is the active flag, so a null record hides the
                        // row and skips filling it.
                        this.gameObject.SetActive(questRecord);
                        if (questRecord)
                        {
                            this.UpdateInternal(questRecord);
                        }
                    });
        }
        private void UpdateInternal(QuestRecord questRecord)
        {
            var goal = questRecord.Settings.GetGoal<AbstractQuestGoal>();
            questRecord.TryGetGoalRecord(goal, out QuestGoalRecord goalRecord);

            this.Quest = questRecord;
            bool isSucceeded = this.Quest.GetIsSucceeded();

            // A quest not yet visited plays the "In" animation once; then it counts as visited.
            if (!questRecord.Visited)
            {
                this.cachedAnimator.SetTrigger("In");
            }
            else
            {
                this.cachedAnimator.Play("Idle");
            }
            questRecord.Visited = true;

            // Removing before adding keeps exactly one handler on the button however many times
            // the row is refilled; removing a delegate that is not present is harmless.
            UGUIEventListener.Get(this.finishQuestButton).onPointerClick -= this.HandleFinishQuestButtonClickEvent;
            UGUIEventListener.Get(this.finishQuestButton).onPointerClick += this.HandleFinishQuestButtonClickEvent;
            this.finishQuestButton.SetActive(isSucceeded);

            this.descriptionText.text = questRecord.GetLocalizedDescription();
            this.valueText.text = $"{goalRecord.Progress}/{goalRecord.Value}";
            this.succeeded.SetActive(isSucceeded);
            this.rewardCreditsText.text = this.Quest.Settings.RewardCredits.ToCredits();
        }

        private void HandleFinishQuestButtonClickEvent(GameObject button)
        {
            // Unsubscribed first so a second click before the row is refilled does not run this
            // handler again.
            UGUIEventListener.Get(this.finishQuestButton).onPointerClick -= this.HandleFinishQuestButtonClickEvent;
            if (this.cachedAnimator)
            {
                this.cachedAnimator.SetTrigger("Out");
            }
            // The reward animation and sound only run when FinishQuest returns true; the coins fly
            // from the reward image toward the HUD coin display, and the callback highlights that
            // display.
            if (LocalPlayer.Instance.FinishQuest(this.Quest))
            {
                Vector3 fromPosition = this.rewardImage.transform.position;
                Vector3 toPosition = AbstractMenuSingleton<Menus.UIHUDMenu.UIHUDMenu>.Instance.CoinsDisplay.position;

                elbeRo.General.Coroutine.Create(UICanvas.ShowItemsCollectMessage(this.rewardImage.sprite, this.Quest.Settings.RewardCredits, null,
                    singleRewardSound, fromPosition, toPosition, 0.1f,
                    () =>
                    {
                        AbstractMenuSingleton<Menus.UIHUDMenu.UIHUDMenu>.Instance.HighlightCoinDisplay();
                    }
                ));

                AudioManager.Play(this.rewardAcceptSound);
            }
        }

        private void OnReturnedToPool()
        {
            // Drops the click handler and the quest reference so a reused row keeps nothing from
            // its last quest.
            UGUIEventListener.Get(this.finishQuestButton).onPointerClick -= this.HandleFinishQuestButtonClickEvent;
            this.Quest = null;
        }
        #endregion
    }
}
