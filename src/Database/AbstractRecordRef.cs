using System.Runtime.Serialization;
using elbeRo.Serialization;

namespace HorseHotel.Database
{
    /// <summary>
    /// Holds a record by GUID; only the GUID is saved. The record is found on first access and
    /// then kept, so it stays reachable after it was taken out of its database.
    /// </summary>
    [System.Serializable]
    [DataContract]
    public abstract class AbstractRecordRef<T> where T : SerializedUnique
    {
        [UnityEngine.SerializeField]
        [DataMember]
        private string guid;

        [System.NonSerialized]
        [IgnoreDataMember]
        private T record;

        protected AbstractRecordRef() {}

        protected AbstractRecordRef(T record)
        {
            Record = record;
        }

        protected AbstractRecordRef(string guid)
        {
            this.guid = guid;
        }

        [IgnoreDataMember]
        public string Guid
        {
            get { return guid; }
        }

        [IgnoreDataMember]
        public T Record
        {
            get
            {
                if (record == null && !string.IsNullOrEmpty(guid))
                {
                    record = FindRecord(guid);
                }

                return record;
            }

            set
            {
                record = value;
                guid = (value != null) ? value.Guid : null;
            }
        }

        protected abstract T FindRecord(string guid);
    }
}
