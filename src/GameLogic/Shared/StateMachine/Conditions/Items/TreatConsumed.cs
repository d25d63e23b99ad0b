/*
 * Listens to the local player's treat-consumed event while its state is active. It records whether
 * a treat of the configured attribute type was eaten and compares that with the equals flag.
 */
using HorseHotel.GameLogic.Horses;
using HorseHotel.GameLogic.Player;
using UnityEngine;
using HorseHotel.GameLogic.Items;

namespace HorseHotel.GameLogic.Shared.StateMachine.Conditions.Items
{
    [AddComponentMenu("HorseHotel/Shared/Items/Treat Consumed")]
    public sealed class TreatConsumed : AbstractSharedCondition
    {
        [SerializeField] private HorseAttributeType treatType;
        [SerializeField] private bool equals = true;
        
        /// <summary>
        /// Reset on entry, so a treat consumed during an earlier visit does not count.
        /// </summary>
        private bool matchingTreatConsumed;
        
        public override void OnStateEntered()
        {
            base.OnStateEntered();
            matchingTreatConsumed = false;
            // The event is static on LocalPlayer, so the handler has to be removed in OnStateExit,
            // or this instance keeps receiving treats after the state is left.
            LocalPlayer.OnTreatConsumed += HandleTreatConsumed;
        }
        
        public override bool Validate()
        {
            return matchingTreatConsumed == equals;
        }
        
        void HandleTreatConsumed(ItemRecord treat)
        {
            // Only the attribute type of the item's HorseAttributeComponent is compared; other
            // treats leave the flag unchanged.
            if(treat.ItemSettings.GetComponent<HorseAttributeComponent>().AttributeType == treatType)
            {
                Debug.Log("Handle Treat Consumed in Condition " + treat.ItemSettings.GetComponent<HorseAttributeComponent>().AttributeType);
                matchingTreatConsumed = true;
            }
        }
        
        public override void OnStateExit()
        {
            base.OnStateExit();
            LocalPlayer.OnTreatConsumed -= HandleTreatConsumed;
        }
    }
}
