/*
 * State-machine action that, each time its state is entered, runs the base entry logic and then
 * tells the UIProgressDialog singleton to hide, passing null to Hide.
 */
using HorseHotel.UI.Dialogs;

using elbeRo.Singleton;

using UnityEngine;


namespace HorseHotel.GameLogic.Shared.StateMachine.Actions {
    /// <summary>
	/// Hides the <see cref="UIProgressDialog"/> that got shown before.
	/// </summary>
	[AddComponentMenu("HorseHotel/Shared/UI/Hide Progress Dialog")]
    public sealed class HideProgressDialog : AbstractSharedAction {
        #region Methods
        public override void OnStateEnter() {
            base.OnStateEnter();
            MonoBehaviourSingleton<UIProgressDialog>.Instance.Hide(null);
        }
        #endregion
    }
}
