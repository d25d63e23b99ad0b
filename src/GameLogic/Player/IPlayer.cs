/*
 * Declares what a player offers over its PlayerRecord: accepting and finishing missions and quests
 * and granting their rewards, changing credits, items and collectibles, caring for stables,
 * unlocking parcels and horses, and cycling the day. Missions come in two forms: a Try method that
 * hands its result to an optional callback, and a direct method that returns it. TryCycleDay
 * returns CycleDayError flags, so several unmet stable needs can come back together in one value.
 */
using HorseHotel.GameLogic.Horses;
using HorseHotel.GameLogic.Items;
using HorseHotel.GameLogic.Missions;
using HorseHotel.GameLogic.Quests.Records;
using HorseHotel.GameLogic.Stable;
using HorseHotel.GameLogic.World;
using HorseHotel.GameLogic.World.Paddock;
using System;
using System.Collections.Generic;

namespace HorseHotel.GameLogic.Player
{
	/// <summary>
	/// A player and its record: what the managers, events and settings may ask of it.
	/// </summary>
	public interface IPlayer
	{
		PlayerRecord			Record { get; }

		#region Missions

		bool					TryAcceptMission(MissionRecord missionRecord, Action<MissionAcceptResult> callback = null);
		MissionAcceptResult		AcceptMission(MissionRecord missionRecord);
		/// <summary>
		/// Unlike TryAcceptMission it returns nothing, so a caller learns the outcome only through
		/// the callback.
		/// </summary>
		void					TryFinishMission(MissionRecord missionRecord, Action<MissionFinishError> callback = null);
		MissionFinishError		FinishMission(MissionRecord missionRecord);
		void					AddMissionReward(MissionRecord missionRecord);

		#endregion

		#region Credits

		void					AddCredits(int credits);
		bool					RemoveCredits(int credits);
		bool					CanAfford(int credits);
		void					SetCredits(int credits);

		#endregion

		#region Items

		bool					AddItem(ItemRecord itemRecord);
		bool					RemoveItem(ItemRecord itemRecord);
		ItemRecord				FindFirstItem(Predicate<ItemRecord> predicate);
		List<ItemRecord>		FindAllItems(Predicate<ItemRecord> predicate);
		bool					GiveTreat(HorseRecord horseRecord, ItemRecord treat);

		#endregion

		#region Collectibles

		bool					AddCollectible(CollectibleRecord collectibleRecord);
		bool					RemoveCollectible(CollectibleRecord collectibleRecord);
		bool					Collect(CollectibleRecord collectibleRecord);

		#endregion

		#region Stable, parcels and horses

		void					GiveWater(StableRecord stable);
		void					GiveFood(StableRecord stable);
		void					RemoveDirt(StableRecord stable);
		void					UnlockParcel(ParcelSettings settings);
		void					UnlockHorses(params HorseSettings[] horses);

		#endregion

		#region Day cycle

		/// <summary>
		/// The flags add up: a result reporting both water and dirt is HorseNeedsWater |
		/// StableIsDirty, 1 + 4 = 5, so callers should test each need with a mask rather than
		/// compare for equality.
		/// </summary>
		CycleDayError			TryCycleDay();

		#endregion

		#region Quests

		bool					AcceptQuest(QuestRecord questRecord);
		void					AddQuestReward(QuestRecord record);
		void					OnQuestSucceeded(QuestRecord questRecord);
		bool					FinishQuest(QuestRecord questRecord);

		#endregion
	}
}
