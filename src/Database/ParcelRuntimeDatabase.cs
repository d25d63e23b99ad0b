/*
 * Stores one ParcelRecord per ParcelSettings, matched by settings Id, and creates a record the
 * first time a parcel is asked for. It also counts unlocked parcels that grant horse slots.
 */
using System.Runtime.Serialization;
using elbeRo.Database;
using HorseHotel.GameLogic.World.Paddock;
using HorseHotel.GameLogic.Missions;
using elbeRo.Serialization;

namespace HorseHotel.Database
{
    [System.Serializable]
    [DataContract]
    public sealed class ParcelRuntimeDatabase : RuntimeDatabase<ParcelRecord>
    {
        public ParcelRuntimeDatabase(ParcelRuntimeDatabase rhs) : base(rhs) { }

        public ParcelRuntimeDatabase() : base() { }

        public ParcelRecord LoadOrCreateRecord(ParcelSettings settings)
        {
            // The match compares the stored settings Id with the asset's Id, so a record resolves
            // to its parcel even when the asset is not the same object.
            ParcelRecord parcelRecord = FindFirst(r => r.ParcelSettingsId == settings.Id);

            if (!parcelRecord)
            {
                // A missing record is created from the settings and added, so later calls for the
                // same Id return this same instance.
                parcelRecord = new ParcelRecord(settings);
                this.Add(parcelRecord);
            }

            return parcelRecord;
        }

        public ParcelRecord LoadOrCreateRecord(string settingsId)
        {
            // An Id that names no ParcelSettings asset returns null, and no record is created.
            if (RuntimeDatabaseManager.TryGetAsset(settingsId, out ParcelSettings parcelSettings))
            {
                return this.LoadOrCreateRecord(parcelSettings);
            }

            return null;
        }

        public int GetUnlockedHorseSlots()
        {
            // Each qualifying parcel counts as one slot; locked parcels and parcels without
            // settings are left out.
            return FindAll(p => p.IsUnlocked && p.Settings != null && p.Settings.UnlocksHorseSlot).Count;
        }
    }

}
