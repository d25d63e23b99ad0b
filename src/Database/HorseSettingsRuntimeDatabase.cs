using System.Runtime.Serialization;
using elbeRo.Database;
using HorseHotel.GameLogic.Horses;

namespace HorseHotel.Database
{
    /// <summary>
    /// Per save unlock state of the horse breeds; a record is made the first time a breed is
    /// changed, until then the asset's own Unlocked flag counts.
    /// </summary>
    [System.Serializable]
    [DataContract]
    public sealed class HorseSettingsRuntimeDatabase : RuntimeDatabase<HorseSettingsRecord>
    {
        public HorseSettingsRuntimeDatabase(HorseSettingsRuntimeDatabase rhs) : base(rhs) { }

        public HorseSettingsRuntimeDatabase() : base() { }

        /// <summary>
        /// Returns null for no settings.
        /// </summary>
        public HorseSettingsRecord CreateOrLoad(HorseSettings settings)
        {
            if (!settings)
            {
                return null;
            }

            HorseSettingsRecord record = FindFirst(r => r.Settings == settings);

            if (!record)
            {
                record = new HorseSettingsRecord(settings);
                Add(record);
            }

            return record;
        }

        public bool IsUnlocked(HorseSettings settings)
        {
            if (!settings)
            {
                return false;
            }

            HorseSettingsRecord record = FindFirst(r => r.Settings == settings);
            return record ? record.Unlocked : settings.Unlocked;
        }
    }
}
