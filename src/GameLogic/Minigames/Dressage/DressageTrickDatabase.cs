/*
 * Trick database that can draw a queue of distinct tricks picked at random.
 */
using elbeRo.Database;
using elbeRo.General;
using System.Collections.Generic;
using UnityEngine;

namespace HorseHotel.GameLogic.Minigames.Dressage
{
	public sealed class DressageTrickDatabase : AbstractGenericObjectDatabase<DressageTrickSettings>
	{
		public Queue<DressageTrickSettings> GetRandomTricks(int count)
		{
			Queue<DressageTrickSettings> result = new Queue<DressageTrickSettings>();

			// The predicate accepts every asset, and the conversion turns any entry that is not a
			// DressageTrickSettings into null.
			var filteredList = FindAll((IIdAsset e) => true)
				.ConvertAll((IIdAsset e) => e as DressageTrickSettings);

			// Each pick is removed from the working list, so nothing repeats; asking for 5 tricks
			// when only 3 exist gives a queue of 3.
			for(int i = 0; i < count && filteredList.Count > 0; i++)
			{
				int randomIndex = Random.Range(0, filteredList.Count);
				DressageTrickSettings trick = filteredList[ randomIndex ];
				result.Enqueue( trick );
                filteredList.Remove( trick );
                Debug.Log("Chosen random trick " + i + " as " + trick.Gesture.gestureName);
			}

			return result;
		}
	}
}
