/*
 * Passes when whether any drag-and-drop item is being dragged matches the isDragging field,
 * checked afresh on each Validate.
 */
using HorseHotel.GameLogic.Tutorial.Conditions;
using elbeRo.GameObjectStateMachine.Conditions;
using elbeRo.UI.UGUI;
using UnityEngine;

namespace HorseHotel.GameLogic.Minigames.Statemachine.Conditions.Input
{
	[AddComponentMenu("HorseHotel/Input/Is Dragging")]
	public sealed class IsDragging : AbstractCondition
	{
		[SerializeField]
		private bool isDragging;
		
		public override bool Validate()
		{
			return this.isDragging == AbstractDragDropItem.IsAnyDrag;
		}
    }
}
