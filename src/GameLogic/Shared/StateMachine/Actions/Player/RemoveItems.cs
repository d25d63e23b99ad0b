/*
 * On entering its state, tries to remove from the LocalPlayer one ItemRecord built from each
 * configured ItemSettings entry, in array order.
 */
using HorseHotel.GameLogic.Items;
using HorseHotel.GameLogic.Player;
using UnityEngine;

namespace HorseHotel.GameLogic.Shared.StateMachine.Actions.Player {
    /// <summary>
	/// Removes the items from the <see cref="LocalPlayer"/>.
	/// </summary>
	[AddComponentMenu("HorseHotel/Shared/Player/Remove Items")]
    public sealed class RemoveItems : AbstractSharedAction {
        #region Fields
        [SerializeField]
        private ItemSettings[] items;
        #endregion

        #region Methods
        public override void OnStateEnter() {
            base.OnStateEnter();
            for (int i = 0; i < items.Length; i++) {
                ItemRecord itemRecord = new ItemRecord(items[i]);
                // A false result is neither logged nor retried; the loop simply moves on to the
                // next entry.
                if (LocalPlayer.Instance.RemoveItem(itemRecord)) {
                    Debug.Log("Removed Item: " + itemRecord.ItemSettingsId + " " + itemRecord.Count);
                }
            }
        }
        #endregion
    }
}
