/*
 * State-machine action that, on entering its state, runs the base entry logic and then asks
 * MinigameRuntimeManager to stop every running minigame.
 */
using HorseHotel.GameLogic.Minigames;
using UnityEngine;

namespace HorseHotel.GameLogic.Shared.StateMachine.Actions.Minigames {
    /// <summary>
	/// Exits all running minigames currently running.
	/// </summary>
	[AddComponentMenu("HorseHotel/Shared/Minigames/Exit All Minigames")]
    public sealed class ExitAllMinigames : AbstractSharedAction {
        #region Methods
        public override void OnStateEnter() {
            base.OnStateEnter();

            MinigameRuntimeManager.StopAllMinigames();
        }
        #endregion
    }
}
