/*
 * Holds the player's mission records and adds a lookup by the MissionSettings asset that a mission
 * was created from.
 */
using System.Runtime.Serialization;
using UnityEngine;
using elbeRo.Database;
using elbeRo.Localization;

using HorseHotel.GameLogic.Horses;
using HorseHotel.GameLogic.Missions;

namespace HorseHotel.Database
{
    [System.Serializable]
    [DataContract]
    public sealed class MissionRuntimeDatabase :  RuntimeDatabase<MissionRecord>
    {
        public MissionRuntimeDatabase(MissionRuntimeDatabase rhs) : base(rhs) { }

        public MissionRuntimeDatabase() : base() { }

        /// <summary>
        /// Returns the first record whose Settings is the given asset, with the out value left null
        /// and false returned when none matches.
        /// </summary>
        public bool TryGetByMissionSettings(MissionSettings missionSetting, out MissionRecord missionRecord)
        {
            missionRecord = null;

            foreach (MissionRecord item in this)
            {
                // Records without a Settings asset can never match; each one is logged and the
                // scan moves on.
                if (item.Settings)
                {
                    if (item.Settings == missionSetting)
                    {
                        // A non-unique asset may back several records, so the first one found is
                        // still returned, but an error is logged.
                        if (!item.Settings.Unique)
                        {
                            Debug.LogError("You should not reference an mission by its asset ID when not unique!");
                        }

                        missionRecord = item;
                        return true;
                    }
                }
                else
                {
                    Debug.LogError("There is an horse mission the mission runtime database that does not map to an asset.");
                }
            }

            return false;
        }
    }
}
