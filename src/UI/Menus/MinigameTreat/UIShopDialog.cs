/*
 * Offers a single treat and a bundle of items for in-game credits, and adds the purchased items to
 * the local player. Show stores the item and a bundle, which is either given by the caller or the
 * first bundle found in the item database. UpdateDataInternal fills in prices, icons and the
 * title, and greys out the backgrounds of buttons the player can't afford. A single purchase adds
 * one item record, while a bundle purchase charges once and then adds each contained item through
 * a coroutine, with an animation of the item flying to its target.
 */
namespace HorseHotel.UI.Menus.MinigameTreat
{
    using global::HorseHotel.Extensions;
    using global::HorseHotel.GameLogic.Items;
    using global::HorseHotel.GameLogic.Player;
    using global::HorseHotel.Platform.Social.Achievements;
    using global::HorseHotel.UI.Dialogs;
    using elbeRo.Database;
    using elbeRo.Localization;
    using elbeRo.UI.UGUI;
    using System.Collections;
    using UnityEngine;
    using UnityEngine.UI;
    using elbeRo.General;
    using elbeRo.Extensions;

    /// <summary>
    /// A class which represents the purchase dialog.
    /// </summary>
    [AddComponentMenu("PetHotel/UI/Dialogs/UI: Shop Dialog")]
    public sealed class UIShopDialog : AbstractDialog<UIShopDialog>
    {
        #region Serialized Variables
        [SerializeField]
        [HeaderAttribute("Treat Settings")]
        [elbeRo.AssetVerifier.Attributes.VerifyNotNull]
        private Image icon;

        /// <summary>
        /// A reference to the buy button.
        /// </summary>
        [SerializeField]
        [elbeRo.AssetVerifier.Attributes.VerifyNotNull]
        private GameObject buyButton;
        
        [SerializeField]
        [elbeRo.AssetVerifier.Attributes.VerifyNotNull]
        private GameObject tile;

        /// <summary>
        /// A reference to the the price text.
        /// </summary>
        [SerializeField]
        [elbeRo.AssetVerifier.Attributes.VerifyNotNull]
        private Text priceText;
        
        [SerializeField]
        [elbeRo.AssetVerifier.Attributes.VerifyNotNull]
        private Text itemTitleText;
        
        [SerializeField]
        [elbeRo.AssetVerifier.Attributes.VerifyNotNull]
        [HeaderAttribute("Bundle Settings")]
        private Image bundleIcon;
        /// <summary>
        /// A reference to the bundle buy button.
        /// </summary>
        [SerializeField]
        [elbeRo.AssetVerifier.Attributes.VerifyNotNull]
        private GameObject bundleButton;

        [SerializeField]
        [elbeRo.AssetVerifier.Attributes.VerifyNotNull]
        private Text bundleTitleText;

        /// <summary>
        /// A reference to the the bundle price text.
        /// </summary>
        [SerializeField]
        [elbeRo.AssetVerifier.Attributes.VerifyNotNull]
        private Text bundlePriceText;
        
        [SerializeField]
        [elbeRo.AssetVerifier.Attributes.VerifyNotNull]
        [HeaderAttribute("Button States")]
        private Sprite defaultBackground;

        [SerializeField]
        [elbeRo.AssetVerifier.Attributes.VerifyNotNull]
        private Sprite disabledBackground;
        #endregion

        #region Private Variables

        private ItemSettings currentItem;
        private ItemSettings bundleItem;

        #endregion

        #region Initialization

        /// <summary>
        /// Both handlers are registered once in Awake and shared by every later Show.
        /// </summary>
        protected override void OnAwake()
        {
            base.OnAwake();

            UGUIEventListener.Get(this.buyButton).onPointerClick += this.HandleBuyButtonClickEvent;
            UGUIEventListener.Get(this.bundleButton).onPointerClick += this.HandleBundleButtonClickEvent;
        }

        /// <summary>
        /// A bundle passed in is offered as it is; otherwise the first bundle in the database is
        /// looked up.
        /// </summary>
        public void Show(ItemSettings item, ItemSettings bundleItem = null)
        {
            this.currentItem = item;
            // If no bundle is passed and the database lookup fails, bundleItem keeps the value
            // from an earlier Show.
            if (bundleItem != null)
            {
                this.bundleItem = bundleItem;
            }
            else
            {
                AbstractGenericObjectDatabase<ItemSettings> itemSettingsDatabase;
                if (elbeRo.Database.RuntimeDatabaseManager.TryGetDatabase(out itemSettingsDatabase))
                {
                    // Picks the first item in the database that has a bundle component.
                    this.bundleItem = itemSettingsDatabase.FindFirst(e => e.GetComponent<ItemBundleComponent>() != null);
                }
            }

            this.ShowInternal();
        }


        protected override void UpdateDataInternal()
        {

            priceText.text = this.currentItem.Price.ToCredits();
            icon.ApplySprite(this.currentItem.Image);
            itemTitleText.text = Localizer.Get(this.currentItem.Name);

            // The background only shows whether the item is affordable; the click handler checks
            // again before charging.
            buyButton.GetComponent<Image>().ApplySprite(LocalPlayer.Instance.CanAfford(currentItem.Price) ? this.defaultBackground : this.disabledBackground);

            
            // Without a bundle, the bundle controls keep whatever they last showed.
            if(this.bundleItem != null)
            {
                this.bundlePriceText.text = this.bundleItem.Price.ToCredits();
                this.bundleIcon.ApplySprite(this.bundleItem.Image);
                this.bundleButton.GetComponent<Image>().ApplySprite(LocalPlayer.Instance.CanAfford(bundleItem.Price) ? this.defaultBackground : this.disabledBackground);
            }
            
            
        }

        #endregion

        #region Event Handlers

        private void HandleBuyButtonClickEvent(GameObject button)
        {
            // Charges only when the player can afford the item and RemoveCredits succeeds, so a
            // failed deduction adds nothing.
            if (LocalPlayer.Instance.CanAfford(currentItem.Price))
            {
                if (LocalPlayer.Instance.RemoveCredits(currentItem.Price))
                {
                    LocalPlayer.Instance.AddItem(new ItemRecord(currentItem));
                    AchievementsManager.TrackAchievement("Treat_Buy");

                    var toPos = UICanvas.GetTargetPosition(currentItem);
                    // The item flies from the dialog's icon to the target position for its kind.
                    UICanvas.ShowItemCollectMessage(currentItem.Image, null, currentItem.PickSound, null , icon.transform.position, toPos);
                }
            }
            
        }

        private void HandleBundleButtonClickEvent(GameObject button)
        {
            // The bundle price is deducted once, and its items are then added one by one.
            if (this.bundleItem != null && LocalPlayer.Instance.CanAfford(bundleItem.Price))
            {
                if (LocalPlayer.Instance.RemoveCredits(bundleItem.Price))
                {
                    elbeRo.General.Coroutine.Create(AddBundleItems());
                }
            }

        }
        
        /// <summary>
        /// Reads bundleItem when it runs; a bundle of 5 items adds 5 records, tracks the
        /// achievement 5 times and spreads the animations over about 0.5 s.
        /// </summary>
        private IEnumerator AddBundleItems()
        {
            var toPos = UICanvas.GetTargetPosition(bundleItem);
            var bundleComponent = bundleItem.GetComponent<ItemBundleComponent>();
            for (int i = 0; i < bundleComponent.BundleItems.Count; i++)
            {
                var addedRecord = new ItemRecord(bundleComponent.BundleItems[i]);
                LocalPlayer.Instance.AddItem(addedRecord);
                AchievementsManager.TrackAchievement("Treat_Buy");

                UICanvas.ShowItemCollectMessage(bundleComponent.BundleItems[i].Image, null, bundleComponent.BundleItems[i].PickSound, null, bundleIcon.transform.position, toPos );
                // The 0.1 s wait staggers the flying icons so that they don't overlap.
                yield return new WaitForSeconds(0.1f);
            }
            
        }

        #endregion
    }
}
