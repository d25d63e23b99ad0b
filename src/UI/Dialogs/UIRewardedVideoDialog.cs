/*
 * Offers the player a rewarded video that doubles a mission's reward, and records the outcome on
 * the mission and the local player. Show stores the mission and fills in the reward text. The
 * video button is shown only while the ad manager reports a video as available; this is checked on
 * each data update and again on every availability change while the dialog is enabled. Clicking
 * the button plays the video, and its completion callback sets the multiplier and then hides the
 * dialog.
 */
namespace HorseHotel.UI.Dialogs
{
    using global::HorseHotel.Extensions;
    using global::HorseHotel.GameLogic.Items;
    using global::HorseHotel.GameLogic.Missions;
    using global::HorseHotel.GameLogic.Player;
    using global::HorseHotel.Platform.Ads;
    using global::HorseHotel.Platform.Social.Achievements;
    using elbeRo.UI.UGUI;
    using System;
    using UnityEngine;
    using UnityEngine.UI;
    using elbeRo.Singleton;
    using elbeRo.General;
    using elbeRo.Extensions;
    using elbeRo.UI;

    /// <summary>
    /// A class which represents the rewarded video dialog.
    /// </summary>
    [AddComponentMenu("HorseHotel/UI/Dialogs/UI: Rewarded Video Dialog")]
    public sealed class UIRewardedVideoDialog : AbstractDialog<UIRewardedVideoDialog>
    {
        #region Serialized Variables

        /// <summary>
        /// A reference to the video button.
        /// </summary>
        [SerializeField]
        [elbeRo.AssetVerifier.Attributes.VerifyNotNull]
        private GameObject videoButton;

        /// <summary>
        /// Label that shows the doubled reward text set in Show.
        /// </summary>
        [SerializeField]
        [elbeRo.AssetVerifier.Attributes.VerifyNotNull]
        private Text coinAmount;

        #endregion

        #region Private Variables

        /// <summary>
        /// Mission whose BonusMultiplier is written once the video finishes; it keeps the value
        /// from the last Show call.
        /// </summary>
        private MissionRecord currentMission = null;

        #endregion

        #region Initialization

        protected override void OnAwake()
        {
            base.OnAwake();

            // Registered once in Awake, so the handler is not added again each time the dialog is
            // shown.
            UGUIEventListener.Get(videoButton).onPointerClick += this.HandleVideoButtonClickEvent;
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            // The ad manager instance may be missing, so subscribing is skipped rather than
            // failing.
            if(IronSourceManager.Instance)
            {
                IronSourceManager.Instance.OnRewardedVideoAvailabilityChanged += this.HandleRewardedVideoAvailableChangedEvent;
            }
        }

        private void OnDisable()
        {
            if (IronSourceManager.Instance)
            {
                // Unsubscribes on disable so that a hidden dialog's button is not toggled by
                // availability changes.
                IronSourceManager.Instance.OnRewardedVideoAvailabilityChanged -= this.HandleRewardedVideoAvailableChangedEvent;
            }
        }

        public void Show(MissionRecord missionRecord, Action onHide)
        {
            this.currentMission = missionRecord;
            // A mission whose reward prints as "50" is shown as "2x 50".
            this.coinAmount.text = "2x " + missionRecord.GetReward().ToString();

            this.ShowInternal(onHide);
        }

        #endregion

        #region Updates

        protected override void UpdateDataInternal()
        {
            // Hides the video button whenever no rewarded video is ready, so the player can't
            // start one that can't play.
            this.videoButton.SetActive(global::elbeRo.Singleton.MonoBehaviourSingleton<IronSourceManager>.Instance.RewardedVideoAvailable);
        }

        /// <summary>
        /// A method which performs an action when the default action is called.
        /// </summary>
        protected override void PerformDefaultAction()
        {
            base.Hide();
        }

        #endregion

        #region Private Methods

        private void HandleVideoButtonClickEvent(GameObject button)
        {
            // The callback receives whether the video was shown, and it runs the same path whether
            // the video completed or not.
            IronSourceManager.Instance.ShowRewardedVideo("DefaultRewardedVideo", delegate (bool videoShown) 
            {
                if (this.currentMission)
                {
                    // A watched video gives a multiplier of 2 and a skipped or failed video gives
                    // 1; the assignment runs only when the mission reference tests true.
                    this.currentMission.BonusMultiplier = videoShown ? 2f : 1f;
                }
                LocalPlayer.Instance.WatchedRewardedVideo = videoShown;

                // Hides the dialog after the result is recorded, which runs the onHide action
                // passed to Show.
                this.PerformDefaultAction();
            });
        }

        private void HandleRewardedVideoAvailableChangedEvent(bool available)
        {
            // Ignores the event's argument and reads availability from the manager itself,
            // matching UpdateDataInternal.
            this.videoButton.SetActive(global::elbeRo.Singleton.MonoBehaviourSingleton<IronSourceManager>.Instance.RewardedVideoAvailable);
        }
        #endregion
    }
}
