/*
 * Describes one kind of mission as an asset edited by designers: allowed horse types, a fixed or
 * random horse, attribute ranges, gender and disease masks, owner setups, a duration range,
 * debriefing texts and the reward. Besides exposing these values, it resolves concrete choices.
 * Owners are either fixed or drawn from the runtime owner database, filtered by type and gender
 * masks. Owner names are either random localization ids or the owner's own name. Horses are drawn
 * from the runtime horse database, filtered by type mask and, optionally, by the player's unlocks.
 * MissionManager resolves the owner first and passes its name to GetNewOwnerName, so the target
 * owner can fall back to it.
 */
using System;
using HorseHotel.GameLogic.Agent;
using HorseHotel.GameLogic.Horses;
using HorseHotel.GameLogic.Owner;
using HorseHotel.GameLogic.Player;
using elbeRo.AssetVerifier.Attributes;
using elbeRo.Attributes;
using UnityEngine;
using elbeRo.Database;
using elbeRo.Extensions;
using elbeRo.General;

namespace HorseHotel.GameLogic.Missions
{
    public sealed class MissionSettings : IdAsset
    {
        [SerializeField]
        private bool unique;

        [SerializeField]
        private bool exclusivelyTutorialMission;

        [SerializeField, Header("Basic Settings")]
        [LocalizedString(order = 1)]
        private string briefing;

        /// <summary>
        /// A flag mask; MissionManager uses it unchanged for tutorial missions and ANDs it with the
        /// player's unlocked types otherwise.
        /// </summary>
        [SerializeField, EnumFlagMask]
        private HorseType horseType;

        /// <summary>
        /// Used when randomHorse is off, and also as the fallback when a random pick finds no
        /// match.
        /// </summary>
        [SerializeField, HideIf("randomHorse", true)]
        private HorseSettings horse;

        [SerializeField, LocalizedString]
        private string horseName;

        [SerializeField, Header("Owner Settings")]
        private OwnerSetup ownerSetup;

        [SerializeField, Tooltip("If the target owner should differ from the initial owner, enable this option.")]
        private bool useNewOwner;

        [SerializeField,  HideIf("useNewOwner", false)]
        private OwnerSetup newOwnerSetup;

        /// <summary>
        /// Four entries, indexed by the success value when useDefaultReward is off.
        /// </summary>
        [SerializeField, VerifyContiguous]
        private string[] debriefing = new string[4];

        [SerializeField]
        private bool useDefaultReward = true;

        [SerializeField]
        private bool canBeSkipped = true;

        [SerializeField, MinMaxRange(1, 5)]
        private MinMaxInt duration = new MinMaxInt(1, 5);

        [Serializable]
        public class OwnerSetup
        {
            [SerializeField]
            public bool random;

            [SerializeField, HideIf("random", true)]
            public OwnerSettings owner;

            /// <summary>
            /// Casting -1 sets every bit, so by default every owner type matches.
            /// </summary>
            [SerializeField, EnumFlagMask(order = 1)]
            public OwnerType type = (OwnerType)(-1);

            [SerializeField, EnumFlagMask]
            public Gender gender = (Gender)(-1);

            [SerializeField]
            public bool randomName = true;
        }

        /// <summary>
        /// The all-bits default lets any gender and any disease be rolled.
        /// </summary>
        [SerializeField, Header("Horse Settings"), EnumFlagMask]
        private Gender gender = (Gender)(-1);

        [SerializeField, EnumFlagMask]
        private HorseDisease disease = (HorseDisease)(-1);

        /// <summary>
        /// Each attribute range is rolled once per mission to give that attribute's start value on
        /// the horse.
        /// </summary>
        [SerializeField, MinMaxRange(0, 100)]
        private MinMaxInt healthMinMax = new MinMaxInt(0, 100);

        [SerializeField, MinMaxRange(0, 100)]
        private MinMaxInt trustMinMax = new MinMaxInt(0, 100);

        [SerializeField, MinMaxRange(0, 100)]
        private MinMaxInt agilityMinMax = new MinMaxInt(0, 100);

        [SerializeField, MinMaxRange(0, 100)]
        private MinMaxInt strengthMinMax = new MinMaxInt(0, 100);

        [SerializeField, MinMaxRange(0, 100)]
        private MinMaxInt careMinMax = new MinMaxInt(0, 100);

        [SerializeField, MinMaxRange(0, 100)]
        private MinMaxInt energyMinMax = new MinMaxInt(0, 100);

        [SerializeField, Tooltip("Enable this option if the horse should be randomly chosen.")]
        private bool randomHorse = true;

        [SerializeField, Tooltip("Enable this option if the horse should get a specific name.")]
        private bool randomHorseName = true;

        [SerializeField]
        private int rewardCredits = 100;

        public string Briefing { get { return briefing; } }
        public Gender Gender { get { return gender; } }
        public HorseDisease Disease { get { return disease; } }
        public HorseSettings Horse { get { return horse; } }
        public bool RandomHorseName { get { return randomHorseName; } }
        public string HorseName { get { return horseName; } }
        public bool UseDefaultReward { get { return useDefaultReward; } }
        public int RewardCredits { get { return rewardCredits; } }
        public bool CanBeSkipped { get { return canBeSkipped; } }
        public bool Unique { get { return unique; } }
        public MinMaxInt Duration { get { return duration; } }
        public HorseType HorseType { get { return horseType; } }
        public MinMaxInt HorseAttributeMinMax { get { return CareMinMax; } }
        public MinMaxInt HealthMinMax { get { return healthMinMax; } }
        public MinMaxInt TrustMinMax { get { return trustMinMax; } }
        public MinMaxInt AgilityMinMax { get { return agilityMinMax; } }
        public MinMaxInt StrengthMinMax { get { return strengthMinMax; } }
        public MinMaxInt CareMinMax { get { return careMinMax; } }
        public MinMaxInt EnergyMinMax { get { return energyMinMax; } }
        public bool ExclusivelyTutorialMission { get { return exclusivelyTutorialMission; } }

        public string GetDebriefingLocaId(int success)
        {
            // With useDefaultReward on, the text comes from the game-wide settings; otherwise it
            // is read from this asset's array, which throws for a success value outside the array,
            // such as 4 with four entries.
            return useDefaultReward ? GameSettings.GetDebriefingBySucess(success) : debriefing[success];
        }

        private OwnerSettings GetOwnerBySetup(OwnerSetup setup)
        {
            if (setup.random)
            {
                AbstractGenericObjectDatabase<OwnerSettings> database;
                RuntimeDatabaseManager.TryGetDatabase(out database);
                // An owner qualifies when its type shares a bit with the setup's type mask and,
                // unless that mask is exactly Family, its gender also shares a bit with the gender
                // mask. For example, a mask of only Family ignores gender, while the all-bits
                // default still checks it.
                var possibleownerss =
                    database.FindAll(
                        o =>
                            (setup.type & (o as OwnerSettings).OwnerType) != 0 &&
                            (setup.type == OwnerType.Family ||
                             (setup.gender & (o as OwnerSettings).Gender) != 0));
                if (possibleownerss.Count > 0)
                {
                    return possibleownerss[UnityEngine.Random.Range(0, possibleownerss.Count)] as OwnerSettings;
                }
                else
                {
                    Debug.LogError(string.Format("There is no owner for the provided owner type {0} gender {1} ", setup.type, setup.gender));
                    // A random setup with no matching owner is an error and stops mission
                    // generation with an exception.
                    throw new ArgumentOutOfRangeException();
                }
            }
            else
            {
                // A fixed setup must have an owner assigned, or mission generation stops with an
                // exception.
                if (setup.owner)
                    return setup.owner;
                else
                    throw new NullReferenceException("The owner is undefined");
            }
        }

        public OwnerSettings GetOwner()
        {
            return GetOwnerBySetup(ownerSetup);
        }

        /// <summary>
        /// Without useNewOwner, the initial owner is returned as the target owner.
        /// </summary>
        public OwnerSettings GetNewOwner(OwnerSettings owner)
        {
            if (useNewOwner)
                return GetOwnerBySetup(newOwnerSetup);
            else
                return owner;
        }

        public string GetOwnerName(OwnerSettings ownerSettings)
        {
            if(ownerSetup.randomName)
                return OwnerSettings.GetRandomOwnerNameLocaId(ownerSettings);
            else
                return ownerSettings.OwnerName;
        }

        public string GetNewOwnerName(OwnerSettings newOwnerSettings, string ownerName)
        {
            if (useNewOwner)
            {
                if (newOwnerSetup.randomName)
                    return OwnerSettings.GetRandomOwnerNameLocaId(newOwnerSettings);
                else
                    return newOwnerSettings.OwnerName;
            }
            
            // Reached only when useNewOwner is off, so the target owner keeps the initial owner's
            // name.
            return ownerName;
        }

        public HorseSettings GetRandomHorse(IPlayer player, HorseType type, bool checkHorseType = true)
        {
            if (randomHorse)
            {
                AbstractGenericObjectDatabase<HorseSettings> database;
                RuntimeDatabaseManager.TryGetDatabase(out database);
                // With checkHorseType false, the unlock check is skipped, but the horse's type
                // must still share a bit with the requested type.
                var possibleHorses = database.FindAll(horse => (!checkHorseType || player.Record.IsHorseUnlocked(horse as HorseSettings)) && ((horse as HorseSettings).HorseType & type) != 0);
                if (possibleHorses.Count > 0)
                {
                    return possibleHorses.RandomElement() as HorseSettings;
                }
                else
                {
                    // After logging, control falls through to the fixed horse, which may be
                    // unassigned; MissionManager then builds the mission without a horse record.
                    Debug.LogError("There is no unlocked horse of type " + type);
                }
            }

            return this.horse;
        }
    }
}
