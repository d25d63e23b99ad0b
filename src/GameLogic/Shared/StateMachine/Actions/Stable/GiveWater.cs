/*
 * On entering its state, and only when a StableController instance exists, passes the current
 * hasWater value to LocalPlayer.GiveWater.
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
	/// Gives water to all <see cref="LocalPlayer"/>'s assigned Horses.
	/// </summary>
	[AddComponentMenu("HorseHotel/Shared/Camera/Give Water")]
    public sealed class GiveWater : AbstractAction, ITutorialStateMachineAction {
        #region Fields
        [SerializeField]
        private BoolParameter hasWater;
        #endregion

        #region Methods
        public override void OnStateEnter() {
            base.OnStateEnter();
            StableController stable = StableController.Instance;
            // The stable is only tested for existence. The water change itself goes through the
            // LocalPlayer, and without a stable the call is skipped entirely.
            if(stable) {
                LocalPlayer.Instance.GiveWater(hasWater.Value);
            }
        }
        #endregion
    }
}
