/*
 * On entering its state, runs the base entry logic and then tells the LocalPlayer singleton to
 * save itself.
 */
using HorseHotel.GameLogic.Player;
using UnityEngine;

namespace HorseHotel.GameLogic.Shared.StateMachine.Actions.Player {
    /// <summary>
	/// Saves the <see cref="LocalPlayer"/>.
	/// </summary>
	[AddComponentMenu("HorseHotel/Shared/Player/Save")]
    public sealed class Save : AbstractSharedAction {
        #region Methods
        public override void OnStateEnter() {
            base.OnStateEnter();
            LocalPlayer.Instance.Save();
        }
        #endregion
    }
}
