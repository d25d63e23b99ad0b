/*
 * On entering its state, gives the LocalPlayer one new ItemRecord for each configured ItemSettings
 * entry, logging each with its localized name, settings Id and count.
 */
using HorseHotel.GameLogic.Items;
using HorseHotel.GameLogic.Player;
using UnityEngine;

namespace HorseHotel.GameLogic.Shared.StateMachine.Actions.Player {
    /// <summary>
	/// Gives the items to the <see cref="LocalPlayer"/>.
	/// </summary>
	[AddComponentMenu("HorseHotel/Shared/Player/Add Items")]
    public sealed class AddItems : AbstractSharedAction {
        #region Fields
        [SerializeField]
        private ItemSettings[] items;
        #endregion

        #region Methods
        public override void OnStateEnter() {
            base.OnStateEnter();
            for (int i = 0; i < items.Length; i++) {
                // Each record is built from the settings alone, so its Count comes from the
                // ItemRecord constructor. An empty array adds nothing.
                ItemRecord itemRecord = new ItemRecord(items[i]);
                Debug.Log("Added Item: " + itemRecord.GetLocalizedName() +"(" + itemRecord.ItemSettingsId + ") x" + itemRecord.Count);
                LocalPlayer.Instance.AddItem(itemRecord);
            }
        }
        #endregion
    }
}
