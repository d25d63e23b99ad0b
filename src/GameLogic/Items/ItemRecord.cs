/*
 * Saved item instance: it stores the id of an ItemSettings asset plus its own price and count. It
 * resolves the settings asset lazily through RuntimeDatabaseManager and caches it in a field that
 * is not serialized. Name, description and icon are all read through that resolved asset.
 */
using System;
using System.Runtime.Serialization;
using UnityEngine;

using elbeRo.Database;
using elbeRo.Debugging;
using elbeRo.Localization;

namespace HorseHotel.GameLogic.Items
{
	[System.Serializable]
	[DataContract]
    public sealed class ItemRecord : elbeRo.Serialization.SerializedUnique
	{
		[NonSerialized]
		[IgnoreDataMember]
		private ItemSettings cachedItem = null;

		[SerializeField]
		[DataMember]
		private string itemSettingsId = IdAsset.InvalidId;
        [SerializeField]
        [DataMember]
        private ItemAttributes attributes = new ItemAttributes();
        

        [IgnoreDataMember]
    	public string ItemSettingsId { get { return this.itemSettingsId; } }
        [IgnoreDataMember]
        public UnityEngine.Sprite Icon { get { return this.ItemSettings ? this.ItemSettings.Image : null; } }
        [IgnoreDataMember]
        public int Price { set { this.attributes.price = value; } get { return this.attributes.price; }  }
        [IgnoreDataMember]
        public int Count { set { this.attributes.count = value; } get { return this.attributes.count; } }
        [IgnoreDataMember]
    	public ItemSettings ItemSettings
    	{
    		get
    		{
    			// After deserialization the cache is null, so the first access does the lookup;
    			// while the lookup fails, every access tries again.
    			if (this.cachedItem == null)
    			{
    				RuntimeDatabaseManager.TryGetAsset<ItemSettings>(this.ItemSettingsId, out this.cachedItem);
    			}

    			return this.cachedItem;
    		}
    	}

		public string GetLocalizedName()
		{
            return Localizer.Get(this.ItemSettings.Name);
		}

        public string GetLocalizedDescriptionName()
        {
            return Localizer.Get(this.ItemSettings.Description);
        }

        /// <summary>
        /// For example, a Reference-type settings asset with count 3 that points at asset X gives a
        /// record with X's id and count 3. Price is not copied and stays 0.
        /// </summary>
        public ItemRecord(ItemSettings item)
        {
            if (item.Type == ItemType.Reference && item.Reference)
            {
                this.itemSettingsId = item.Reference.Id;
                this.cachedItem = item.Reference;
            }
            else
            {
                this.itemSettingsId = item.Id;
                this.cachedItem = item;
            }

            this.attributes.count = item.Count;
        }
	}
}
