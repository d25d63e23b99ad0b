/*
 * Serializable record linking an item record to a spawnpoint settings id. The constructor sets
 * only the item record, and no member shown assigns the id, so it stays null unless serialized
 * data supplies it.
 */
using System.Runtime.Serialization;
using UnityEngine;

namespace HorseHotel.GameLogic.Items
{
    [System.Serializable]
    [DataContract]
    public sealed class CollectiblesRecord : elbeRo.Serialization.SerializedUnique
    {
        [SerializeField]
        [DataMember]
        private ItemRecord itemRecord;
        [SerializeField]
        [DataMember]
        private string spawnpointSettingsId = null;

        [IgnoreDataMember]
        public string SpawnpointSettingsId { get { return this.spawnpointSettingsId; } }

        public CollectiblesRecord(ItemRecord itemRecord)
        {
            this.itemRecord = itemRecord;
        }
    }
}
