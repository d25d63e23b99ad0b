/*
 * Shows a mission briefing with the horse and owner portraits and reports the player's answer to a
 * caller. Show stores the mission record and an Action<bool> callback, and UpdateDataInternal
 * fills the widgets from that stored record, so Show must come before any data update. Accept and
 * skip clicks both go through AcceptOrDenyMission, which hides the dialog and, in the callback
 * handed to Hide, plays the accept sound when accepted and passes true or false to the stored
 * callback. The default action and the escape handler both simulate an accept click.
 */
namespace HorseHotel.UI.Dialogs
{
    using System;
    using UnityEngine;
    using elbeRo.UI.UGUI;
    using elbeRo.Extensions;
    using HorseHotel.GameLogic.Missions;

    [AddComponentMenu("HorseHotel/UI/Dialogs/UI: MissionStart Dialog")]
    public sealed class UIMissionStartDialog : AbstractDialog<UIMissionStartDialog>
    {
        #region Inspector Variables
        [SerializeField, Header("Dynamic Data"), elbeRo.AssetVerifier.Attributes.VerifyNotNull]
        private UnityEngine.UI.Image horsePortrait;
        [SerializeField, elbeRo.AssetVerifier.Attributes.VerifyNotNull]
        private UnityEngine.UI.Text briefingTextLabel;
        [SerializeField, elbeRo.AssetVerifier.Attributes.VerifyNotNull]
        private UnityEngine.UI.Image ownerPortrait;

        [SerializeField, Header("Buttons"), elbeRo.AssetVerifier.Attributes.VerifyNotNull]
        private GameObject acceptButton;
        [SerializeField, elbeRo.AssetVerifier.Attributes.VerifyNotNull]
        private GameObject skipButton;

        [SerializeField, elbeRo.AssetVerifier.Attributes.VerifyNotNull, Header("Sound")]
        private elbeRo.Audio.AudioObject missionAcceptedSound;
        #endregion

        #region Private Variables
        private MissionRecord currentMission;
        private Action<bool> onAccepted;
        #endregion

        #region Private Methods
        protected override void OnAwake()
        {
            base.OnAwake();

            // Assigning with = rather than += replaces any handler already on each button's
            // listener, so each button ends up with exactly this one click handler.
            UGUIEventListener.Get(this.acceptButton).onPointerClick = this.HandleAcceptButtonClickEvent;
            UGUIEventListener.Get(this.skipButton).onPointerClick = this.HandleSkipButtonClickEvent;
        }
        public void Show(MissionRecord missionRecord, Action<bool> onAccepted)
        {
            this.currentMission = missionRecord;
            this.onAccepted = onAccepted;

            this.ShowInternal(null);
        }

        protected override void UpdateDataInternal()
        {
            this.briefingTextLabel.text = this.currentMission.GetLocalizedBriefing();
            this.horsePortrait.ApplySprite(this.currentMission.Horse.Settings.PortraitImage);
            this.ownerPortrait.ApplySprite(this.currentMission.Owner.Settings.Portrait);

            // The skip button is hidden on each data update, so once UpdateDataInternal has run
            // accept is the only visible choice.
            if (this.skipButton)
            {
                this.skipButton.SetActive(false);
            }
        }
        protected override void PerformDefaultAction()
        {
            // Ignored while the dialog is already hiding, so a repeated default action does not
            // trigger a second AcceptOrDenyMission call.
            if (!this.IsHiding)
            {
                UGUIEventListener.Get(this.acceptButton).OnPointerClick(null);
            }
        }

        private void AcceptOrDenyMission(bool accept)
        {
            // The sound and the result callback run inside the callback given to Hide rather than
            // right away; a null onAccepted is skipped by the null-conditional call.
            this.Hide(() =>
            {
                if (accept)
                {
                    elbeRo.Audio.AudioManager.Play(this.missionAcceptedSound);
                }
                this.onAccepted?.Invoke(accept);
            });
        }
        private void HandleAcceptButtonClickEvent(GameObject go)
        {
            this.AcceptOrDenyMission(true);
        }
        private void HandleSkipButtonClickEvent(GameObject go)
        {
            this.AcceptOrDenyMission(false);
        }


        /// <summary>
        /// Escape counts as accepting, not skipping, and unlike the default action it is not gated
        /// on IsHiding.
        /// </summary>
        protected override void HandleEscapeEvent()
        {
            UGUIEventListener.Get(this.acceptButton).OnPointerClick(null);
        }
        #endregion
    }
}
