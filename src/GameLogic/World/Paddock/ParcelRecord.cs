/*
 * Keeps the saved state of one parcel: its unlock flag and the id of its settings asset. The
 * settings object and the scene controller are held only at runtime and are left out of
 * serialization. The constructor copies the id and starting unlock flag from a ParcelSettings.
 * After loading, Settings looks the asset up again by id through ParcelDatabase. Setting
 * IsUnlocked to a new value sends a ParcelUnlockEvent carrying this record. Parcel is reached
 * through the controller and stays null until a controller is assigned.
 */
using elbeRo.EventSystems;
using UnityEngine;

namespace HorseHotel.GameLogic.World.Paddock
{

    /// <summary>
    /// Represents a purchasable / unlockable paddock area on the ranch map.
    /// </summary>
    [System.Serializable]
    [System.Runtime.Serialization.DataContract]
    public class ParcelRecord : elbeRo.Serialization.SerializedUnique
    {

        #region Variables (Serialized)

        [SerializeField]
        [System.Runtime.Serialization.DataMember]
        private bool isUnlocked;

        /// <summary>
        /// Runtime link to the scene object for this parcel, assigned from outside through
        /// Controller; not saved, so it is null after loading until set again.
        /// </summary>
        [System.NonSerialized]
        [System.Runtime.Serialization.IgnoreDataMember]
        private ParcelController controller;

        [System.NonSerialized]
        [System.Runtime.Serialization.IgnoreDataMember]
        private ParcelSettings cachedParcelSettings;

        /// <summary>
        /// Only this id survives serialization, so it is what Settings uses to find the asset
        /// again.
        /// </summary>
        [SerializeField]
        [System.Runtime.Serialization.DataMember]
        private string parcelSettingsId = elbeRo.Database.IdAsset.InvalidId;

        #endregion

        #region Constructor

        public ParcelRecord(ParcelSettings settings)
        {

            this.parcelSettingsId = settings.Id;
            this.cachedParcelSettings = settings;

            // The record starts from the asset's initial state; later unlocks change only the
            // record, not the asset.
            this.isUnlocked = settings.IsUnlocked;

        }

        #endregion

        #region Properties

        [System.Runtime.Serialization.IgnoreDataMember]
        public bool IsUnlocked
        {
            get
            {
                return this.isUnlocked;
            }
            set
            {
                // Assigning the current value does nothing, so listeners get exactly one event per
                // real change.
                if (this.isUnlocked != value)
                {

                    this.isUnlocked = value;

                    EventSystem.Instance.SendEvent<ParcelUnlockEvent>((@event) =>
                    {
                        @event.Record = this;
                    });

                }
            }
        }

        [System.Runtime.Serialization.IgnoreDataMember]
        public ParcelController Controller
        {
            get
            {
                return this.controller;
            }
            set
            {
                this.controller = value;
            }
        }

        [System.Runtime.Serialization.IgnoreDataMember]
        public Parcel Parcel
        {
            get
            {
                if (this.controller != null)
                {
                    return this.controller.Parcel;
                }
                return null;
            }
        }

        [System.Runtime.Serialization.IgnoreDataMember]
        public string ParcelSettingsId
        {
            get
            {
                return this.parcelSettingsId;
            }
        }

        [System.Runtime.Serialization.IgnoreDataMember]
        public ParcelSettings Settings
        {
            get
            {
                // The cache is not restored by deserialization, so the first read after loading
                // resolves the id and later reads reuse the result.
                if (this.cachedParcelSettings == false)
                {
                    this.cachedParcelSettings = ParcelDatabase.FindById(this.parcelSettingsId);
                }
                return this.cachedParcelSettings;
            }
        }

        #endregion
    }
}
