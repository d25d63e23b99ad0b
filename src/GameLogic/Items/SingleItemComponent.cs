/*
 * Item component for a plain item: redeeming adds the given record to the local player's items and
 * then sends an ItemAddedEvent naming that same record.
 */
using System;
using UnityEngine;

using elbeRo.Attributes;
using elbeRo.Debugging;
using elbeRo.EventSystems;

using HorseHotel.Events.Player.Inventory;
using HorseHotel.GameLogic.Player;

namespace HorseHotel.GameLogic.Items
{
    [AddComponentMenu("Single Item")]
    [elbeRo.Attributes.DisallowMultipleComponent(typeof(SingleItemComponent))]
    public sealed class SingleItemComponent : AbstractItemComponent
    {
        public override void Redeem (ItemRecord itemRecord)
        {
            // The passed instance itself is stored, so later changes to the record show up in the
            // inventory.
            LocalPlayer.Instance.Record.Items.Add(itemRecord);
            EventSystem.Instance
                .SendEvent((ItemAddedEvent e) => {
                     e.Type = HorseHotel.Events.Player.PlayerRecordEvent.RecordChangeType.Inventory;
                     e.Player = LocalPlayer.Instance;
                     e.Item = itemRecord;
                });
        }
    }
}
