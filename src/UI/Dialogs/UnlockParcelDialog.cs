/*
 * Offers to unlock a paddock parcel for coins. Show stores the ParcelRecord and calls
 * ShowInternal. UpdateDataInternal then fills the icon, localized title and description, price and
 * button background from the parcel's Settings. The unlock button's handler is registered once in
 * OnAwake. It spends the price through the local player, and only when that succeeds does it play
 * the purchase sound, unlock the parcel through its controller and hide.
 */
namespace HorseHotel.UI.Dialogs
{
    using global::HorseHotel.GameLogic;
    using global::HorseHotel.GameLogic.Items;
    using global::HorseHotel.GameLogic.Player;
    using global::HorseHotel.GameLogic.World.Paddock;
    using elbeRo.Localization;
    using UnityEngine;
    using UnityEngine.UI;
    using global::HorseHotel.Extensions;
    using elbeRo.Audio;
    using elbeRo.Extensions;
    using elbeRo.UI.UGUI;
    using AssetVerifier = elbeRo.AssetVerifier;

    [AddComponentMenu("HorseHotel/UI/Dialogs/UI: Unlock Parcel Dialog")]
    public class UnlockParcelDialog : AbstractDialog<UnlockParcelDialog>
    {
        #region Fields
        [AssetVerifier.Attributes.VerifyNotNull, SerializeField, Header("Buttons")]
        private GameObject unlockButton;

        [AssetVerifier.Attributes.VerifyNotNull, SerializeField, Header("Images")]
        private Image image;

        [AssetVerifier.Attributes.VerifyNotNull, SerializeField]
        private Image icon;

        [AssetVerifier.Attributes.VerifyNotNull, SerializeField, Header("Text")]
        private Text softCurrencyText;

        [AssetVerifier.Attributes.VerifyNotNull, SerializeField]
        private Text titleText;

        [AssetVerifier.Attributes.VerifyNotNull, SerializeField]
        private Text descriptionText;

        [AssetVerifier.Attributes.VerifyNotNull, SerializeField, Header("Sound")]
        private AudioObject purchaseSound;

        [AssetVerifier.Attributes.VerifyNotNull, SerializeField, Header("Button State")]
        private Sprite defaultBackground;

        [AssetVerifier.Attributes.VerifyNotNull, SerializeField]
        private Sprite disabledBackground;

        /// <summary>
        /// Set by Show and read both when the dialog is filled and when the button is clicked.
        /// </summary>
        private ParcelRecord currentParcel;
        #endregion

        #region Protected Methods
        protected override void OnAwake()
        {
            base.OnAwake();

            // Registered once for the lifetime of the component; it is not removed on disable.
            UGUIEventListener.Get(this.unlockButton).onPointerClick += HandleUnlockButtonClickEvent;
        }
        #endregion

        #region Public Methods
        public void Show(ParcelRecord parcel, System.Action onHide = null)
        {
            this.currentParcel = parcel;

            this.ShowInternal(onHide);
        }
        #endregion

        #region AbstractDialog
        #region AbstractDialog<T>
        protected override void UpdateDataInternal()
        {
            var config = this.currentParcel.Settings;

            this.image.ApplySprite(config.UnlockIcon, true);

            string title = Localizer.Get(config.TitleLoca);
            string description = Localizer.Get(config.DescriptionLoca);

            this.descriptionText.text = description;
            this.titleText.text = title;

            int coinPrice = config.CoinPrice;
            // "n0" adds group separators and no decimals, e.g. 12500 becomes "12,500" under an
            // English culture.
            this.softCurrencyText.text = coinPrice.ToString("n0");

            var player = LocalPlayer.Instance;

            // The background only shows whether the player can afford the parcel. The button stays
            // clickable, so the real check is RemoveCredits in the click handler.
            this.unlockButton.GetComponent<Image>().ApplySprite(player.CanAfford(coinPrice) ? this.defaultBackground : this.disabledBackground, true);
        }
        #endregion
        #endregion

        #region EventHandlers
        private void HandleUnlockButtonClickEvent(GameObject button)
        {
            var parcelConfig = this.currentParcel.Settings;
            // If the player lacks the credits, nothing happens and the dialog stays open.
            if(LocalPlayer.Instance.RemoveCredits(parcelConfig.CoinPrice))
            {
                AudioManager.Play(this.purchaseSound);

                this.currentParcel.Controller.UnlockParcel();

                this.Hide();
            }
        }
        #endregion
    }
}
