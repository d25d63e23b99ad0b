/*
 * Shows an icon and a fill bar driven by a caller-supplied progress function, with an optional
 * back button. Show stores the icon, getter, flags and back callback; Update then polls the getter
 * each frame to set the bar's fill amount until Hide clears the getter. Whether the current menu
 * is hidden while the dialog shows comes from the hideMenu flag passed to Show.
 */
namespace HorseHotel.UI.Dialogs
{
    using System;
    using UnityEngine;
    using elbeRo.Audio;
    using elbeRo.Extensions;
    using Menus;

    [AddComponentMenu("HorseHotel/UI/Dialogs/UI: ProgressDialog")]
    public sealed class UIProgressDialog : AbstractDialog<UIProgressDialog>
    {
        #region Inspector Variables
        [SerializeField, elbeRo.AssetVerifier.Attributes.VerifyNotNull]
        private UnityEngine.UI.Image image;
        [SerializeField, elbeRo.AssetVerifier.Attributes.VerifyNotNull]
        private UnityEngine.UI.Image progressBar;
        #endregion

        #region Private Variables
        private Func<float> progressGetter = null;
        private Sprite currentIcon = null;
        private bool showBackButton = false;
        private bool hideMenu = false;
        private Action backButtonCallback;
        #endregion

        #region Properties
        /// <summary>
        /// Backed by the flag passed to Show, so each Show call decides it anew, with false as the
        /// default argument.
        /// </summary>
        public override bool HideCurrentMenu
        {
            get
            {
                return this.hideMenu;
            }
            set
            {
                this.hideMenu = value;
            }
        }
        #endregion

        #region Private Methods
        protected override void Update()
        {
            base.Update();
            // A null getter, as after Hide, leaves the bar at its last fill amount.
            if (progressGetter != null)
            {
                this.progressBar.fillAmount = this.progressGetter.Invoke();
            }
        }

        /// <summary>
        /// Left empty, so the default action does nothing for this dialog.
        /// </summary>
        protected override void PerformDefaultAction()
        {

        }

        public void Show(Sprite icon, Func<float> progressGetter, bool hideMenu = false, bool showBackButton = false, Action backButtonCallback = null)
        {
            this.progressGetter = progressGetter;
            this.currentIcon = icon;
            this.showBackButton = showBackButton;
            this.backButtonCallback = backButtonCallback;
            this.hideMenu = hideMenu;
            this.closeButton.SetActive(showBackButton);
            this.ShowInternal(null);
        }
        public override bool Hide(Action onComplete = null)
        {
            // Cleared before hiding so Update and later data updates stop calling the getter.
            this.progressGetter = null;

            return base.Hide(onComplete);
        }

        protected override void UpdateDataInternal()
        {
            // A null sprite converts to false, so the icon object is hidden when Show received no
            // icon.
            this.image.gameObject.SetActive(this.currentIcon);
            this.image.ApplySprite(this.currentIcon, updateNativeSize: true);
            this.closeButton.SetActive(this.showBackButton);

            if (this.progressGetter != null && this.progressBar)
            {
                this.progressBar.fillAmount = this.progressGetter.Invoke();
            }
        }

        protected override void HandleCloseButtonClickedEvent(GameObject go)
        {
            base.HandleCloseButtonClickedEvent(go);
            // The base close handling runs first, then the optional back callback given to Show.
            this.backButtonCallback?.Invoke();
        }
        #endregion
    }
}
