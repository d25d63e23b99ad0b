/*
 * On state enter, empties the shared static list of dragged items. Before the list is cleared,
 * each item can first be sent a drag end and then destroyed, depending on the two flags.
 */
using UnityEngine;
using elbeRo.StateMachine.Parameters;
using elbeRo.UI.UGUI;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Actions.Minigames
{
	/// <summary>
	/// Clears all dragged items.
	/// </summary>
	[AddComponentMenu("HorseHotel/Minigame/Clear Dragged Items")]
    public sealed class ClearDraggedItems : AbstractAction
    {
        [SerializeField] private BoolParameter destroyItems = true;
        [SerializeField] private BoolParameter cancelDrag = false;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            if (AbstractDragDropItem.IsAnyDrag)
            {
                //clear dragged items
                for (int i = 0; i < AbstractDragDropItem.DraggedItems.Count; i++)
                {
                    AbstractDragDropItem dragDropItem = AbstractDragDropItem.DraggedItems[i];
                    if (cancelDrag)
                        dragDropItem.OnEndDrag(null);

                    if (destroyItems)
                        Object.Destroy(dragDropItem.cachedGameObject);
                }

                // The list is cleared even when neither flag is set, so the items stay alive but
                // are no longer tracked as dragged.
                AbstractDragDropItem.DraggedItems.Clear();
            }
        }
    }
}
