/*
 * On entering its state, looks up the menu named by the inherited menuName through the MenuManager
 * singleton and sets whether it is interactable.
 */
using elbeRo.Singleton;
using elbeRo.StateMachine.Parameters;
using elbeRo.StateMachine.Actions.UI;
using elbeRo.UI.Window;

using UnityEngine;

namespace HorseHotel.GameLogic.Shared.StateMachine.Actions {
    /// <summary>
    /// Sets whether the given <see cref="Menu"/> is interactable.
    /// </summary>
    [AddComponentMenu("HorseHotel/Shared/UI/Set Menu Interactable")]
    public sealed class SetMenuInteractable : AbstractMenuAction {
        #region Fields
        [SerializeField]
        private BoolParameter interactable = false;
        #endregion

        #region Methods
        public override void OnStateEnter() {
            base.OnStateEnter();

            Menu menu = MonoBehaviourSingleton<MenuManager>.Instance.GetMenu(menuName);
            // An unknown menu name leaves everything unchanged instead of failing.
            if (menu) {
                // The explicit cast reads the parameter's current boolean value.
                menu.SetInteractable((bool)interactable);
            }
        }
        #endregion
    }
}
