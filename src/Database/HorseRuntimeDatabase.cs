/*
 * Serializable store of the player's horse records keyed by GUID; it adds only constructors over
 * RuntimeDatabase, one built from another database.
 */
using System.Runtime.Serialization;
using elbeRo.Database;
using HorseHotel.GameLogic.Horses;

namespace HorseHotel.Database
{
    /// <summary>
    /// The player's horses, keyed by GUID.
    /// </summary>
    [System.Serializable]
    [DataContract]
    public sealed class HorseRuntimeDatabase : RuntimeDatabase<HorseRecord>
    {
        public HorseRuntimeDatabase(HorseRuntimeDatabase rhs) : base(rhs) { }

        public HorseRuntimeDatabase() : base() { }
    }
}
