/*
 * Changes the UI activation status of a 2D drag-and-drop item held in a parameter, for use in both
 * minigame and tutorial state machines. The status is a serialized DragDropItemStatus chosen in
 * the inspector, and a parameter that holds no DragDropItem2D leaves everything untouched.
 */
using HorseHotel.GameLogic.Items;
using HorseHotel.GameLogic.World.Tutorial.Actions;
using HorseHotel.Input;
using elbeRo.StateMachine.Parameters;
using UnityEngine;
using HorseHotel.GameLogic.Minigames.StateMachine;
using HorseHotel.GameLogic.Minigames.StateMachine.Actions;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Actions.Minigames
{
    [AddComponentMenu("HorseHotel/Minigame/Toggle Minigame DragDropItem")]
    public sealed class ToggleMinigameDragDropItem : AbstractAction, ITutorialStateMachineAction
    {
        [SerializeField]
        private InstanceParameter dragDropItemParameter;

        [SerializeField]
        private DragDropItemStatus status;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            var dragDropItem = dragDropItemParameter.Value as DragDropItem2D;
            if (dragDropItem)
            {
                dragDropItem.ToggleUIActivation(status);
            }
        }

    }
}
