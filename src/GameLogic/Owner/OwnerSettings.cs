/*
 * Describes one owner as an asset: portrait, fixed name id, type and gender, which MissionSettings
 * filters on when it chooses owners. GetRandomOwnerNameLocaId turns type and gender into a random
 * localization id from a name pool. Families share one pool; kids, adults and elders each have a
 * male and a female pool. The police, fireman and lifeguard types use the adult pools.
 */
using HorseHotel.GameLogic.Agent;
using UnityEngine;
using elbeRo.Attributes;
using elbeRo.Database;
using elbeRo.Extensions;
using elbeRo.Localization;

namespace HorseHotel.GameLogic.Owner
{
    public sealed class OwnerSettings : IdAsset
    {
        [SerializeField, Preview(typeof(Sprite))]
        private Sprite portraitImage;

        [SerializeField, LocalizedString]
        private string ownerName;

        /// <summary>
        /// Defaults to Family, whose owners the random filter in MissionSettings may accept without
        /// a gender match.
        /// </summary>
        [SerializeField]
        private OwnerType type = OwnerType.Family;

        [SerializeField]
        private Gender gender = Gender.Male;

        public Sprite Portrait => portraitImage;

        public string OwnerName => ownerName;

        public OwnerType OwnerType => type;

        public Gender Gender => gender;

        public static string GetRandomOwnerNameLocaId(OwnerSettings owner)
        {
            switch (owner.type)
            {
                case OwnerType.Family:
                    {
                        return Localizer.GetRandomLocaID("Owner.Name.Family");
                    }
                case OwnerType.Kid:
                    {
                        return GetRandomLocaIdByGender(owner.gender, "Owner.Name.Kid.Male", "Owner.Name.Kid.Female");
                    }
                case OwnerType.Adult:
                case OwnerType.Police:
                case OwnerType.Fireman:
                case OwnerType.Lifeguard:
                    {
                        return GetRandomLocaIdByGender(owner.gender, "Owner.Name.Adult.Male", "Owner.Name.Adult.Female");
                    }
                case OwnerType.Elder:
                    {
                        return GetRandomLocaIdByGender(owner.gender, "Owner.Name.Elder.Male", "Owner.Name.Elder.Female");
                    }
            }
            // Owner types without a case get a null name id.
            return null;
        }

        /// <summary>
        /// Chooses the male or the female pool by gender.
        /// </summary>
        private static string GetRandomLocaIdByGender(Gender gender, string maleLocaId, string femaleLocaId)
        {
            switch (gender)
            {
                case Gender.Male:
                    return Localizer.GetRandomLocaID(maleLocaId);
                case Gender.Female:
                    return Localizer.GetRandomLocaID(femaleLocaId);
            }
            // Genders other than Male and Female get a null name id.
            return null;
        }
    }
}
