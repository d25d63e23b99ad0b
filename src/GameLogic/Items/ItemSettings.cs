/*
 * Item definition asset holding localization keys, sprites, sounds, price, count, a 3D prefab and
 * a list of item components. When the type is Reference and a reference is set, most getters and
 * every component lookup forward to the referenced asset, so one definition can reuse another's
 * data. Count and Prefab3DItem are always read from this asset. The component search methods all
 * go through GetComponents(), which picks the list, and then filter it by assignability.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Reflection;

using UnityEngine;

using elbeRo.Attributes;
using elbeRo.Audio;
using elbeRo.Database;
using elbeRo.Debugging;
using elbeRo.AssetVerifier.Attributes;

namespace HorseHotel.GameLogic.Items
{
    public sealed class ItemSettings : IdAsset
    {
        [SerializeField]
        [HideInInspector]
        private ItemType type;
        /// <summary>
        /// Only consulted when the type is Reference; a null reference makes every forwarding
        /// getter fall back to this asset's own fields.
        /// </summary>
        [SerializeField]
        [HideInInspector]
        private ItemSettings reference;
        [SerializeField]
        [Tooltip("This will be used as loca id.")]
        [VerifyLocalizationAvailable]
        [HideInInspector]
        [LocalizedString]
        private string itemName;
        [SerializeField]
        [VerifyLocalizationAvailable]
        [HideInInspector]
        [LocalizedString]
        private string itemDescription;
        [SerializeField]
        [HideInInspector]
        [Preview(typeof(Sprite))]
        private Sprite image;
        [SerializeField]
        [HideInInspector]
        [Preview(typeof(Sprite))]
        private Sprite smallIcon;
        [SerializeField]
        [HideInInspector]
        [Preview(typeof(Sprite))]
        private Sprite typeIcon;
        [SerializeField]
        private GameObject prefab3DItem;
        [SerializeField]
        [HideInInspector]
        private ItemAttributes attributes;

        /// <summary>
        /// May be null on a fresh asset; OnEnable replaces null with an empty list so the search
        /// loops below can read Count.
        /// </summary>
        [SerializeField]
        [HideInInspector]
        [VerifyNotNull]
        [VerifyContiguous]
        private List<AbstractItemComponent> components = null;

        // Audio
        [HeaderAttribute("Sound")]
        [SerializeField]
        [HideInInspector]
        [VerifyNotNull]
        private AudioObject rewardSound = null;

        [SerializeField]
        [HideInInspector]
        [VerifyNotNull]
        private AudioObject pickSound = null;

        public string Name { get { return this.type == ItemType.Reference && this.reference != null ? this.reference.Name : this.itemName; } }
        public string Description { get { return this.type == ItemType.Reference && this.reference != null ? this.reference.Description : this.itemDescription; } }
        public Sprite Image { get { return this.type == ItemType.Reference && this.reference != null ? this.reference.Image : this.image; } }
        /// <summary>
        /// Price forwards to the reference, but Count on the next line does not: a Reference item
        /// keeps its own count while showing the target's price.
        /// </summary>
        public int Price { get { return this.type == ItemType.Reference && this.reference != null ? this.reference.Price : this.attributes.price; } }
        public int Count { get { return this.attributes.count; } }

        public Sprite SmallIcon { get { return this.type == ItemType.Reference && this.reference != null ? this.reference.SmallIcon : this.smallIcon; } }
        public GameObject Prefab3DItem { get { return this.prefab3DItem; } }
        public Sprite TypeIcon { get { return this.type == ItemType.Reference && this.reference != null ? this.reference.TypeIcon : this.typeIcon; } }

        public AudioObject RewardSound { get { return this.type == ItemType.Reference && this.reference != null ? this.reference.RewardSound : this.rewardSound; } }
        public AudioObject PickSound { get { return this.type == ItemType.Reference && this.reference != null ? this.reference.PickSound : this.pickSound; } }

        public ItemType Type { get { return this.type; } }
        public ItemSettings Reference { get { return this.reference; } }

		private void OnEnable()
		{
			if (this.components == null)
			{
				this.components = new List<AbstractItemComponent>();
			}
		}

        /// <summary>
        /// Returns the first entry whose runtime type is the requested type or derives from it, so
        /// asking for a base type can match a subclass. Null or destroyed entries fail the Unity
        /// bool test and are skipped. Returns null when nothing matches.
        /// </summary>
        public AbstractItemComponent GetComponent(Type type)
        {
            var components = GetComponents();
            for (int i = 0, count = components.Count; i < count; i++)
            {
                var component = components[i];
                if (component && type.IsAssignableFrom(component.GetType()))
                {
                    return component;
                }
            }

            return null;
        }

        public T GetComponent<T>()
            where T : AbstractItemComponent
        {
            var components = GetComponents();
            for (int i = 0, count = components.Count; i < count; i++)
            {
                var component = components[i];
                if (component && typeof(T).IsAssignableFrom(component.GetType()))
                {
                    return component as T;
                }
            }

            return null;
        }

        /// <summary>
        /// Appends matches to results without clearing it first, so calling twice with the same
        /// list duplicates the entries.
        /// </summary>
        public void GetComponents(IList<AbstractItemComponent> results, Type type)
        {
            var components = GetComponents();
            for (int i = 0, count = components.Count; i < count; i++)
            {
                var component = components[i];
                if (component && type.IsAssignableFrom(component.GetType()))
                {
                    results.Add(component);
                }
            }
        }

        /// <summary>
        /// Returns the live list, not a copy: adding to or removing from it changes the asset
        /// itself, or the referenced asset for Reference items.
        /// </summary>
        public List<AbstractItemComponent> GetComponents()
        {
            // The implicit Unity bool on Reference treats a missing or destroyed reference as
            // absent, which falls back to this asset's own list.
            return this.type == ItemType.Reference && Reference ? Reference.components : this.components;
        }

        /// <summary>
        /// Generic form of the search above, with the same append-only behaviour and each match
        /// cast to T.
        /// </summary>
        public void GetComponents<T>(IList<T> results)
            where T : AbstractItemComponent
        {
            var components = GetComponents();
            for (int i = 0, count = components.Count; i < count; i++)
            {
                var component = components[i];
                if (component && typeof(T).IsAssignableFrom(component.GetType()))
                {
                    results.Add(component as T);
                }
            }
        }
    }
}
