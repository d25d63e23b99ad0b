/*
 * Wraps an ItemRecord so it can be held as a GUID and resolved later through the local player's
 * item database. The two implicit conversions let code pass a record or a reference wherever the
 * other type is expected.
 */
using System.Runtime.Serialization;
using HorseHotel.GameLogic.Items;
using HorseHotel.GameLogic.Player;

namespace HorseHotel.Database
{
    [System.Serializable]
    [DataContract]
    public sealed class ItemRecordRef : AbstractRecordRef<ItemRecord>
    {
        #pragma warning disable
        public ItemRecordRef() : base() {}
        #pragma warning restore

        public ItemRecordRef(ItemRecord record) : base(record) {}

        public ItemRecordRef(string guid) : base(guid) {}
        
        /// <summary>
        /// The lookup only searches LocalPlayer.Instance.Record.Items, so it needs the local
        /// player's record to be loaded first.
        /// </summary>
        protected override ItemRecord FindRecord(string guid)
        {
            return LocalPlayer.Instance.Record.Items.GetByGUID(guid);
        }

        public static implicit operator ItemRecordRef(ItemRecord item)
        {
            return new ItemRecordRef(item);
        }

        public static implicit operator ItemRecord(ItemRecordRef reference)
        {
            return reference.Record;
        }
        
    }

}
