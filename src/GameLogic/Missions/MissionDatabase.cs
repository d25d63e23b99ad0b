/*
 * Mission database asset holding the fixed first mission. GetRandomMission fetches the registered
 * database, keeps missions that are not tutorial-only and whose horse type flags overlap the
 * player's unlocked types, and returns one at random, or null when none qualifies.
 */
using System.Collections.Generic;
using HorseHotel.GameLogic.Horses;
using HorseHotel.GameLogic.Player;
using elbeRo.AssetVerifier.Attributes;
using elbeRo.Database;
using UnityEngine;

namespace HorseHotel.GameLogic.Missions
{
	public sealed class MissionDatabase : AbstractGenericObjectDatabase<MissionSettings>
	{
		[SerializeField]
		[VerifyNotNull]
		private MissionSettings firstMission;

		public MissionSettings FirstMission
		{
			get
			{
				return this.firstMission;
			}
		}

		/// <summary>
		/// Gets a random mission, considering the horse types the player has unlocked.
		/// </summary>
		/// <returns>A random mission.</returns>
		public static MissionSettings GetRandomMission(IPlayer player, List<MissionSettings> ignoredMissions = null)
		{
			AbstractGenericObjectDatabase<MissionSettings> database;
			RuntimeDatabaseManager.TryGetDatabase(out database);
			var missionDatabase = (MissionDatabase) database;
			var unlockedHorseTypes = player.Record.UnlockedHorseTypes;
			
			var mission = (MissionSettings)null;
			var availableMissions = missionDatabase.FindAll(missionAsset =>
			{
				var ms = missionAsset as MissionSettings;
				// Example: a mission allowing two horse types qualifies if the player has unlocked
				// either one.
				return (ms.HorseType & unlockedHorseTypes) != 0 && !ms.ExclusivelyTutorialMission;
			});
			
			if (availableMissions.Count != 0)
			{
				// Random.Range with int arguments excludes the upper bound, so the index stays
				// within 0 to Count minus 1.
				mission = availableMissions[Random.Range(0, availableMissions.Count)] as MissionSettings;
			}
			
			return mission;
		}
	}
}
