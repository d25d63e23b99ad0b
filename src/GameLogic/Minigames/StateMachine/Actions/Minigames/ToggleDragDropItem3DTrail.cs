/*
 * Turns emission of every trail effect on a 3D drag-and-drop UI item on or off. The GameObject
 * comes from a parameter and has to carry a UIMinigameDragDropItem3D; without that component
 * nothing changes.
 */
using elbeRo.Extensions;
using elbeRo.StateMachine.Parameters;
using UnityEngine;
using HorseHotel.UI.Menus.MinigameBrush;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Actions.Minigames
{ 
    [AddComponentMenu("HorseHotel/Minigame/Toggle DragDropItem3D Trail")]
    public sealed class ToggleDragDropItem3DTrail : AbstractAction
    {
        // -------------------------------------------
        // Serialized Parameters
        // -------------------------------------------
        [SerializeField]
        private BoolParameter enable;

        [SerializeField]
        private GameObjectParameter gameObjectInstance;

        // -------------------------------------------
        // State
        // -------------------------------------------
        public override void OnStateEnter()
        {
            base.OnStateEnter();

            var dragdropbItem = gameObjectInstance.Value.GetComponent<UIMinigameDragDropItem3D>();

            if (dragdropbItem)
            {
                // Every entry in TrailEffects is set to the same enable value; an empty list
                // leaves the item as it is.
                for (int i = 0; i < dragdropbItem.TrailEffects.Count; i++)
                {
                    dragdropbItem.TrailEffects[i].EnableEmission(enable.Value);
                }
            }
        }
    }
}
