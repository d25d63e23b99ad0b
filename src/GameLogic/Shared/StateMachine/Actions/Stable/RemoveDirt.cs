/*
 * On entering its state, and only when a StableController instance exists, passes the current
 * isClean value to LocalPlayer.RemoveDirt.
 */
using HorseHotel.GameLogic.Minigames;
using HorseHotel.GameLogic.Minigames.StateMachine.Actions;
using HorseHotel.GameLogic.Player;
using HorseHotel.GameLogic.World.Buildings.Stable;
using HorseHotel.GameLogic.World.Tutorial.Actions;
using elbeRo.StateMachine.Parameters;

using UnityEngine;

namespace HorseHotel.GameLogic.Shared.StateMachine.Actions.Stable {
    /// <summary>
	/// Removes dirt from all <see cref="LocalPlayer"/>'s assigned Horses, increasing the cleanliness.
	/// </summary>
	[AddComponentMenu("HorseHotel/Shared/Camera/Remove Dirt")]
    public sealed class RemoveDirt : AbstractAction, ITutorialStateMachineAction {
        #region Fields
        [SerializeField]
        private BoolParameter isClean;
        #endregion

        #region Methods
        public override void OnStateEnter() {
            base.OnStateEnter();
            StableController stable = StableController.Instance;
            // The stable is only tested for existence. The dirt change itself goes through the
            // LocalPlayer, and without a stable the call is skipped entirely.
            if(stable) {
                LocalPlayer.Instance.RemoveDirt(isClean.Value);
            }
        }
        #endregion
    }
}
