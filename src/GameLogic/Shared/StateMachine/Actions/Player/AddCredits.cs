/*
 * On entering its state, adds the amount held by the credits parameter to the LocalPlayer
 * singleton's credits.
 */
using HorseHotel.GameLogic.Player;
using elbeRo.StateMachine.Parameters;

using UnityEngine;

namespace HorseHotel.GameLogic.Shared.StateMachine.Actions.Player {
    /// <summary>
    /// Gives the given credits to the <see cref="LocalPlayer"/>.
    /// </summary>
    [AddComponentMenu("HorseHotel/Shared/Player/Add Credits")]
    public sealed class AddCredits : AbstractSharedAction {
        #region Fields
        [SerializeField]
        private IntParameter credits;
        #endregion

        #region Methods
        public override void OnStateEnter() {
            base.OnStateEnter();
            // The IntParameter itself is handed over, so its value at the moment the state is
            // entered is what counts.
            LocalPlayer.Instance.AddCredits(credits);
        }
        #endregion
    }
}
