/*
 * Minigame settings database that also holds three specific minigames set in the inspector. Static
 * getters find the registered database at runtime and read those fields.
 */
using elbeRo.Database;
using elbeRo.General;
using elbeRo.AssetVerifier.Attributes;
using UnityEngine;

namespace HorseHotel.GameLogic.Minigames
{
    public sealed class MinigameDatabase : AbstractGenericObjectDatabase<MinigameSettings>
    {
        [SerializeField]
        [VerifyNotNull]
		private MinigameSettings closeUpMinigame;
        [SerializeField]
        [VerifyNotNull]
		private MinigameSettings stableMinigame;
        [SerializeField]
        [VerifyNotNull]
		private MinigameSettings startMissionsMinigame;
		
		/// <summary>
		/// The TryGetDatabase result is not checked. If no database is found, or it is not a
		/// MinigameDatabase, the as cast gives null and reading the field throws a
		/// NullReferenceException. The two getters below work the same way.
		/// </summary>
		public static MinigameSettings CloseUpMinigame { get { AbstractGenericObjectDatabase<MinigameSettings> database; RuntimeDatabaseManager.TryGetDatabase<MinigameSettings>(out database); return (database as MinigameDatabase).closeUpMinigame; } }
		public static MinigameSettings StableMinigame { get { AbstractGenericObjectDatabase<MinigameSettings> database; RuntimeDatabaseManager.TryGetDatabase<MinigameSettings>(out database); return (database as MinigameDatabase).stableMinigame; } }
		public static MinigameSettings StartMissionsMinigame { get { AbstractGenericObjectDatabase<MinigameSettings> database; RuntimeDatabaseManager.TryGetDatabase<MinigameSettings>(out database); return (database as MinigameDatabase).startMissionsMinigame; } }
	}
}
