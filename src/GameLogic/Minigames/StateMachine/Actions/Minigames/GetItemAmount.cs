/*
 * On state enter, reads StatsAmount from the HorseAttributeComponent of the ItemSettings in item
 * and writes it to resultAmount. The item must be an ItemSettings that carries that component,
 * since neither lookup is null-checked.
 */
using UnityEngine;
using elbeRo.StateMachine.Parameters;
using HorseHotel.GameLogic.Items;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Actions.Minigames
{
	/// <summary>
	/// Gets the stats amount of the given item.
	/// </summary>
	[AddComponentMenu("HorseHotel/Minigame/Get Item Amount")]
    public sealed class GetItemAmount : AbstractAction
    {
        [SerializeField]
        private ObjectParameter item;
        [SerializeField]
        private IntParameter resultAmount;

        public override void OnStateEnter()
        {
            base.OnStateEnter();
            ItemSettings itemSettings = item.Value as ItemSettings;
            HorseAttributeComponent attributeComponent = itemSettings.GetComponent<HorseAttributeComponent>();
            resultAmount.Value = attributeComponent.StatsAmount;
        }
    }
}
