/*
 * Lunge trick database, placed in the Dressage namespace, that draws up to a requested count of
 * distinct random tricks from those matching a caller's predicate.
 */
using elbeRo.Database;
using elbeRo.General;
using System;
using System.Collections.Generic;
using HorseHotel.GameLogic.Minigames.Lunge;

namespace HorseHotel.GameLogic.Minigames.Dressage
{
    public sealed class LungeTrickDatabase : AbstractGenericObjectDatabase<LungeTrickSettings>
    {
        public Queue<LungeTrickSettings> GetRandomTricks(int count, Predicate<IIdAsset> predicate)
        {
            var result = new Queue<LungeTrickSettings> ();
            var filteredList = FindAll (predicate);

            for (int i = 0; i < count && filteredList.Count > 0; i++)
            {
                // Fully qualified because UnityEngine is not imported here; the exclusive upper
                // bound keeps the index valid.
                int randomIndex = UnityEngine.Random.Range (0, filteredList.Count);
                // The as cast gives null for entries that are not LungeTrickSettings, and that
                // null is still queued.
                var trick = filteredList [randomIndex] as LungeTrickSettings;
                result.Enqueue (trick);
                filteredList.Remove (trick);
            }

            return result;
        }
    }
}
