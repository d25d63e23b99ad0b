/*
 * On state enter, writes the AttributeType of the item's HorseAttributeComponent into type and
 * logs it. The item must be an ItemSettings that has that component, since neither lookup is
 * checked.
 */
using UnityEngine;
using elbeRo.StateMachine.Parameters;
using HorseHotel.GameLogic.Items;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Actions.Minigames
{
	/// <summary>
	/// Gets the attribute type of the given item.
	/// </summary>
	[AddComponentMenu("HorseHotel/Horses/Get Item Attribute Type")]
    public sealed class GetItemAttributeType : AbstractAction
    {
        [SerializeField]
        private ObjectParameter item;
        [SerializeField]
        private InstanceParameter type;

        public override void OnStateEnter()
        {
            base.OnStateEnter();
            ItemSettings itemSettings = item.Value as ItemSettings;
            type.Value = itemSettings.GetComponent<HorseAttributeComponent>().AttributeType;
            Debug.Log("Given item has type " + type.Value);
        }
    }
}
