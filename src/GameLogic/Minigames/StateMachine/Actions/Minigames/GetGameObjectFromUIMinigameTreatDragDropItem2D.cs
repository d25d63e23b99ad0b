/*
 * On state enter, turns a treat item's settings into the 3D prefab used for it and writes that
 * GameObject to resultGameObject. A null treatItem leaves the output unchanged.
 */
using UnityEngine;
using elbeRo.StateMachine.Parameters;
using HorseHotel.GameLogic.Items;
using HorseHotel.UI.Menus.MinigameTreat;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Actions.Minigames
{
	/// <summary>
	/// Gets the gameobject from a treat item in the MinigameTreat.
	/// </summary>
	[AddComponentMenu("HorseHotel/Minigame/Get GameObject from Treat DragDropItem")]
    public sealed class GetGameObjectFromUIMinigameTreatDragDropItem2D : AbstractAction
    {
        #region Inspector
        [SerializeField]
        private ObjectParameter treatItem;
        [SerializeField]
        private GameObjectParameter resultGameObject;
        #endregion

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            if (treatItem.Value != null)
            {
                // The value must be an ItemSettings. Any other type yields null here, and the next
                // line then throws.
                ItemSettings itemSettings = treatItem.Value as ItemSettings;
                resultGameObject.Value = itemSettings.Prefab3DItem;
            }
        }
    }
}
