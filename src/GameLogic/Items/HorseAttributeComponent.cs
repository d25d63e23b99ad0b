/*
 * Item component that only carries data: which horse attributes an item raises and how many points
 * it grants, both read through the two getters.
 */
using System;
using System.Runtime.Serialization;
using UnityEngine;


using elbeRo.Attributes;
using elbeRo.Debugging;
using elbeRo.EventSystems;

using HorseHotel.Events.Player.Inventory;
using HorseHotel.GameLogic.Horses;
using HorseHotel.GameLogic.Player;

namespace HorseHotel.GameLogic.Items
{
    [AddComponentMenu("Horse Attribute")]
    [elbeRo.Attributes.DisallowMultipleComponent(typeof(HorseAttributeComponent))]
    public sealed class HorseAttributeComponent : AbstractItemComponent
    {
        /// <summary>
        /// Shown as a flag mask in the inspector, so a single item can name several attribute types
        /// at once.
        /// </summary>
        [SerializeField]
        [DataMember]
        [EnumFlagMask]
        private HorseAttributeType attributeType;
        /// <summary>
        /// The inspector clamps this to zero or more; it defaults to one point.
        /// </summary>
        [SerializeField]
        [DataMember]
        [Clamp(0, Int32.MaxValue)]
        [Tooltip("The amount of points this item grants to the given attributetype")]
        private int statsAmount = 1;


        /* public API */
        public HorseAttributeType AttributeType { get { return this.attributeType; } }
        public int StatsAmount { get { return this.statsAmount; } }

        public override void Redeem(ItemRecord itemRecord)
        {
        }
    }
}
