/*
 * Holds the player's active quests, at most three, and counts how many times each quest has been
 * completed or dropped. That count lives in questRepetitions, keyed by quest settings Id, and is
 * raised on every Remove. GetQuestCycles reads it back. The count is serialized alongside the
 * records, and saves written without it get an empty map on load.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using UnityEngine;
using elbeRo.Database;
using elbeRo.Localization;

using HorseHotel.GameLogic.Horses;
using HorseHotel.GameLogic.Missions;
using HorseHotel.GameLogic.Quests.Records;
using HorseHotel.GameLogic.Quests;

namespace HorseHotel.Database
{
    [System.Serializable]
    [DataContract]
    public sealed class QuestRuntimeDatabase : RuntimeDatabase<QuestRecord>
    {
        /// <summary>
        /// Maps a quest settings Id to the number of Remove calls made for quests with those
        /// settings. A key is absent until the first removal.
        /// </summary>
        [SerializeField]
        [DataMember]
        [OptionalField(VersionAdded = 2)]
        private Dictionary<string, int> questRepetitions = new Dictionary<string, int>();
        
        /// <summary>
        /// The copy gets its own dictionary, so raising counts on one database does not change the
        /// other.
        /// </summary>
        public QuestRuntimeDatabase(QuestRuntimeDatabase rhs) : base(rhs)
        {
            if (rhs != null)
            {
                this.questRepetitions = new Dictionary<string, int>(rhs.questRepetitions);
            }
        }

        public QuestRuntimeDatabase() : base() { }



        /// <summary>
        /// Saves written before this field existed deserialize it as null, so an empty map is put
        /// in its place before any Remove or GetQuestCycles reads it.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext sc)
        {
            if (null == this.questRepetitions)
            {
                this.questRepetitions = new Dictionary<string, int>();
            }
        }

        /// <summary>
        /// Returns the first record created from the given settings asset. On a miss it returns
        /// false with the out value null.
        /// </summary>
        public bool TryGetByQuestSettings(QuestSettings questSetting, out QuestRecord questRecord)
        {
            questRecord = null;

            foreach (QuestRecord item in this)
            {
                if (item.Settings)
                {
                    if (item.Settings == questSetting)
                    {
                        questRecord = item;
                        return true;
                    }
                }
                else
                {
                    Debug.LogError("There is an horse quest the quest runtime database that does not map to an asset.");
                }
            }

            return false;
        }

        public bool HasNewQuests()
        {
            foreach (QuestRecord questRecord in this)
            {
                // True as soon as any quest has not been visited. An empty database returns false.
                if (!questRecord.Visited)
                {
                    return true;
                }
            }

            return false;
        }

        public bool HasSucceededQuests()
        {
            foreach (QuestRecord questRecord in this)
            {
                if (questRecord.GetIsSucceeded())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// A quest is accepted only while fewer than three are held and none shares its settings.
        /// With two different quests held, a third distinct one passes; with three held, nothing
        /// passes.
        /// </summary>
        public bool CanAddQuest(QuestRecord questRecord)
        {
            if (this.records.Count < 3)
            {
                foreach (QuestRecord record in this)
                {
                    if (record.Settings == questRecord.Settings)
                    {
                        return false;
                    }
                }

                return true;
            }

            return false;
        }
        
        public override bool Remove(QuestRecord record)
        {
            // The removal is counted under the settings Id before the base removal runs: the first
            // removal stores 1, the next raises it to 2.
            if (this.questRepetitions.ContainsKey(record.Settings.Id))
            {
                this.questRepetitions[record.Settings.Id]++;   
            }
            else
            {
                this.questRepetitions.Add(record.Settings.Id, 1);
            }

            return base.Remove(record);
        }

        /// <summary>
        /// Quests never removed report 0 cycles, because no key exists for their Id.
        /// </summary>
        public int GetQuestCycles(QuestSettings settings)
        {
            int matches = 0;
            if (this.questRepetitions.TryGetValue(settings.Id, out matches))
            {
                return matches;
            }
            return 0;
        }
    }
}
