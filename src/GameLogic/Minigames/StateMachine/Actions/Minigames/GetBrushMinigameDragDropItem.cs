/*
 * On state enter, looks up the brush minigame menu singleton and writes the drag-drop item at the
 * position given by indexParameter into result. The index must be valid for that menu's
 * DragDropItems, and the menu instance must exist.
 */
using UnityEngine;
using elbeRo.StateMachine.Parameters;
using HorseHotel.UI.Menus;
using HorseHotel.UI.Menus.MinigameBrush;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Actions.Minigames
{
	/// <summary>
	/// Gets the GameObject of the given Item DragDrop 2D item of the MinigameBrush.
	/// </summary>
	[AddComponentMenu("HorseHotel/Minigame/Get Brush Minigame DragDropItem")]
    public sealed class GetBrushMinigameDragDropItem : AbstractAction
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
            result.Value = AbstractMenuSingleton<UIMinigameBrush>.Instance.DragDropItems[indexParameter.Value];
        }
    }
}
