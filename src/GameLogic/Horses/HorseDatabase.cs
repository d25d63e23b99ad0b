/*
 * Looks up the registered HorseSettings database and returns all of its entries, or an empty list
 * when no such database is registered.
 */
namespace HorseHotel.GameLogic.Horses
{
	using elbeRo.Database;
	using System.Collections.Generic;

	public sealed class HorseDatabase : AbstractGenericObjectDatabase<HorseSettings>
	{
		#region Methods

		public static List<HorseSettings> GetAllHorseSettings()
		{
			var results = new List<HorseSettings>();
			AbstractGenericObjectDatabase<HorseSettings> db;
			if (RuntimeDatabaseManager.TryGetDatabase<HorseSettings>(out db))
			{
				// The match-all predicate selects every entry of the database.
				results = db.FindAll((s) => { return true; }).ConvertAll<HorseSettings>((s) => { return s as HorseSettings; });
			}
			return results;
		}

		#endregion Methods
	}
}
