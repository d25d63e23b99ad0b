/*
 * Builds mission records for a player from a mission settings asset. GenerateMission picks a horse
 * type, rolls a start value for every horse attribute, picks a horse asset with its gender,
 * disease and name, and passes the horse record to GenerateMissionWithHorse. That method resolves
 * the initial and target owners, rolls a duration and links the horse back to the new mission.
 * Horse types queued on the player record as preferred are popped before any random choice. The
 * static StartMissionsOnDayCycle flag, set by Initialize, decides whether OnDayCycled launches the
 * start-missions minigame.
 */
using System;
using HorseHotel.GameLogic.Agent;
using HorseHotel.GameLogic.Horses;
using elbeRo.General;
using elbeRo.Singleton;
using UnityEngine;
using HorseHotel.GameLogic.Player;
using HorseHotel.GameLogic.Minigames;
using HorseHotel.GameLogic.Owner;

namespace HorseHotel.GameLogic.Missions
{
    public sealed class MissionManager : AbstractSingleton<MissionManager>
    {
        /// <summary>
        /// Initialize sets this to true, and OnDayCycled starts the minigame only while it is true.
        /// </summary>
        public static bool StartMissionsOnDayCycle { get; set; }

        public static void Initialize(IPlayer player)
        {
            StartMissionsOnDayCycle = true;
            PlayerRecord record = player.Record;
        }

        public static void Clear()
        {
        }

        public static void Shutdown()
        {
        }

        public MissionRecord GenerateMission(IPlayer player, MissionSettings missionSettings)
        {
            // Both branches below overwrite this default.
            HorseType randomHorseType = HorseType.Quarter;

            if (player.Record.PreferredHorseTypes.Count > 0)
            {
                // Preferred types take precedence, and each call pops one, so a queue of preferred
                // types is used up over successive missions.
                randomHorseType = player.Record.PreferredHorseTypes.Pop();
                Debug.Log("Preferred Horse Type: " + randomHorseType);
            }
            else
            {
                // A tutorial-only mission hands GetRandomEnumValue the settings' type mask
                // unchanged; otherwise the mask is ANDed with the player's unlocked types. For
                // example, settings that allow two types, of which the player has unlocked one,
                // leave only that one bit.
                randomHorseType = ELBEROTools.GetRandomEnumValue(missionSettings.ExclusivelyTutorialMission ? missionSettings.HorseType : player.Record.UnlockedHorseTypes & missionSettings.HorseType);
                Debug.Log("Random Horse Type: " + randomHorseType);
            }

            HorseAttributes horseAttributes = new HorseAttributes();
            // One HorseAttribute is created per HorseAttributeType value, each starting at a value
            // rolled from the matching range in the settings.
            Array horseAttributeTypes = Enum.GetValues(typeof(HorseAttributeType));

            for (int i = 0; i < horseAttributeTypes.Length; i++)
            {
                HorseAttributeType attributeType = (HorseAttributeType)horseAttributeTypes.GetValue(i);
                int attributeStartValue = GetAttributeStartValue(missionSettings, attributeType);
                HorseAttribute attribute = new HorseAttribute(attributeStartValue, attributeType);
                horseAttributes.AddAttribute(attribute);
            }

            HorseRecord horseRecord = null;
            // The unlock check is turned off for tutorial-only missions, but the horse type filter
            // still applies.
            HorseSettings horse = missionSettings.GetRandomHorse(player, randomHorseType,!missionSettings.ExclusivelyTutorialMission);
            // When no horse settings come back, horseRecord stays null and the mission is still
            // generated, with a null horse.
            if (horse)
            {
                Gender gender = ELBEROTools.GetRandomEnumValue(missionSettings.Gender);
                HorseDisease disease = ELBEROTools.GetRandomEnumValue(missionSettings.Disease);
                // The name is either drawn at random for the gender just rolled or taken as the
                // fixed name from the settings.
                string name = missionSettings.RandomHorseName ? HorseSettings.GetRandomHorseName(gender) : missionSettings.HorseName;
                horseRecord = new HorseRecord(horse, name, gender, disease, horseAttributes);
            }

            return GenerateMissionWithHorse(player, missionSettings, horseRecord);
        }

        public MissionRecord GenerateMissionWithHorse(IPlayer player, MissionSettings missionSettings, HorseRecord horseRecord)
        {
            OwnerSettings owner = missionSettings.GetOwner();
            OwnerRecord ownerRecord = new OwnerRecord(owner, missionSettings.GetOwnerName(owner));

            // GetNewOwner returns the initial owner unless the settings configure a separate
            // target owner.
            OwnerSettings ownerNew = missionSettings.GetNewOwner(owner);
            // The initial owner's name is passed on so that, without a separate target owner, the
            // target owner gets the same name.
            OwnerRecord ownerNewRecord = new OwnerRecord(ownerNew, missionSettings.GetNewOwnerName(ownerNew, ownerRecord.Name));

            // Rolled from the settings' duration range, which defaults to 1 to 5 days.
            int duration = missionSettings.Duration.RandomRange();
            MissionRecord missionRecord = new MissionRecord(missionSettings, horseRecord, ownerRecord, ownerNewRecord, duration);
            // The back-reference from horse to mission is set only when a horse record was
            // created.
            if(missionRecord && horseRecord)
                horseRecord.Mission = missionRecord;
            return missionRecord;
        }

        /// <summary>
        /// Maps each attribute type to its own min/max range in the settings; any type without a
        /// case starts at 0.
        /// </summary>
        private int GetAttributeStartValue(MissionSettings missionSettings, HorseAttributeType horseAttributeType)
        {
            switch (horseAttributeType)
            {
                case HorseAttributeType.Agility:
                    return missionSettings.AgilityMinMax.RandomRange();
                case HorseAttributeType.Care:
                    return missionSettings.CareMinMax.RandomRange();
                case HorseAttributeType.Energy:
                    return missionSettings.EnergyMinMax.RandomRange();
                case HorseAttributeType.Health:
                    return missionSettings.HealthMinMax.RandomRange();
                case HorseAttributeType.Strength:
                    return missionSettings.StrengthMinMax.RandomRange();
                case HorseAttributeType.Trust:
                    return missionSettings.TrustMinMax.RandomRange();
            }

            return 0;
        }

        /// <summary>
        /// Called once per day cycle; the player argument is not used here.
        /// </summary>
        public static void OnDayCycled(IPlayer player)
        {
            if (StartMissionsOnDayCycle)
            {
                MinigameRuntimeManager.StartMinigame(MinigameDatabase.StartMissionsMinigame, null);
            }
        }
    }
}
