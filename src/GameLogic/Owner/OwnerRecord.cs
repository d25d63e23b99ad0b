/*
 * Pairs an owner settings asset with the name chosen for one mission; MissionManager creates one
 * record for the initial owner and one for the target owner. The stored name may be a random
 * localization id rather than the asset's own name.
 */
using System.Runtime.Serialization;
using elbeRo.Database;
using elbeRo.Serialization;
using UnityEngine;

namespace HorseHotel.GameLogic.Owner
{
    [DataContract]
    [System.Serializable]
    public sealed class OwnerRecord : SerializedUnique
    {
        [DataMember, SerializeField]
        private AssetRef<OwnerSettings> ownerSettings;
        [DataMember]
        private string name;

        public OwnerRecord(OwnerSettings ownerSettings, string name)
        {
            this.ownerSettings = ownerSettings;
            this.name = name;
        }

        public string Name => name;

        [IgnoreDataMember] public OwnerSettings Settings => ownerSettings;
    }
}
