/*
 * Tutorial condition that holds while the global drag state of drag-and-drop items matches the
 * configured flag.
 */
namespace HorseHotel.GameLogic.Shared.Tutorial.Actions
{
	using HorseHotel.GameLogic.Tutorial.Conditions;
	using elbeRo.GameObjectStateMachine.Conditions;
	using elbeRo.UI.UGUI;
	using UnityEngine;

	[AddComponentMenu("HorseHotel/Shared/Tutorials/Is Dragging")]
	public sealed class IsDragging : AbstractCondition, ITutorialStateMachineCondition
	{
		[SerializeField]
		private bool isDragging;

		public override bool Validate()
		{
			// With isDragging false, this passes only while no drag is in progress.
			return isDragging == AbstractDragDropItem.IsAnyDrag;
		}
	}
}
