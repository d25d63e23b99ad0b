using System.Runtime.Serialization;
using HorseHotel.GameLogic.Horses;
using HorseHotel.GameLogic.Player;

namespace HorseHotel.Database
{
    /// <summary>
    /// Holds a saved horse by GUID and resolves it from the local player's horse database on
    /// access.
    /// </summary>
    [System.Serializable]
    [DataContract]
    public sealed class HorseRecordRef : AbstractRecordRef<HorseRecord>
    {
        public HorseRecordRef() : base() {}

        public HorseRecordRef(HorseRecord record) : base(record) {}

        public HorseRecordRef(string guid) : base(guid) {}

        protected override HorseRecord FindRecord(string guid)
        {
            return LocalPlayer.Instance.Record.Horses.GetByGUID(guid);
        }

        public static implicit operator HorseRecordRef(HorseRecord horse)
        {
            return new HorseRecordRef(horse);
        }

        public static implicit operator HorseRecord(HorseRecordRef reference)
        {
            return reference.Record;
        }
    }

}
