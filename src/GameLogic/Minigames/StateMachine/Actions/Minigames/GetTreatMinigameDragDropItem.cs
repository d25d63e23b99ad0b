/*
 * Finds the first dragged item that is a treat drag-drop item and writes its ItemSettings to
 * result. This runs on state enter, and again on each update when everyFrame is set. If no treat
 * item is being dragged, result keeps its earlier value and is not cleared.
 */
using UnityEngine;
using elbeRo.StateMachine.Parameters;
using elbeRo.UI.UGUI;
using System.Collections.Generic;
using HorseHotel.UI.Menus.MinigameTreat;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Actions.Minigames
{
	/// <summary>
	/// Gets the item settings of the dragged treat item of the minigame.
	/// </summary>
	[AddComponentMenu("HorseHotel/Minigame/Get Treat Minigame DragDropItem")]
    public sealed class GetTreatMinigameDragDropItem : AbstractAction
    {
        #region Inspector        
        [SerializeField]
        private ObjectParameter result;
        [SerializeField]
        private BoolParameter everyFrame;
        #endregion

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            CheckDraggedItemsForTreatDragDropItems();
        }

        public override void OnStateUpdated()
        {
            base.OnStateUpdated();

            if (everyFrame)
            {
                CheckDraggedItemsForTreatDragDropItems();
            }
        }

        private void CheckDraggedItemsForTreatDragDropItems()
        {
            if (AbstractDragDropItem.IsAnyDrag)
            {
                List<AbstractDragDropItem> draggedItems = AbstractDragDropItem.DraggedItems;

                for (int i = 0; i < draggedItems.Count; i++)
                {
                    // The as cast gives null for other drag-drop item types, and the Unity object
                    // check below treats that null as false.
                    UIMinigameTreatDragDropItem2D treatDragDropItem = draggedItems[i] as UIMinigameTreatDragDropItem2D;

                    if (treatDragDropItem)
                    {
                        result.Value = treatDragDropItem.ItemSettings;
                        // Only the first match in list order is used; later treat items are
                        // ignored.
                        break;
                    }
                }
            }
        }
    }
}
