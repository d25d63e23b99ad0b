/*
 * On entering its state, looks up the UI GameObject that the UIMinigameTreat menu spawned for the
 * configured treatType and stores it in resultingGameObject.
 */
using HorseHotel.GameLogic.Horses;
using HorseHotel.GameLogic.World.Tutorial.Actions;
using UnityEngine;
using elbeRo.StateMachine.Parameters;
using HorseHotel.UI.Menus.MinigameTreat;
using HorseHotel.UI.Menus;

namespace HorseHotel.GameLogic.Shared.StateMachine.Actions.Stable {
    /// <summary>
    /// Gives the UI GameObject for that particular Treat type
    /// </summary>
    [AddComponentMenu("HorseHotel/Shared/Tutorial/Get Treat UI GameObject")]
    public sealed class GetTreatUIGameObject : AbstractSharedAction, ITutorialStateMachineAction {

        #region Fields
        [SerializeField]
        private HorseAttributeType treatType;
        [SerializeField]
        private GameObjectParameter resultingGameObject;
        #endregion

        #region Methods
        public override void OnStateEnter() {
            base.OnStateEnter();
            // Checking ContainsKey first avoids the indexer's exception on a missing type. On a
            // miss, only a log line is written and resultingGameObject keeps its previous value.
            if (AbstractMenuSingleton<UIMinigameTreat>.Instance.SpawnedItems.ContainsKey(treatType)) {
                resultingGameObject.Value = AbstractMenuSingleton<UIMinigameTreat>.Instance.SpawnedItems[treatType];
            } else {
                Debug.Log("Given type " + treatType + " has no corresponding UI Gameobject");
            }
        }
        #endregion
    }
}
