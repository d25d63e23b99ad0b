/*
 * Static lookups into the runtime database of parcel settings. FindById returns the first entry
 * whose Id equals the given id, and GetMaximumParcelCount returns the asset count. They return
 * null and 0 respectively when no such database is registered.
 */
namespace HorseHotel.GameLogic.World.Paddock
{
	using elbeRo.Database;

	public class ParcelDatabase : AbstractGenericObjectDatabase<ParcelSettings>
	{
		// -------------------------------------------
		// Database functions used by scripts
		// -------------------------------------------	
		public static ParcelSettings FindById( string id )
		{
			AbstractGenericObjectDatabase<ParcelSettings> database;

			if ( RuntimeDatabaseManager.TryGetDatabase( out database ) )
			{
				return database.FindFirst ( parcel => parcel.Id.Equals ( id ) );
			}

			return null;
		}

		public static int GetMaximumParcelCount()
		{
			AbstractGenericObjectDatabase<ParcelSettings> database;

			if ( RuntimeDatabaseManager.TryGetDatabase( out database ) )
			{
				return database.GetAssetCount();
			}

			return 0;
		}
	}
}
