using HorseHotel.GameLogic.Horses;
using HorseHotel.GameLogic.Items;
using HorseHotel.GameLogic.Missions;
using HorseHotel.GameLogic.Quests;
using HorseHotel.GameLogic.Quests.Goals;
using HorseHotel.GameLogic.Quests.Records;
using HorseHotel.GameLogic.Stable;
using HorseHotel.GameLogic.World;
using HorseHotel.GameLogic.World.Paddock;
using System;
using System.Collections.Generic;

namespace HorseHotel.GameLogic.Player
{
	/// <summary>
	/// The player's game rules over its record. Subclasses add saving, dialogs and achievements;
	/// the quest progress for stable chores, treats, parcels and denied missions is reported here.
	/// </summary>
	public abstract class AbstractPlayer : IPlayer
	{
		public PlayerRecord			Record { get; protected set; }

		#region Missions

		/// <summary>
		/// The callback answers Accepted when AcceptMission stored the mission, Denied otherwise.
		/// </summary>
		public virtual bool						TryAcceptMission(MissionRecord missionRecord, Action<MissionAcceptResult> callback = null)
		{
			MissionAcceptResult result = AcceptMission(missionRecord);
			
			if(callback != null)
			{
				callback(result == MissionAcceptResult.Ok ? MissionAcceptResult.Accepted : MissionAcceptResult.Denied);
			}
			
			return result == MissionAcceptResult.Ok;
		}

		/// <summary>
		/// Stores the mission and its horse. The horse is not spawned here; callers do that.
		/// </summary>
		public virtual MissionAcceptResult		AcceptMission(MissionRecord missionRecord)
		{
			if(missionRecord && missionRecord.Horse && Record.AddMission(missionRecord))
			{
				Record.AddHorse(missionRecord.Horse);
				return MissionAcceptResult.Ok;
			}
			
			return MissionAcceptResult.Denied;
		}

		/// <summary>
		/// The offer is dropped; it was never stored, so only the quest progress is reported.
		/// </summary>
		protected virtual void					DenyMission(MissionRecord missionRecord)
		{
			QuestManager.ReportQuestProgress(

				QuestProgress.Create<MissionGoal>(1)
					.AddParameter("player", this)
					.AddParameter("record", missionRecord)
					.AddParameter("trigger", "deny")
			);
		}

		public virtual void						TryFinishMission(MissionRecord missionRecord, Action<MissionFinishError> callback = null)
		{
			MissionFinishError error = FinishMission(missionRecord);
			
			if(callback != null)
			{
				callback(error);
			}
		}

		/// <summary>
		/// Pays the reward and takes the mission and its horse out of the record. The mission keeps
		/// its horse and the horse keeps its controller, so the caller can still read and remove
		/// them.
		/// </summary>
		public virtual MissionFinishError		FinishMission(MissionRecord missionRecord)
		{
			MissionFinishError error = missionRecord.CanFinish();
			
			if(error == MissionFinishError.None)
			{
				HorseRecord horse = missionRecord.Horse;
				
				AddMissionReward(missionRecord);
				Record.RemoveMission(missionRecord);
				
				if(horse)
				{
					Record.RemoveHorse(horse);
				}
			}
			
			return error;
		}

		public virtual void						AddMissionReward(MissionRecord missionRecord)
		{
			AddCredits(missionRecord.GetReward());
		}

		#endregion

		#region Credits

		public virtual void						AddCredits(int credits)
		{
			Record.AddCredits(credits);
		}

		public virtual bool						RemoveCredits(int credits)
		{
			return Record.TryRemoveCredits(credits);
		}

		public bool								CanAfford(int credits)
		{
			return Record.CanAfford(credits);
		}

		public void								SetCredits(int credits)
		{
			Record.SetCredits(credits);
		}

		#endregion

		#region Items

		public virtual bool						AddItem(ItemRecord itemRecord)
		{
			return Record.AddItem(itemRecord);
		}

		public virtual bool						RemoveItem(ItemRecord itemRecord)
		{
			return Record.RemoveItem(itemRecord);
		}

		public ItemRecord						FindFirstItem(Predicate<ItemRecord> predicate)
		{
			return Record.Items.FindFirst(predicate);
		}

		public List<ItemRecord>					FindAllItems(Predicate<ItemRecord> predicate)
		{
			return Record.Items.FindAll(predicate);
		}

		/// <summary>
		/// One unit of the treat's item is taken from the inventory; without one, the horse gets
		/// nothing and false is returned.
		/// </summary>
		public virtual bool						GiveTreat(HorseRecord horseRecord, ItemRecord treat)
		{
			if(horseRecord && treat && RemoveItem(treat))
			{
				horseRecord.GiveTreat(treat);
				
				QuestManager.ReportQuestProgress(

					QuestProgress.Create<TreatGoal>(1)
						.AddParameter("player", this)
						.AddParameter("record", treat)
				);
				
				return true;
			}
			
			return false;
		}

		#endregion

		#region Collectibles

		public virtual bool						AddCollectible(CollectibleRecord collectibleRecord)
		{
			return Record.AddCollectible(collectibleRecord);
		}

		public virtual bool						RemoveCollectible(CollectibleRecord collectibleRecord)
		{
			return Record.RemoveCollectible(collectibleRecord);
		}

		/// <summary>
		/// Same as PlayerRecord.OnCollectedItem, through the player's own remove and add.
		/// </summary>
		public virtual bool						Collect(CollectibleRecord collectibleRecord)
		{
			if(RemoveCollectible(collectibleRecord))
			{
				return AddItem(collectibleRecord.ItemRecord);
			}
			
			return false;
		}

		#endregion

		#region Stable

		public void								GiveWater(StableRecord stable)
		{
			stable.GiveWater(true);
			ReportStableProgress("water");
		}

		public void								GiveFood(StableRecord stable)
		{
			stable.GiveFood(true);
			ReportStableProgress("food");
		}

		public void								RemoveDirt(StableRecord stable)
		{
			stable.RemoveDirt(true);
			ReportStableProgress("clean");
		}

		private void							ReportStableProgress(string trigger)
		{
			QuestManager.ReportQuestProgress(

				QuestProgress.Create<StableGoal>(1)
					.AddParameter("player", this)
					.AddParameter("trigger", trigger)
			);
		}

		#endregion

		#region Parcels and horses

		/// <summary>
		/// Progress is reported only when the parcel was still locked.
		/// </summary>
		public virtual void						UnlockParcel(ParcelSettings settings)
		{
			if(settings)
			{
				bool wasUnlocked = Record.Parcels.LoadOrCreateRecord(settings).IsUnlocked;
				Record.UnlockParcel(settings);
				
				if(!wasUnlocked)
				{
					QuestManager.ReportQuestProgress(

						QuestProgress.Create<ParcelGoal>(1)
							.AddParameter("player", this)
							.AddParameter("trigger", "Unlock")
					);
				}
			}
		}

		public virtual void						UnlockHorses(params HorseSettings[] horses)
		{
			Record.UnlockHorses(horses);
		}

		#endregion

		#region Day cycle

		/// <summary>
		/// While horses stay in the hotel, the day only ends once the stable has water and food and
		/// is clean. Every missing need is set in the result.
		/// </summary>
		public virtual CycleDayError			TryCycleDay()
		{
			CycleDayError error = CycleDayError.None;
			StableRecord stable = Record.Stable;
			
			if(Record.Horses.Count > 0)
			{
				if(!stable.HasWater)
				{
					error |= CycleDayError.HorseNeedsWater;
				}
				
				if(!stable.HasFood)
				{
					error |= CycleDayError.HorseNeedsFood;
				}
				
				if(!stable.IsClean)
				{
					error |= CycleDayError.StableIsDirty;
				}
			}
			
			if(error == CycleDayError.None)
			{
				EndDayInternal();
			}
			
			return error;
		}

		protected virtual void					EndDayInternal()
		{
			Record.OnDayCycled();
			HorseManager.OnDayCycled();
			StartDayInternal();
		}

		protected virtual void					StartDayInternal()
		{
			MissionManager.OnDayCycled(this);
		}

		#endregion

		#region Quests

		public virtual bool						AcceptQuest(QuestRecord questRecord)
		{
			return Record.AddQuest(questRecord);
		}

		public virtual void						AddQuestReward(QuestRecord record)
		{
			QuestSettings settings = record.Settings;
			
			if(settings.HasRewardCredits)
			{
				AddCredits(settings.RewardCredits);
			}
			
			for(int i = 0; i < settings.RewardItems.Count; i++)
			{
				if(settings.RewardItems[i])
				{
					AddItem(new ItemRecord(settings.RewardItems[i]));
				}
			}
		}

		public virtual void						OnQuestSucceeded(QuestRecord questRecord)
		{
		}

		/// <summary>
		/// Only a succeeded quest can be finished. Its reward is paid, the quest leaves the record
		/// (which counts its cycles) and the quest chain hands out the next quest, a repeated one
		/// with its cycle count.
		/// </summary>
		public virtual bool						FinishQuest(QuestRecord questRecord)
		{
			if(questRecord && questRecord.GetIsSucceeded() && Record.Quests.GetByGUID(questRecord.Guid) != null)
			{
				AddQuestReward(questRecord);
				Record.RemoveQuest(questRecord);
				
				QuestSettings next = QuestDatabase.GetNextQuest();
				
				if(next)
				{
					AcceptQuest(new QuestRecord(next, Record.Quests.GetQuestCycles(next)));
				}
				
				return true;
			}
			
			return false;
		}

		#endregion
	}
}
