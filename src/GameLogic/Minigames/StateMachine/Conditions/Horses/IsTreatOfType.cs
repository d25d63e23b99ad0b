/*
 * Passes while a drag is in progress and any dragged item is a minigame treat whose attribute
 * flags include every flag set in attributeType.
 */
using HorseHotel.GameLogic.Horses;
using HorseHotel.UI.Menus.MinigameTreat;
using elbeRo.Attributes;
using elbeRo.StateMachine.Parameters;
using elbeRo.UI.UGUI;
using UnityEngine;

namespace HorseHotel.GameLogic.Minigames.Statemachine.Conditions.Horses
{
	[AddComponentMenu("HorseHotel/Horses/Is Treat of type")]
	public class IsTreatOfType : HorseHotel.GameLogic.Minigames.StateMachine.Conditions.AbstractMinigameCondition
	{
		[EnumFlagMask]
		[SerializeField]
		private HorseAttributeType attributeType;

		public override bool Validate()
		{
			return this.TreatIsOfType();
		}

		private bool TreatIsOfType()
		{
			if (AbstractDragDropItem.IsAnyDrag)
			{
				var draggedItems = AbstractDragDropItem.DraggedItems;
				for (int i = 0; i < draggedItems.Count; i++)
				{
					var dragDropItem = draggedItems[i] as UIMinigameTreatDragDropItem2D;
					// Example: with attributeType set to two flags, an item carrying only one
					// fails, while an item carrying both plus others passes.
					if (dragDropItem && (dragDropItem.AttributeType & this.attributeType) == this.attributeType)
					{
						return true;
					}
				}
			}
			return false;
		}
	}
}
