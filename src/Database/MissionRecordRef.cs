/*
 * Lets a MissionRecord be stored as a GUID and resolved on demand through the local player's
 * mission database. The implicit conversions let a record and its reference be used
 * interchangeably.
 */
using System.Runtime.Serialization;
using HorseHotel.GameLogic.Missions;
using HorseHotel.GameLogic.Player;

namespace HorseHotel.Database
{
    [System.Serializable]
    [DataContract]
    public sealed class MissionRecordRef : AbstractRecordRef<MissionRecord>
    {
        #pragma warning disable
        public MissionRecordRef() : base() {}
        #pragma warning restore

        public MissionRecordRef(MissionRecord record) : base(record) {}

        public MissionRecordRef(string guid) : base(guid) {}

        /// <summary>
        /// Resolution only searches LocalPlayer.Instance.Record.Missions, so it needs the local
        /// player's record to be loaded.
        /// </summary>
        protected override MissionRecord FindRecord(string guid)
        {
            return LocalPlayer.Instance.Record.Missions.GetByGUID(guid);
        }

        public static implicit operator MissionRecordRef(MissionRecord mission)
        {
            return new MissionRecordRef(mission);
        }

        public static implicit operator MissionRecord(MissionRecordRef reference)
        {
            return reference.Record;
        }
    }

}
