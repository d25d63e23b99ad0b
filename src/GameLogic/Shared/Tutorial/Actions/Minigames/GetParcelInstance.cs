/*
 * On entering its state, finds the LocalPlayer's first parcel record whose settings Id matches the
 * configured ParcelSettings. It then publishes that parcel's GameObject, its coin unlock price,
 * and the GameObject of the first Animator under its model.
 */
using HorseHotel.GameLogic.Player;
using HorseHotel.GameLogic.World.Paddock;
using HorseHotel.GameLogic.World.Tutorial.Actions;
using elbeRo.StateMachine.Parameters;


using UnityEngine;

namespace HorseHotel.GameLogic.Shared.Tutorial.Actions.Minigames {
    /// <summary>
	/// Gets the parcel instance
	/// </summary>
	[AddComponentMenu("HorseHotel/Shared/Statemachine/Actions/Parcel/Get Parcel Instance")]
    public sealed class GetParcelInstance : AbstractTutorialAction {
        #region Fields
        [SerializeField]
        private ObjectParameter parcelSettings;
        [SerializeField]
        private GameObjectParameter parcelGameObject;
        [SerializeField]
        private GameObjectParameter lockGameObject;
        [SerializeField]
        private IntParameter parcelUnlockCosts;
        #endregion

        #region Methods
        public override void OnStateEnter() {
            base.OnStateEnter();

            ParcelRecord parcelRecord = LocalPlayer.Instance.Record.Parcels.FindFirst((record) => { return record.ParcelSettingsId == (parcelSettings.Value as ParcelSettings).Id; });
            // When no record matches, none of the three parameters is written, so they keep their
            // earlier values.
            if (parcelRecord) {
                parcelGameObject.Value = parcelRecord.Controller.Parcel.cachedGameObject;
                parcelUnlockCosts.Value = parcelRecord.Settings.CoinPrice;
                // GetComponentInChildren checks the model itself first, then its active children.
                lockGameObject.Value = parcelRecord.Controller.Parcel.ModelInstance.GetComponentInChildren<Animator>().gameObject;
            }
        }
        #endregion
    }
}
