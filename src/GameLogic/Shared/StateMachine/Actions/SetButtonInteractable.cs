/*
 * On entering its state, sets whether a button GameObject reacts to input through its
 * UGUIEventListener. When forceWindowInteractable is true, it also applies the same flag to the
 * CanvasGroup of the window that contains the button.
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
    /// Sets whether the given button is interactable.
    /// </summary>
    [AddComponentMenu("HorseHotel/Shared/UI/Set Button Interactable")]
    public class SetButtonInteractable : AbstractSharedAction {
        #region Fields
        [SerializeField]
        protected GameObjectParameter button;
        [SerializeField]
        private BoolParameter forceWindowInteractable = false;
        [SerializeField]
        private bool interactable = true;
        #endregion

        #region Methods
        public override void OnStateEnter() {
            base.OnStateEnter();

            // Forcing the window needs a button; an unset or destroyed one changes nothing.
            if (forceWindowInteractable.Value && button.Value) {
                // Inactive ancestors are included. The first entry is the nearest IWindow,
                // searching from the button upward.
                var windows = button.Value.GetComponentsInParent<IWindow>(true);
                if (windows.Length > 0) {
                    var canvasGroup = (windows[0].Object as GameObject).GetComponent<CanvasGroup>();
                    canvasGroup.interactable = interactable;
                }
            }

            if (button.Value) {
                // This runs whether or not the window was forced, as long as the button is set and
                // not destroyed.
                UGUIEventListener.Get(button.Value).Interactable = interactable;
            }
        }
        #endregion
    }
}
