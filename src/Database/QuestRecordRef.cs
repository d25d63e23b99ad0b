/*
 * Lets a QuestRecord be kept as a GUID and resolved through the local player's quest database. The
 * implicit conversions let a record and its reference stand in for each other.
 */
using System.Runtime.Serialization;
using HorseHotel.GameLogic.Missions;
using HorseHotel.GameLogic.Player;
using HorseHotel.GameLogic.Quests.Records;

namespace HorseHotel.Database
{
    [System.Serializable]
    [DataContract]
    public sealed class QuestRecordRef : AbstractRecordRef<QuestRecord>
    {
        #pragma warning disable
        public QuestRecordRef() : base() {}
        #pragma warning restore

        public QuestRecordRef(QuestRecord record) : base(record) {}

        public QuestRecordRef(string guid) : base(guid) {}

        /// <summary>
        /// The lookup goes only to LocalPlayer.Instance.Record.Quests, so the local player's record
        /// must be loaded first.
        /// </summary>
        protected override QuestRecord FindRecord(string guid)
        {
            return LocalPlayer.Instance.Record.Quests.GetByGUID(guid);
        }

        public static implicit operator QuestRecordRef(QuestRecord quest)
        {
            return new QuestRecordRef(quest);
        }

        public static implicit operator QuestRecord(QuestRecordRef reference)
        {
            return reference.Record;
        }
    }

}
