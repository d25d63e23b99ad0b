/*
 * On entering its state, clears the inventory held in the LocalPlayer's record and then writes a
 * log line confirming the clear.
 */
using HorseHotel.GameLogic.Player;

using UnityEngine;

namespace HorseHotel.GameLogic.Shared.StateMachine.Actions.Player {
    /// <summary>
    /// Clears the player inventory
    /// </summary>
    [AddComponentMenu("HorseHotel/Shared/Player/Clear Inventory")]
    public sealed class ClearInventory : AbstractSharedAction {
        #region Methods
        public override void OnStateEnter() {
            base.OnStateEnter();
            LocalPlayer.Instance.Record.ClearInventory();

            Debug.Log("Cleared Item Inventory");
        }
        #endregion
    }
}
