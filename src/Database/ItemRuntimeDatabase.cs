/*
 * Keeps the player's items as stacks, one record per ItemSettings, with the quantity held in each
 * record's Count. Add merges into an existing stack, Remove takes one unit away and drops the
 * record at zero, and CountAll sums units rather than records.
 */
using System.Runtime.Serialization;
using UnityEngine;
using elbeRo.Database;
using elbeRo.Localization;

using HorseHotel.GameLogic.Horses;
using HorseHotel.GameLogic.Items;
using System.Collections.Generic;
using elbeRo.Serialization;

namespace HorseHotel.Database
{
    [System.Serializable]
    [DataContract]
    public sealed class ItemRuntimeDatabase :  RuntimeDatabase<ItemRecord>
    {
        public ItemRuntimeDatabase(ItemRuntimeDatabase rhs) : base(rhs) { }

        public ItemRuntimeDatabase() : base() { }
        
        public override bool Add(ItemRecord record)
        {
            // A stack matches on ItemSettings identity, not on GUID, so two records with the same
            // settings always merge into one.
            ItemRecord itemWithSameReference = FindFirst(item => item.ItemSettings == record.ItemSettings);

            if (itemWithSameReference)
            {
                // The incoming record's Count is added, and the record itself is not stored;
                // adding a Count of 3 to a stack of 2 leaves one record holding 5.
                itemWithSameReference.Count += record.Count;
                return true;
            }
            else
            {
                return base.Add(record);
            }
        }

        public override bool Remove(ItemRecord record)
        {
            ItemRecord itemWithSameReference = FindFirst(item => item.ItemSettings == record.ItemSettings);

            if (itemWithSameReference)
            {
                // Only one unit is removed per call, whatever the passed record's Count is. A
                // stack already at 0 is left alone and reports failure.
                if (itemWithSameReference.Count > 0)
                {
                    itemWithSameReference.Count--;
                    if (itemWithSameReference.Count == 0)
                    {
                        // When the last unit goes, the stored stack is removed, not the argument;
                        // a stack of 1 becomes 0 and leaves the database.
                        return base.Remove(itemWithSameReference);
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }

            // With no stack for these settings, removal falls through to the base database's own
            // behaviour.
            return base.Remove(record);
        }
        
        public override int CountAll(System.Predicate<ItemRecord> predicate)
        {
            int count = 0;
            // Each matching stack adds its Count, so a predicate matching stacks of 2 and 5
            // returns 7, not 2.
            foreach (KeyValuePair<string, ItemRecord> recordPair in this.records)
            {
                if (predicate(recordPair.Value))
                {
                    count += recordPair.Value.Count;
                }
            }
            return count;
        }
    }
}
