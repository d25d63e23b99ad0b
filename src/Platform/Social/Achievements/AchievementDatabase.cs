/*
 * Static helpers that fetch the achievement database from the runtime database manager and walk
 * its assets by index. They either hand each asset to a callback or copy all of them into an
 * IAchievement array.
 */
using HorseHotel.GameLogic.Items;
using HorseHotel.GameLogic.Player;
using HorseHotel.GameLogic.World.Paddock;
using elbeRo.Database;
using elbeRo.Platform.Tracking;
using UnityEngine;
using elbeRo.Platform.Social.Achievements;

namespace HorseHotel.Platform.Social.Achievements
{
	/// <summary>
	/// Achievement database.
	/// </summary>
	public sealed class AchievementDatabase : AbstractGenericObjectDatabase<AchievementSettings>
	{
		#region Public Methods
		public delegate void AchievementDelegate(AchievementSettings achievement);
		/// <summary>
		/// Iterates over each loaded achievement asset.
		/// </summary>
		public static void ForEachAchievement(AchievementDelegate callback)
		{
			AbstractGenericObjectDatabase<AchievementSettings> rawDB;
			
			// When no database is registered, the callback is never invoked.
			if (RuntimeDatabaseManager.TryGetDatabase(out rawDB))
			{
				AchievementDatabase db = rawDB as AchievementDatabase;
				
				int count = db.GetAssetCount();
				for (int i = 0; i < count; i++)
				{
					var ach = db.GetAssetAt(i) as AchievementSettings;
					// Entries that fail the cast or are Unity-null are skipped. With a null
					// callback the loop still runs but calls nothing.
					if (ach && callback != null) callback(ach);
				}
			}
		}

		public static IAchievement[] GetAchievements()
		{
			AbstractGenericObjectDatabase<AchievementSettings> asset;
			if (RuntimeDatabaseManager.TryGetDatabase(out asset))
			{
				AchievementDatabase db = asset as AchievementDatabase;

				IAchievement[] achievements = new IAchievement[db.GetAssetCount()];
				for (int i = 0; i < achievements.Length; i++)
				{
					// Unlike ForEachAchievement, a failed cast leaves a null slot here, so the
					// array length always equals the asset count.
					achievements[i] = db.GetAssetAt(i) as AchievementSettings;
				}

				return achievements;
			}

			// A missing database yields an empty array rather than null, so callers such as
			// AchievementsManager.Achievements can iterate without a null check.
			return new IAchievement[0];
		}
		#endregion
	}
}
