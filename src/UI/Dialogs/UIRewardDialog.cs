/*
 * Presents one item reward and lets the player accept it or watch a rewarded video to double it,
 * then grants it and hides. Show resets the bonus to 1 and stores the item; UpdateDataInternal
 * shows the count times the bonus and shows the video button only when a video is available.
 * Availability changes are followed through an event subscribed in OnEnable and dropped in
 * OnDisable. Both paths end in HandleAcceptButtonClickEvent, which grants the item, plays a
 * fly-to-target message and hides the dialog.
 */
namespace HorseHotel.UI.Dialogs
{
    using UnityEngine;
    using GameLogic.Items;
    using GameLogic.Player;
    using elbeRo.Audio;
    using elbeRo.Extensions;
    using elbeRo.General;
    using elbeRo.Localization;
    using Platform.Ads;
    using elbeRo.UI.UGUI;
    using Menus;

    [AddComponentMenu("HorseHotel/UI/Dialogs/UI: Reward Dialog")]
    public sealed class UIRewardDialog : AbstractDialog<UIRewardDialog>
    {
        #region Inspector Variables   
        [SerializeField, elbeRo.AssetVerifier.Attributes.VerifyNotNull, Header("Buttons")]
        private GameObject rewardButton;
        [SerializeField, elbeRo.AssetVerifier.Attributes.VerifyNotNull]
        private GameObject acceptButton;

        [SerializeField, elbeRo.AssetVerifier.Attributes.VerifyNotNull, Header("Text and Images")]
        private UnityEngine.UI.Image image;
        [SerializeField, elbeRo.AssetVerifier.Attributes.VerifyNotNull]
        private UnityEngine.UI.Text rewardText;
        [SerializeField, elbeRo.AssetVerifier.Attributes.VerifyNotNull]
        private UnityEngine.UI.Text nameText;

        [SerializeField, elbeRo.AssetVerifier.Attributes.VerifyNotNull, Header("Sound")]
        private AudioObject purchaseSound;
        #endregion

        #region Private Variables
        private ItemSettings currentItem;
        /// <summary>
        /// Multiplier on the item's count: 1 normally, 2 after a watched video.
        /// </summary>
        private int bonus = 1;
        #endregion

        #region Private Methods
        protected override void OnAwake()
        {
            base.OnAwake();

            UGUIEventListener.Get(this.acceptButton).onPointerClick += this.HandleAcceptButtonClickEvent;
            UGUIEventListener.Get(this.rewardButton).onPointerClick += this.HandleRewardButtonClickEvent;
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            if (IronSourceManager.Instance)
            {
                IronSourceManager.Instance.OnRewardedVideoAvailabilityChanged += this.HandleRewardedVideoAvailableChangedEvent;
            }
        }
        private void OnDisable()
        {
            if (IronSourceManager.Instance)
            {
                IronSourceManager.Instance.OnRewardedVideoAvailabilityChanged -= this.HandleRewardedVideoAvailableChangedEvent;
            }
        }

        public void Show(ItemSettings item)
        {
            // Reset so a doubled bonus from an earlier reward does not carry over.
            this.bonus = 1;
            this.currentItem = item;
            this.ShowInternal();
        }
        protected override void UpdateDataInternal()
        {
            this.rewardButton.SetActive(IronSourceManager.Instance.RewardedVideoAvailable);

            // An item with Count 5 shows "x5", or "x10" once the bonus is 2.
            this.rewardText.text = "x" + this.bonus * this.currentItem.Count;
            this.image.ApplySprite(this.currentItem.Image, updateNativeSize: true);
            this.nameText.text = Localizer.Get(currentItem.Name);
        }
        private void HandleAcceptButtonClickEvent(GameObject button)
        {
            this.SetInteractable(false);
            var itemRecord = new ItemRecord(this.currentItem);
            // The bonus is applied to the new record's Count, not to the item settings; Count 3
            // with bonus 2 grants 6.
            itemRecord.Count *= this.bonus;

            // The item is only added, and OnDailySpin only called, when the local player is
            // initialized; the message, hide and sound still run otherwise.
            if (LocalPlayer.Instance.IsInitialized)
            {
                LocalPlayer.Instance.Record.AddItem(itemRecord);
                LocalPlayer.Instance.OnDailySpin();
            }

            Vector3 toPosition = UICanvas.GetTargetPosition(this.currentItem);
            int count = this.bonus * this.currentItem.Count;
            string message = $"x{count} {Localizer.Get(this.currentItem.Name)}";
            UICanvas.ShowItemCollectMessage(null, message, this.currentItem.PickSound,
                null, image.transform.position, toPosition);
            this.Hide();
            AudioManager.Play(purchaseSound);
        }
        private void HandleRewardButtonClickEvent(GameObject button)
        {
            this.rewardButton.SetActive(false);
            this.SetInteractable(false);
            // The button is hidden and interaction turned off before the video starts. Whatever
            // the result, the callback sets the bonus (2 if the video was shown, else 1), updates
            // the count label and after one second accepts through the normal accept handler.
            IronSourceManager.Instance.ShowRewardedVideo("DefaultRewardedVideo", (videoShown) =>
            {
                this.bonus = videoShown ? 2 : 1;
                this.rewardText.text = "x" + this.bonus * this.currentItem.Count;
                elbeRo.General.Coroutine.WaitForSeconds(1.0f, () =>
                {
                    this.HandleAcceptButtonClickEvent(this.acceptButton);
                });
            });
        }

        protected override void PerformDefaultAction()
        {
            // Simulates an accept click, and escape does the same, so leaving the dialog still
            // grants the item at the current bonus.
            UGUIEventListener.Get(this.acceptButton).OnPointerClick(null);
        }

        protected override void HandleEscapeEvent()
        {
            this.PerformDefaultAction();
        }

        private void HandleRewardedVideoAvailableChangedEvent(bool available)
        {
            // The passed flag is ignored; the manager's current RewardedVideoAvailable value
            // decides the button's visibility.
            this.rewardButton.SetActive(IronSourceManager.Instance.RewardedVideoAvailable);
        }
        #endregion
    }
}
