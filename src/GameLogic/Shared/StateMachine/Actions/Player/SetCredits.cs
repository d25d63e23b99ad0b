using HorseHotel.GameLogic.Player;
using elbeRo.StateMachine.Parameters;

using UnityEngine;

namespace HorseHotel.GameLogic.Shared.StateMachine.Actions.Player {
    /// <summary>
    /// Sets the credits of the <see cref="LocalPlayer"/> to the given value.
    /// </summary>
    [AddComponentMenu("HorseHotel/Shared/Player/Set Credits")]
    public sealed class SetCredits : AbstractSharedAction {
        #region Fields
        [SerializeField]
        private IntParameter credits;
        #endregion

        #region Methods
        public override void OnStateEnter() {
            base.OnStateEnter();
            // Replaces the current credit total with the configured value instead of adding to it.
            LocalPlayer.Instance.SetCredits(credits);
        }
        #endregion
    }
}
