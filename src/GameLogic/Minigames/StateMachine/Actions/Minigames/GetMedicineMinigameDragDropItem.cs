/*
 * On state enter, looks up the medicine minigame menu singleton and writes the drag-drop item at
 * indexParameter into result. The index must be valid for DragDropItems, and the menu must exist.
 */
using UnityEngine;
using elbeRo.StateMachine.Parameters;
using HorseHotel.UI.Menus;
using HorseHotel.UI.Menus.MinigameMedicine;
using HorseHotel.GameLogic.World.Tutorial.Actions;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Actions.Minigames
{
	/// <summary>
	/// Gets the GameObject of the given Item DragDrop 2D item of the MinigameMedicine.
	/// </summary>
	[AddComponentMenu("HorseHotel/Minigame/Get Medicine Minigame DragDropItem")]
    public sealed class GetMedicineMinigameDragDropItem : AbstractAction, ITutorialStateMachineAction
    {
        #region Inspector        
        [SerializeField]
        private InstanceParameter result;
        [SerializeField]
        private IntParameter indexParameter;
        #endregion

        public override void OnStateEnter()
        {
            base.OnStateEnter(); 
            result.Value = AbstractMenuSingleton<UIMinigameMedicine>.Instance.DragDropItems[indexParameter.Value];
        }
    }
}
