/*
 * Item component for bundles: redeeming it builds a new record for each listed item settings
 * asset, adds it to the local player's items, and sends one ItemAddedEvent per record.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using elbeRo.Attributes;
using elbeRo.Debugging;
using elbeRo.EventSystems;

using HorseHotel.Events.Player.Inventory;
using HorseHotel.GameLogic.Player;

namespace HorseHotel.GameLogic.Items
{
    [AddComponentMenu("Item Bundle")]
    [elbeRo.Attributes.DisallowMultipleComponent(typeof(ItemBundleComponent))]
    public sealed class ItemBundleComponent : AbstractItemComponent
    {
        [SerializeField]
        private List<ItemSettings> bundleItems;    

        public List<ItemSettings> BundleItems { get { return this.bundleItems; } }

        /// <summary>
        /// The record passed in is not added; only fresh records built from the bundle list are, so
        /// an empty list adds nothing and sends no event.
        /// </summary>
        public override void Redeem(ItemRecord itemRecord)
        {
            ItemBundleComponent itemBundle = Item.GetComponent<ItemBundleComponent>();
            for (int i = 0; i < itemBundle.BundleItems.Count; i++)
            {
                // Each record takes its id and count from the bundled settings, so a
                // Reference-type entry is stored under its target's id.
                ItemRecord addedRecord = new ItemRecord(itemBundle.BundleItems[i]);
                LocalPlayer.Instance.Record.Items.Add(addedRecord);
                // Sent after the add, once for each bundled item.
                EventSystem.Instance
                    .SendEvent((ItemAddedEvent e) => {
                        e.Type = HorseHotel.Events.Player.PlayerRecordEvent.RecordChangeType.Inventory;
                        e.Player = LocalPlayer.Instance;
                        e.Item = addedRecord;
                    });
            }
        }
    }
}
