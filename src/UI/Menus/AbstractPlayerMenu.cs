/*
 * Base for menus that show the local player's credits, days and quest state. While enabled it
 * listens for player and quest events; on each enable it refreshes the indicators and numbers it
 * missed. Credit changes count up in a coroutine from the shown value to the new one, while days
 * are written at once. Quest events refresh the new and succeeded indicators and play an effect
 * and a sound. UpdateAllProperties does nothing until the local player is initialized, and
 * PlayerInitializedEvent runs it again once the record exists.
 */
namespace HorseHotel.UI.Menus
{
    using global::HorseHotel.Events.Player;
    using global::HorseHotel.Events.Quests;
    using global::HorseHotel.Extensions;
    using global::HorseHotel.GameLogic.Items;
    using global::HorseHotel.GameLogic.Player;
    using global::HorseHotel.UI.Dialogs;
    using elbeRo.AssetVerifier.Attributes;
    using AssetVerifier = elbeRo.AssetVerifier;
    using elbeRo.Audio;
    using elbeRo.EventSystems;
    using elbeRo.Extensions;
    using elbeRo.General;
    using elbeRo.Localization;
    using elbeRo.Singleton;
    using elbeRo.UI.UGUI;
    using elbeRo.UI.Window;
    using elbeRo.Utilities;
    using System;
    using UnityEngine;
    using UnityEngine.UI;
    using Coroutine = elbeRo.General.Coroutine;

    public abstract class AbstractPlayerMenu<T> : AbstractMenuSingleton<T> where T : Menu
    {
        #region Fields
        [AssetVerifier.Attributes.VerifyNotNull, SerializeField, Header("Quest Data")]
        private GameObject questSucceededIndicator;

        [AssetVerifier.Attributes.VerifyNotNull, SerializeField]
        private GameObject newQuestIndicator;

        [AssetVerifier.Attributes.VerifyNotNull, SerializeField]
        private GameObject questButton;

        [AssetVerifier.Attributes.VerifyNotNull, SerializeField, Header("Player Data")]
        private Text daysText;

        [AssetVerifier.Attributes.VerifyNotNull, SerializeField]
        private Text creditsText;

        [AssetVerifier.Attributes.VerifyNotNull, SerializeField]
        private Text treatNumberText;

        [AssetVerifier.Attributes.VerifyNotNull, SerializeField]
        private Text foodNumberText;

        [AssetVerifier.Attributes.VerifyNotNull, SerializeField, Header("Sounds")]
        private AudioObject questChangedSound;

        [AssetVerifier.Attributes.VerifyNotNull, SerializeField]
        private AudioObject questSucceededSound;

        [AssetVerifier.Attributes.VerifyNotNull, SerializeField]
        private AudioObject questStartedSound;

        [AssetVerifier.Attributes.VerifyNotNull, SerializeField, Header("Effects")]
        private ParticleSystem questChangedEffect;

        [AssetVerifier.Attributes.VerifyNotNull, SerializeField]
        private ParticleSystem questSucceededEffect;

        [AssetVerifier.Attributes.VerifyNotNull, SerializeField]
        private ParticleSystem questStartedEffect;

        [AssetVerifier.Attributes.VerifyNotNull, SerializeField]
        private ParticleSystem creditsChangedEffect;

        [AssetVerifier.Attributes.VerifyNotNull, SerializeField, Header("Images")]
        private Image foodImage;

        [AssetVerifier.Attributes.VerifyNotNull, SerializeField]
        private Image treatImage;

        /// <summary>
        /// The value currently shown, not necessarily the record's value; it is the start point of
        /// the next count animation.
        /// </summary>
        private int lastCredits;

        private Coroutine countCreditsCoroutine;
        #endregion

        #region Properties
        /// <summary>
        /// The setter is what the count coroutine calls on each step, so the text follows the
        /// animation; the text is skipped if creditsText is missing.
        /// </summary>
        public int CurrentCredits
        {
            get
            {
                return this.lastCredits;
            }

            set
            {
                this.lastCredits = value;

                if (this.creditsText)
                {
                    this.creditsText.text = value.ToCredits();
                }
            }
        }

        /// <summary>
        /// The RectTransform of the credits effect, exposed as the position of the coin display.
        /// </summary>
        public RectTransform CoinsDisplay => this.creditsChangedEffect.GetComponent<RectTransform>();

        public Image TreatImage
        {
            get
            {
                return this.treatImage;
            }
            set
            {
                this.treatImage = value;
            }
        }

        public Image FoodImage => this.foodImage;

        public Text TreatNumberText => this.treatNumberText;
        public Text FoodNumberText => this.foodNumberText;
        #endregion

        #region Protected Methods
        #region Mono Methods
        protected override void Awake()
        {
            base.Awake();

            // Registered once in Awake and not removed on disable.
            UGUIEventListener.Get(this.questButton).onPointerClick += this.HandleQuestButtonClickEvent;
        }
        #endregion

        #region AbstractMenu<T>
        protected override void OnEnable()
        {
            base.OnEnable();

            // Listeners live only between OnEnable and OnDisable, so a hidden menu gets no events
            // and relies on the refresh below.
            AbstractSingleton<EventSystem>.Instance.AddListener<PlayerRecordEvent>(this.HandlePlayerRecordEvent);
            AbstractSingleton<EventSystem>.Instance.AddListener<QuestStarted>(this.HandleQuestStartedEvent);
            AbstractSingleton<EventSystem>.Instance.AddListener<QuestChangedEvent>(this.HandleQuestChangedEvent);
            AbstractSingleton<EventSystem>.Instance.AddListener<QuestSucceeded>(this.HandleQuestSucceededEvent);
            AbstractSingleton<EventSystem>.Instance.AddListener<PlayerInitializedEvent>(this.HandlePlayerInitializedEvent);

            // The Record check short-circuits, so the indicators stay off when the player has no
            // record yet.
            this.newQuestIndicator.SetActive(LocalPlayer.Instance.Record && LocalPlayer.Instance.Record.HasNewQuests());
            this.questSucceededIndicator.SetActive(LocalPlayer.Instance.Record && LocalPlayer.Instance.Record.HasSucceededQuests());

            this.UpdateAllProperties();
        }

        protected virtual void OnDisable()
        {
            AbstractSingleton<EventSystem>.Instance.RemoveListener<QuestSucceeded>(this.HandleQuestSucceededEvent);
            AbstractSingleton<EventSystem>.Instance.RemoveListener<QuestStarted>(this.HandleQuestStartedEvent);
            AbstractSingleton<EventSystem>.Instance.RemoveListener<QuestChangedEvent>(this.HandleQuestChangedEvent);
            AbstractSingleton<EventSystem>.Instance.RemoveListener<PlayerRecordEvent>(this.HandlePlayerRecordEvent);
            AbstractSingleton<EventSystem>.Instance.RemoveListener<PlayerInitializedEvent>(this.HandlePlayerInitializedEvent);
        }
        #endregion
        #endregion

        #region Private Methods
        protected void UpdateAllProperties()
        {

            // Until then the texts keep whatever they showed before.
            if (!LocalPlayer.Instance.IsInitialized)
            {
                return;
            }

            this.CurrentCredits = LocalPlayer.Instance.Record.Credits;
            this.daysText.text = LocalPlayer.Instance.Record.Days.ToString();
        }

        /// <summary>
        /// Redraws the credit and day texts from the record.
        /// </summary>
        private void OnLocalize()
        {
            this.UpdateAllProperties();
        }

        protected virtual void HandlePlayerRecordEvent(PlayerRecordEvent @event)
        {
            if (@event.Player == LocalPlayer.Instance)
            {
                // Type is a flag set, so one event can report both credits and days; each bit is
                // tested separately.
                if ((@event.Type & PlayerRecordEvent.RecordChangeType.Credits) == PlayerRecordEvent.RecordChangeType.Credits)
                {
                    // The running count is killed so that two animations never write
                    // CurrentCredits at once. The new count starts from lastCredits, the value
                    // shown mid-way. For example, while 100 is counting to 300 and shows 180, an
                    // event for 500 restarts the count from 180 to 500.
                    if (this.countCreditsCoroutine != null)
                    {
                        this.countCreditsCoroutine.KillCoroutine();
                        this.countCreditsCoroutine = null;
                    }

                    // Each value passed to the callback goes through CurrentCredits, which updates
                    // both lastCredits and the text.
                    this.countCreditsCoroutine = CounterUtility.StartCountUpTime(this.lastCredits, @event.Player.Record.Credits, 2, 0, i =>
                    {
                        this.CurrentCredits = i;

                    }, null, null);
                }

                if ((@event.Type & PlayerRecordEvent.RecordChangeType.Days) == PlayerRecordEvent.RecordChangeType.Days)
                {
                    this.daysText.text = @event.Player.Record.Days.ToString();
                }
            }

        }

        /// <summary>
        /// The record now exists, so numbers and both indicators are read without a Record check.
        /// </summary>
        private void HandlePlayerInitializedEvent(PlayerInitializedEvent @event)
        {
            this.UpdateAllProperties();

            this.newQuestIndicator.SetActive(LocalPlayer.Instance.Record.HasNewQuests());
            this.questSucceededIndicator.SetActive(LocalPlayer.Instance.Record.HasSucceededQuests());
        }
        #endregion

        #region EventHandlers
        private void HandleQuestButtonClickEvent(GameObject button)
        {
            MonoBehaviourSingleton<UIQuestsDialog>.Instance.Show();
        }

        private void HandleQuestStartedEvent(QuestStarted @event)
        {
            this.newQuestIndicator.SetActive(LocalPlayer.Instance.Record.HasNewQuests());

            // A single particle marks the event.
            this.questStartedEffect.Emit(1);
            AudioManager.Play(this.questStartedSound);
        }

        private void HandleQuestSucceededEvent(QuestSucceeded @event)
        {
            this.questSucceededIndicator.SetActive(LocalPlayer.Instance.Record.HasSucceededQuests());

            this.questSucceededEffect.Emit(1);
            AudioManager.Play(this.questSucceededSound);
        }

        private void HandleQuestChangedEvent(QuestChangedEvent @event)
        {
            this.questSucceededIndicator.SetActive(LocalPlayer.Instance.Record.HasSucceededQuests());
            this.newQuestIndicator.SetActive(LocalPlayer.Instance.Record.HasNewQuests());

            this.questChangedEffect.PlayOneShot(true);
            AudioManager.Play(this.questChangedSound);
        }
        #endregion

        /// <summary>
        /// Only items whose settings carry a CoinComponent flash the coin display; other items do
        /// nothing.
        /// </summary>
        public void HighlightCollect(ItemRecord itemRecord)
        {
            if (itemRecord.ItemSettings.GetComponent<CoinComponent>())
            {
                this.HighlightCoinDisplay();
            }
        }

        public void HighlightCoinDisplay()
        {
            this.creditsChangedEffect.Emit(1);
        }
    }
}
