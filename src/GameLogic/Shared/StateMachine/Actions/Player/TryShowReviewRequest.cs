using HorseHotel.GameLogic.Player;

using UnityEngine;

namespace HorseHotel.GameLogic.Shared.StateMachine.Actions.Player {
    /// <summary>
    /// Shows the review request on every tenth day of the <see cref="LocalPlayer"/>.
    /// </summary>
    [AddComponentMenu("HorseHotel/Shared/Player/Try Show Review Request")]
    public sealed class TryShowReviewRequest : AbstractSharedAction {
        #region Methods
        public override void OnStateEnter() {
            base.OnStateEnter();
            // Fires when Days is a multiple of ten, which includes day 0. It fires again on each
            // entry during a qualifying day.
            if (LocalPlayer.Instance.Record.Days % 10 == 0) {
                LocalPlayer.ReviewRequest();
            }
        }
        #endregion
    }
}
