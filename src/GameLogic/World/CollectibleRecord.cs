/*
 * Saved description of one collectible in the world: the item it gives, where it stands, whether
 * it collects itself, and optionally the id of the spawnpoint it came from. Position and rotation
 * are stored in serializable wrapper types and converted to and from Unity types through the
 * properties. Those properties are excluded from data-contract serialization, so only the backing
 * fields are saved. A record built from a spawnpoint carries that spawnpoint's Guid, which lets
 * the manager place it on the same spawnpoint when the record is loaded again. Other records carry
 * null and use their stored pose.
 */
namespace HorseHotel.GameLogic.World
{
    using UnityEngine;
    using System.Runtime.Serialization;

    using elbeRo.Serialization;

    using HorseHotel.GameLogic.Items;
    using HorseHotel.GameLogic.World.Buildings;

    // -----------------------------------------------------
    // Class
    // -----------------------------------------------------
    [System.Serializable]
    [DataContract]
    public sealed class CollectibleRecord : SerializedUnique
    {
        // -----------------------------------
        // Variables
        // -----------------------------------
        [SerializeField]
        [DataMember]
        private ItemRecord itemRecord = null;
        /// <summary>
        /// Null for records made from a raw position. CollectiblesManager matches this value
        /// against spawnpoint Guids when it rebuilds objects.
        /// </summary>
        [SerializeField]
        [DataMember]
        private string spawnpointSettingsId = null;

        [SerializeField]
        [DataMember]
        private SerializedVector3 position;
        [SerializeField]
        [DataMember]
        private SerializedQuaternion rotation;

        [SerializeField]
        [DataMember]
        private bool autoCollect = false;

        // -----------------------------------
        // Constructor
        // -----------------------------------
        public CollectibleRecord( Spawnpoint spawnpoint, ItemRecord itemRecord, bool autoCollect ) : this( spawnpoint.position, spawnpoint.rotation, itemRecord, autoCollect )
        {
            // Runs after the chained constructor has set the id to null, so the spawnpoint Guid
            // assigned here is the final value.
            this.spawnpointSettingsId = spawnpoint.Guid;
        }

        public CollectibleRecord( Vector3 position, Quaternion rotation, ItemRecord itemRecord, bool autoCollect )
        {
            this.itemRecord = itemRecord;

            // An explicit null marks a freely placed record; the spawnpoint constructor overwrites
            // it afterwards.
            this.spawnpointSettingsId = null;
            this.position = (SerializedVector3)position;
            this.rotation = (SerializedQuaternion)rotation;

            this.autoCollect = autoCollect;
        }

        // -----------------------------------
        // Properties
        // -----------------------------------
        [IgnoreDataMember]
        public string SpawnpointSettingsId
        {
            get
            {
                return spawnpointSettingsId;
            }
        }

        [IgnoreDataMember]
        public ItemRecord ItemRecord
        {
            get
            {
                return itemRecord;
            }
        }

        /// <summary>
        /// Converts on every get and set. Vector3 is a struct, so changing the returned value does
        /// not change the record unless it is assigned back.
        /// </summary>
        [IgnoreDataMember]
        public Vector3 Position
        {
            get
            {
                return (Vector3)position;
            }
            set
            {
                position = (SerializedVector3)value;
            }
        }

        [IgnoreDataMember]
        public Quaternion Rotation
        {
            get
            {
                return (Quaternion)rotation;
            }
            set
            {
                rotation = (SerializedQuaternion)value;
            }
        }

        [IgnoreDataMember]
        public bool AutoCollect
        {
            get
            {
                return autoCollect;
            }
            set
            {
                autoCollect = value;
            }
        }
    }
}
