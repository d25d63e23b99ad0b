/*
 * Shows a tutorial message with an optional picture, and closes it with an OK button or the escape
 * key. Show stores the sprite and localization id, and UpdateDataInternal applies them when the
 * dialog is built.
 */
namespace  HorseHotel.UI.Dialogs
{
    using elbeRo.Localization;
    using elbeRo.UI.UGUI;
    using UnityEngine;
    using UnityEngine.UI;
    using elbeRo.Extensions;

    /// <summary>
    /// A class which represents the tutorial dialog.
    /// </summary>
    [AddComponentMenu("HorseHotel/UI/Dialogs/UI: Tutorial Dialog")]
    public sealed class UITutorialDialog : AbstractDialog<UITutorialDialog>
    {
        #region Serialized Variables

        /// <summary>
        /// Optional, unlike the other references; if it is not assigned, only the message is shown.
        /// </summary>
        [SerializeField]
        private Image image;

        /// <summary>
        /// A reference to the message text.
        /// </summary>
        [SerializeField]
        [elbeRo.AssetVerifier.Attributes.VerifyNotNull]
        private Text message;

        /// <summary>
        /// A reference to the OK button.
        /// </summary>
        [SerializeField]
        [elbeRo.AssetVerifier.Attributes.VerifyNotNull]
        private GameObject okButton;

        #endregion

        #region Private Variables

        /// <summary>
        /// Localization key that is resolved to text each time the data is updated.
        /// </summary>
        private string messageLocaId;

        private Sprite sprite;

        #endregion

        #region Initialization

        protected override void OnAwake()
        {
            base.OnAwake();

            // Registered once in Awake so that each later Show reuses the same handler.
            UGUIEventListener.Get(this.okButton).onPointerClick += this.HandleOKButtonClickEvent;
        }

        #endregion

        #region Public Methods

        public void Show(Sprite sprite, string messageLocaId)
        {
            this.sprite = sprite;
            this.messageLocaId = messageLocaId;

            // Build up the information and show the dialog.
            this.ShowInternal();
        }

        #endregion

        protected override void UpdateDataInternal()
        {
            if (this.image)
            {
                // The picture is hidden when no sprite is given, so a text-only step leaves no
                // empty frame.
                this.image.gameObject.SetActive(sprite != null);
                this.image.ApplySprite(this.sprite);
            }

            this.message.text = Localizer.Get(this.messageLocaId);
        }

        #region Event Handlers

        private void HandleOKButtonClickEvent(GameObject button)
        {
            // Hide the dialog.
            this.Hide();
        }

        protected override void HandleEscapeEvent()
        {
            // Escape acts as a click on OK, so both ways of closing go through
            // HandleOKButtonClickEvent.
            UGUIEventListener.Get(this.okButton).OnPointerClick();
        }

        #endregion
    }
}
