/*
 * Lets the player set music and effects volume, restore purchases, sign out of the games service
 * and open a legal page, and shows the build version. OnAwake wires the sliders and buttons; Show
 * decides whether the restore button is visible and then opens the dialog, and UpdateDataInternal
 * copies the current audio volumes, version string and sign-in state into the widgets. Slider
 * changes go straight to the audio manager, so there is no separate save or cancel step.
 */
namespace HorseHotel.UI.Dialogs
{
    using UnityEngine;
    using elbeRo.UI.UGUI;
    using elbeRo.Extensions;
    using elbeRo;
    using Platform.Social.Achievements;

    [AddComponentMenu("HorseHotel/UI/Dialogs/UI: Options Dialog")]
    public sealed class UIOptionsDialog : AbstractDialog<UIOptionsDialog>
    {
        #region Inspector Variables   
        [SerializeField, elbeRo.AssetVerifier.Attributes.VerifyNotNull]
        private UnityEngine.UI.Slider musicSlider;
        [SerializeField, elbeRo.AssetVerifier.Attributes.VerifyNotNull]
        private UnityEngine.UI.Slider sfxSlider;
        [SerializeField, elbeRo.AssetVerifier.Attributes.VerifyNotNull]
        private GameObject restoreButton;
        [SerializeField, elbeRo.AssetVerifier.Attributes.VerifyNotNull]
        private GameObject logOutButton;
        [SerializeField, elbeRo.AssetVerifier.Attributes.VerifyNotNull]
        private GameObject legalButton;

        [SerializeField, elbeRo.AssetVerifier.Attributes.VerifyNotNull]
        private UnityEngine.UI.GridLayoutGroup grid;

        [SerializeField, elbeRo.AssetVerifier.Attributes.VerifyNotNullOrEmpty]
        private string germanLegalLink;
        [SerializeField, elbeRo.AssetVerifier.Attributes.VerifyNotNullOrEmpty]
        private string englishLegalLink;

        [SerializeField, elbeRo.AssetVerifier.Attributes.VerifyNotNull]
        private UnityEngine.UI.Text versionText;
        #endregion

        #region Private Methods
        protected override void OnAwake()
        {
            base.OnAwake();

            // The lambdas discard the value they receive and the handlers read slider.value
            // themselves, which holds the same number.
            this.musicSlider.onValueChanged.AddListener((value) => this.HandleMusicSliderChangedEvent());
            this.sfxSlider.onValueChanged.AddListener((value) => this.HandleSfxSliderChangedEvent());

            UGUIEventListener.Get(this.restoreButton).onPointerClick += this.HandleRestoreButtonClickEvent;
            UGUIEventListener.Get(this.legalButton).onPointerClick += this.HandleLegalButtonClickEvent;
            UGUIEventListener.Get(this.logOutButton).onPointerClick += this.HandleLogOutButtonClickEvent;
        }

        public void Show()
        {
            // Restoring purchases is offered only on the iPhone player; every other platform hides
            // the button.
            this.restoreButton.SetActive(Application.platform == RuntimePlatform.IPhonePlayer);
            this.ShowInternal(null);
        }

        protected override void UpdateDataInternal()
        {
            // The short commit comes from runtime player settings and falls back to an empty
            // string, so the label reads as the bundle version followed by the commit in
            // parentheses, or by empty parentheses when none is stored.
            string commit = elbeRo.Platform.RuntimePlayerSettings.Get("gitShortCommit", string.Empty);
            this.versionText.text = $"{elbeRo.Platform.RuntimePlayerSettings.BundleVersion} ({commit})";

            // Setting a slider value raises its onValueChanged event when the value differs, which
            // writes the same volume straight back to the audio manager.
            this.musicSlider.value = elbeRo.Audio.AudioManager.GetVolume(elbeRo.Audio.AudioManager.musicCategoryId);
            this.sfxSlider.value = elbeRo.Audio.AudioManager.GetVolume(elbeRo.Audio.AudioManager.sfxCategoryId);

            // The log-out button only appears while the achievements service reports an
            // authenticated player.
            bool loggedIn = AchievementsManager.Instance.IsAuthenticated;
            this.logOutButton.SetActive(loggedIn);
        }
        private void HandleLogOutButtonClickEvent(GameObject button)
        {
            // Guarded on authentication so a click after sign-out does nothing. Signing out also
            // stores false under the automatic log-in preference key, and the button is hidden at
            // once rather than at the next data update.
            if (AchievementsManager.Instance.IsAuthenticated)
            {
                GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
                elbeRo.Platform.PlayerPrefsManager.SetBool("GooglePlay.LogInAutomatically", false);
                this.logOutButton.SetActive(false);
            }
        }

        private void HandleMusicSliderChangedEvent()
        {
            elbeRo.Audio.AudioManager.SetVolume(elbeRo.Audio.AudioManager.musicCategoryId, this.musicSlider.value);
        }
        private void HandleSfxSliderChangedEvent()
        {
            elbeRo.Audio.AudioManager.SetVolume(elbeRo.Audio.AudioManager.sfxCategoryId, this.sfxSlider.value);
        }

        private void HandleRestoreButtonClickEvent(GameObject button)
        {
            Platform.IAP.IAPManager.Instance.RestoreTransactions();
        }
        private void HandleLegalButtonClickEvent(GameObject button)
        {
            // Any current language whose name contains "German", in any letter case, opens the
            // German link; every other language opens the English one.
            if (elbeRo.Localization.Localizer.CurrentLanguage.ContainsIgnoreCase("German"))
            {
                Application.OpenURL(this.germanLegalLink);
            }
            else
            {
                Application.OpenURL(this.englishLegalLink);
            }
        }
        #endregion
    }
}
