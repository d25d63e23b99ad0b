using System;
using System.Collections.Generic;
using HorseHotel.GameLogic.Player;
using elbeRo;
using elbeRo.Attributes;
using elbeRo.AssetVerifier.Attributes;
using elbeRo.Audio;
using elbeRo.Database;
using elbeRo.Platform;
using UnityEngine;

namespace HorseHotel.Platform.IAP
{
	/// <summary>
	/// IAP item settings.
	/// </summary>
	public sealed class IAPItemSettings : IdAsset
	{
		/// <summary>
		/// Secret used to protect the locally stored purchase state.
		/// </summary>
		private const string encryptionSecret = "<encryption-secret>";

		#region Serialized Properties
		/// <summary>
		/// Name of the item.
		/// This will be used as loca id.
		/// </summary>
		[SerializeField] [Tooltip("This will be used as loca id.")] 
		[VerifyLocalizationAvailable]
		[LocalizedString] [HideInInspector]
		private string itemName;

		/// <summary>
		/// The item description.
		/// </summary>
		[SerializeField] [VerifyLocalizationAvailable] [LocalizedString] 
		[HideInInspector]
		private string itemDescription;

		/// <summary>
		/// The item preview prefab.
		/// </summary>
		[SerializeField] [VerifyNotNull]
		private GameObject previewPrefab;

		/// <summary>
		/// iOS sku.
		/// </summary>
		[SerializeField]
		private string iOSSku;

		/// <summary>
		/// Amazon Sku.
		/// </summary>
		[SerializeField]
		private string amazonSku;

		/// <summary>
		/// Google Sku.
		/// </summary>
		[SerializeField]
		private string googleSku;

		/// <summary>
		/// The components associated with this IAP item.
		/// </summary>
		[SerializeField] [HideInInspector] [VerifyNotNull] [VerifyContiguous]
		private List<AbstractIAPItemComponent> components;

		/// <summary>
		/// Cost in soft currency.
		/// </summary>
		[SerializeField]
		private int softCurrency;

		/// <summary>
		/// New indicator.
		/// </summary>
		[SerializeField]
		private bool isNew;

		/// <summary>
		/// The purchase sound.
		/// </summary>
		[SerializeField] [VerifyNotNull] 
		[Header("Sound")]
		private AudioObject purchaseSound;

		/// <summary>
		/// Display in shop indicator.
		/// </summary>
		[SerializeField] private bool displayInShop = true;
		#endregion

		#region Public Properties
		/// <summary>
		/// Gets the name of the item.
		/// </summary>
		/// <value>The name of the item.</value>
		public string Name { get { return itemName; } }

		/// <summary>
		/// Gets the item Description.
		/// </summary>
		/// <value>The description.</value>
		public string Description { get { return itemDescription; } }

		/// <summary>
		/// Gets the item preview prefab.
		/// </summary>
		/// <value>The preview prefab.</value>
		public GameObject PreviewPrefab
		{
			get { return previewPrefab; }
		}

		/// <summary>
		/// Gets the sku of this item for the current platform.
		/// </summary>
		/// <value>The sku.</value>
		public string Sku
		{
			get
			{
#if UNITY_IOS
                return iOSSku;
#elif AMAZON
                return amazonSku;
#else
                return googleSku;
#endif
			}
		}

		/// <summary>
		/// Gets how much the item costs in soft currency.
		/// </summary>
		/// <value>The soft currency.</value>
		public int SoftCurrency
		{
			get { return softCurrency; }
		}

		/// <summary>
		/// Gets or sets whether this item is purchased or not.
		/// </summary>
		/// <value><c>true</c> if this instance is purchased; otherwise, <c>false</c>.</value>
		public bool IsPurchased
		{
			get
			{
				// Check with IAP manager first:
				bool isPurchased = IAPManager.Instance.HasPurchased(Sku);

				if (!isPurchased)
				{
					// As fallback, do our own check:
					isPurchased = PlayerPrefsManager.GetBool("AbstractIAPItem.IsPurchased." + Sku, false, encryptionSecret);
				}

				return isPurchased;
			}
			
			set
			{
				PlayerPrefsManager.SetBool("AbstractIAPItem.IsPurchased." + Sku, value, encryptionSecret);
			}
		}

		/// <summary>
		/// Gets whether this item is new or not.
		/// </summary>
		/// <value><c>true</c> if this instance is new; otherwise, <c>false</c>.</value>
		public bool IsNew { get { return isNew; } }

		/// <summary>
		/// Gets whether this item can be displayed in the shop or not.
		/// </summary>
		/// <value><c>true</c> if display in shop is enabled; otherwise, <c>false</c>.</value>
		public bool DisplayInShop
		{
			get
			{
				bool result = displayInShop;

				int count = components.Count;
				for (int i = 0; i < count; i++)
				{
					var component = components[i];
					result &= component.DisplayInShop;
				}

				return result;
			}
		}
		#endregion

		#region Private Methods
		private void OnEnable()
		{
			if (components == null) components = new List<AbstractIAPItemComponent>();
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Purchase this item.
		/// </summary>
		public void Purchase()
		{
			IAPManager.Instance.PurchaseItem(Sku);
		}

		/// <summary>
		/// Tries the coin purchase.
		/// </summary>
		/// <returns><c>true</c>, if coin purchase was completed, <c>false</c> otherwise.</returns>
		public bool TryCoinPurchase()
		{
			PlayerRecord record = LocalPlayer.Instance.IsInitialized ? LocalPlayer.Instance.Record : LocalPlayer.LoadRecord();

			if (record.CanAfford(SoftCurrency))
			{
				record.TryRemoveCredits(SoftCurrency);
				IAPManager.Instance.AddItemToInventory(Sku);
				OnPurchased(false);

				return true;
			}

			return false;
		}

		/// <summary>
		/// Called when this item was purchased.
		/// </summary>
		public void OnPurchased(bool restored)
		{
			IsPurchased = true;

			int count = components.Count;
			for (int i = 0; i < count; i++)
			{
				var component = components[i];
				component.OnPurchased(restored);
			}
            if (!restored)
            {
                // Play sound:
                AudioManager.Play(purchaseSound);
            }
		    
		}

        public AbstractIAPItemComponent GetComponent(Type type)
        {
            int count = components.Count;
            for (int i = 0; i < count; i++)
            {
                var component = components[i];
                if (component && type.IsAssignableFrom(component.GetType())) return component;
            }

            return null;
        }

        public T GetComponent<T>() where T : AbstractIAPItemComponent
        {
            AbstractIAPItemComponent component = GetComponent(typeof (T));
            if (component != null)
                return (T)component;

            return null;
        }

        public List<AbstractIAPItemComponent> GetComponents()
        {
            return components;
        }

		#endregion
	}
}
