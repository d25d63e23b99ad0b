/*
 * Works like SetWindowInteractable: it finds the first IWindow under the MenuManager singleton
 * whose object name equals windowName. It then calls SetInteractableExcluding, passing the
 * GameObject held by excluding along with the flag.
 */
using HorseHotel.Extensions;

using elbeRo.Attributes;
using elbeRo.Singleton;
using elbeRo.StateMachine.Parameters;
using elbeRo.StateMachine.Actions;
using elbeRo.UI.UGUI;
using elbeRo.UI.Window;

using UnityEngine;

namespace HorseHotel.GameLogic.Shared.StateMachine.Actions {
    /// <summary>
    /// Sets whether the given <see cref="IWindow"/> is interactable, leaving the excluded GameObject out.
    /// </summary>
    [AddComponentMenu("HorseHotel/Shared/UI/Set Window Interactable (Excluding)")]
    public class SetWindowInteractableExcluding : AbstractSharedAction {
        #region Fields
        [SerializeField]
        [WindowField]
        protected string windowName;
        [SerializeField]
        private GameObjectParameter excluding;
        [SerializeField]
        private bool interactable = true;
        #endregion

        #region Methods
        public override void OnStateEnter() {
            base.OnStateEnter();
            // Only active windows are searched, since GetComponentsInChildren is called without
            // includeInactive.
            var windows = MonoBehaviourSingleton<MenuManager>.Instance.GetComponentsInChildren<IWindow>();
            for (int i = 0; i < windows.Length; i++) {
                // The name match is exact and case-sensitive. The loop stops at the first hit, and
                // no hit changes nothing.
                if (windows[i].Object.name == windowName) {
                    windows[i].SetInteractableExcluding(interactable, excluding.Value);
                    break;
                }
            }
        }
        #endregion
    }
}
