/*
 * One shop cell that shows an IAP item's preview model, texts, status markers and purchase
 * buttons. UpdateData binds an item, rebuilds the preview only when the item changes, and fills in
 * prices from the IAP manager; when that lookup fails, it falls back to localized database text
 * and shows no buttons. Real-money buys go through Item.Purchase and show their effect when the
 * manager's purchase event names this cell's SKU, while coin buys complete locally and fire the
 * item-update event. Handlers are attached on enable and detached when the cell returns to the
 * pool.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using HorseHotel.Platform;
using HorseHotel.Platform.IAP;
using HorseHotel.GameLogic.Player;
using elbeRo.EventSystems;
using elbeRo.EventSystems.Events;
using elbeRo.General;
using elbeRo.Localization;
using elbeRo.Pooling;
using elbeRo.Singleton;
using elbeRo.UI.UGUI;
using elbeRo.Extensions;


namespace HorseHotel.UI.Dialogs.IAP
{
    [AddComponentMenu("HorseHotel/UI/Dialogs/UI: IAP Shop Item")]
    public sealed class IAPShopItem : CachedMonoBehaviour, IPointerClickHandler
    {
        #region Property
        public IAPItemSettings Item { get; private set; }
		#endregion Property

		#region Variables
		#region Serialized Variables
		[SerializeField]
		[elbeRo.AssetVerifier.Attributes.VerifyNotNull]
		Transform previewContainer;

		[SerializeField]
		[elbeRo.AssetVerifier.Attributes.VerifyNotNull]
		[Header("Buttons")]
		GameObject buyButton;

        [SerializeField]
        [elbeRo.AssetVerifier.Attributes.VerifyNotNull]
        GameObject cardButton;

        [SerializeField]
        [elbeRo.AssetVerifier.Attributes.VerifyNotNull]
        GameObject coinPurchaseButton;

        [SerializeField]
		[elbeRo.AssetVerifier.Attributes.VerifyNotNull]
		[Header("Texts")]
		Text titleText;

		[SerializeField]
		[elbeRo.AssetVerifier.Attributes.VerifyNotNull]
		Text descriptionText;

		[SerializeField]
		[elbeRo.AssetVerifier.Attributes.VerifyNotNull]
		Text priceText;

        [SerializeField]
        [elbeRo.AssetVerifier.Attributes.VerifyNotNull]
        Text coinPriceText;

        [SerializeField]
		[elbeRo.AssetVerifier.Attributes.VerifyNotNull]
		[Header("Status Indicator")]
		GameObject boughtIndicator;

		[SerializeField]
		[elbeRo.AssetVerifier.Attributes.VerifyNotNull]
		GameObject newIndicator;

		[SerializeField]
		[elbeRo.AssetVerifier.Attributes.VerifyNotNull]
		[Header("Button State")]
		Sprite defaultBackground;

		[SerializeField]
		[elbeRo.AssetVerifier.Attributes.VerifyNotNull]
		Sprite disabledBackground;

		[SerializeField]
		[elbeRo.AssetVerifier.Attributes.VerifyNotNull]
		[Header("Effects")]
		GameObject purchaseEffect;
		#endregion Serialized Variables

		/// <summary>
		/// Instance of the item's preview prefab under previewContainer; destroyed and rebuilt when
		/// the bound item changes.
		/// </summary>
		GameObject		previewInstance;

		/// <summary>
		/// Animator on the preview, or null when there is no preview or the preview has none; every
		/// animator call checks it first.
		/// </summary>
		Animator		previewAnimator;
        int             unlockedHash;
        int             randomOffsetHash;
		#endregion Variables

		#region Draw
		protected override void OnEnable()
        {
            base.OnEnable();

			// Register callbacks
			UGUIEventListener.Get(buyButton).onPointerClick	-= HandleBuyButtonClickEvent;
			// Removing before adding keeps a single subscription even when a pooled cell is
			// enabled again without having been returned first.
			UGUIEventListener.Get(buyButton).onPointerClick += HandleBuyButtonClickEvent;

			// The card button shares the buy handler, so both buttons start the same real-money
			// purchase.
			UGUIEventListener.Get(cardButton).onPointerClick	-= HandleBuyButtonClickEvent;
			UGUIEventListener.Get(cardButton).onPointerClick += HandleBuyButtonClickEvent;

			UGUIEventListener.Get(coinPurchaseButton).onPointerClick	-= HandleCoinPurchaseButtonClickEvent;
			UGUIEventListener.Get(coinPurchaseButton).onPointerClick	+= HandleCoinPurchaseButtonClickEvent;

			IAPManager.Instance.OnPurchaseFinished -= HandlePurchaseFinishedEvent;
			IAPManager.Instance.OnPurchaseFinished += HandlePurchaseFinishedEvent;

            unlockedHash = Animator.StringToHash("IsUnlocked");
            randomOffsetHash = Animator.StringToHash("RandomOffset");
        }



		public void UpdateData()
		{
			UpdateData(Item);
		}



		public void UpdateData(IAPItemSettings item)
		{
			// Only a change of item rebuilds the preview and sets a random RandomOffset value and
			// the shopIsLoaded flag; plain refreshes keep the existing instance.
			if (item != Item)
			{
				UpdatePreview(item);

				if (previewAnimator)
				{
					previewAnimator.SetFloat(randomOffsetHash, Random.value);
					previewAnimator.SetBool("shopIsLoaded", true);
				}
			}

			Item = item;


			if (previewAnimator)
			{
				previewAnimator.SetBool(unlockedHash, item.IsPurchased);
			}

			bool isConnected	 = IAPManager.Instance.IsConnected;
			bool isBought		 = item.IsPurchased;
			// The new marker is suppressed once the item is bought, so at most one of the two
			// markers shows.
			bool isNew			 = item.IsNew && !isBought;

			boughtIndicator.SetActive(isBought);
			newIndicator.SetActive(isNew);

			string title	 = Localizer.Get(item.Name);
			string localized = Localizer.Get(item.Description);

			string stringInCents = string.Empty;


			// Set default data from IAPItemDatabase
			descriptionText.text	= localized;
			titleText.text			= title;

			// Disable all the buttons
			buyButton.gameObject.SetActive(false);
            coinPurchaseButton.SetActive(false);


            string linkString = string.Empty;
            // On success the manager's description replaces the localized one, and stringInCents
            // becomes the price text.
            if (!IAPManager.Instance.TryGetIAPData(Item.Sku, out linkString, out localized, out stringInCents))
            {
				Debug.LogError("UIIAPShopItem.UpdateData: Failed to retrieve IAP item data - sku: " + Item.Sku);
			}
			else
			{
				PlayerRecord record	 = LocalPlayer.Instance.IsInitialized ? LocalPlayer.Instance.Record : LocalPlayer.LoadRecord();

				titleText.text		 = title;
				descriptionText.text = localized;
				priceText.text		 = stringInCents;
                // Uses the number format of the culture named by the localized CultureInfo entry;
                // for example, 12500 shows as 12,500 under en-US and as 12.500 under de-DE.
                coinPriceText.text   = Item.SoftCurrency.ToString("#,##0", new CultureInfo(Localizer.Get("CultureInfo")));

                // Real-money buying needs a connection. The coin button appears whenever the item
                // has a coin price above zero, and an unaffordable price only swaps its sprite to
                // the disabled one.
                buyButton.gameObject.SetActive(!isBought && isConnected);
                coinPurchaseButton.SetActive(!isBought && Item.SoftCurrency > 0);
                coinPurchaseButton.GetComponent<Image>().ApplySprite(record.CanAfford(Item.SoftCurrency) ? defaultBackground : disabledBackground, true);
            }
		}



		void ClearPreview()
		{
			if (previewInstance)
			{
				Destroy(previewInstance);
				previewInstance = null;
			}

			previewAnimator = null;
		}



		void UpdatePreview(IAPItemSettings item)
		{
			ClearPreview();

			// Uses the Unity object check, so a null item or a missing preview prefab leaves the
			// cell without a preview or an animator.
			if (item && item.PreviewPrefab)
			{
				previewInstance	 = Instantiate(item.PreviewPrefab, previewContainer);
				previewInstance.transform.localPosition	 = Vector3.zero;

				previewAnimator	 = previewInstance.GetComponent<Animator>();
			}
		}
		#endregion Draw

		#region UI Event Handling
		void HandleBuyButtonClickEvent(GameObject button)
        {
			if ( Item.IsPurchased )
				return;

			PlayerRecord record	 = LocalPlayer.Instance.IsInitialized ? LocalPlayer.Instance.Record : LocalPlayer.LoadRecord();
			// Tracking gets the player's day count, or 0 when no record is available.
			Tracking.LogIAPEvent(Item.name, "IAP Klick", record ? record.Days : 0);

			Item.Purchase();
        }



        void HandleCoinPurchaseButtonClickEvent(GameObject go)
        {
			if ( Item.IsPurchased )
				return;
			
			PlayerRecord record	 = LocalPlayer.Instance.IsInitialized ? LocalPlayer.Instance.Record : LocalPlayer.LoadRecord();
			Tracking.LogIAPEvent(Item.name, "Coin Klick", record ? record.Days : 0);

			if (Item.TryCoinPurchase())
			{
				// The shop dialog listens for this event and refreshes all cells on the next
				// frame; the direct call then plays this cell's effect as a successful,
				// non-restored purchase.
				elbeRo.EventSystems.EventSystem.Instance.SendEvent<UpdateIAPItemsEvent>(null);
				HandlePurchaseFinishedEvent(true, Item.Sku, false);
			}
        }
		#endregion UI Event Handling

		#region IAPManager Event Handling
		void HandlePurchaseFinishedEvent(bool success, string sku, bool restored)
		{
			// Every enabled cell receives every purchase. The SKU match limits the effect to the
			// cell that was bought, and the null check covers cells whose item was cleared.
			if ( success && Item != null && sku.Equals(Item.Sku) )
			{
				// Play effect.
				GameObjectPool.Instantiate(purchaseEffect, GetComponentInParent<CanvasGroup>().transform, cachedTransform.position);
			}
		}
		#endregion IAPManager Event Handling



        #region IGameObjectPoolEvent Event Handling
        /// <summary>
        /// Detaches all handlers and the bound item so a pooled cell no longer reacts to purchases;
        /// OnEnable registers them again.
        /// </summary>
        void OnReturnedToPool()
        {
			// Clean up events
			IAPManager.Instance.OnPurchaseFinished	 -= HandlePurchaseFinishedEvent;
			UGUIEventListener.Get(buyButton).onPointerClick		-= HandleBuyButtonClickEvent;
			UGUIEventListener.Get(cardButton).onPointerClick	-= HandleBuyButtonClickEvent;
			UGUIEventListener.Get(coinPurchaseButton).onPointerClick	-= HandleCoinPurchaseButtonClickEvent;

            Item = null;

			ClearPreview();
        }



        /// <summary>
        /// Left empty; the cell itself does nothing on click, and only its buttons react.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            
        }
        #endregion
    }
}
