/*
 * On entering its state, searches the IWindow components under the MenuManager singleton for one
 * whose object name equals windowName, and sets whether it is interactable.
 */
using HorseHotel.Extensions;

using elbeRo.Attributes;
using elbeRo.Singleton;
using elbeRo.StateMachine.Parameters;
using elbeRo.UI.UGUI;
using elbeRo.UI.Window;

using UnityEngine;

namespace HorseHotel.GameLogic.Shared.StateMachine.Actions {
    /// <summary>
    /// Sets whether the given <see cref="IWindow"/> is interactable.
    /// </summary>
    [AddComponentMenu("HorseHotel/Shared/UI/Set Window Interactable")]
    public class SetWindowInteractable : AbstractSharedAction {
        #region Fields
        [SerializeField]
        [WindowField]
        protected string windowName;
        [SerializeField]
        private bool interactable = true;
        #endregion

        #region Methods
        public override void OnStateEnter() {
            base.OnStateEnter();
            // Without includeInactive, windows on inactive GameObjects are not found.
            var windows = MonoBehaviourSingleton<MenuManager>.Instance.GetComponentsInChildren<IWindow>();
            for (int i = 0; i < windows.Length; i++) {
                // Names are compared exactly. Only the first match is changed, and no match
                // changes nothing.
                if (windows[i].Object.name == windowName) {
                    windows[i].SetInteractable(interactable);
                    break;
                }
            }
        }
        #endregion
    }
}
