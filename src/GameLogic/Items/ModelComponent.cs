/*
 * Item component holding a model GameObject for the item; asset verification requires the model to
 * be assigned, and its Redeem override performs no action.
 */
using UnityEngine;

using elbeRo.Attributes;
using elbeRo.AssetVerifier.Attributes;
using elbeRo.Debugging;
using elbeRo.EventSystems;

using HorseHotel.GameLogic.Player;

namespace HorseHotel.GameLogic.Items
{
    [AddComponentMenu("Model")]
    [elbeRo.Attributes.DisallowMultipleComponent(typeof(ModelComponent))]
    public sealed class ModelComponent : AbstractItemComponent
    {
        [SerializeField]
        [VerifyNotNull]
        private GameObject model;    

        public GameObject Model { get { return this.model; } }

        public override void Redeem(ItemRecord itemRecord)
        {
        }
    }
}
