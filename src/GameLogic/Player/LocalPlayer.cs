/*
 * The local player singleton wraps the base player rules so that most successful state changes are
 * written to player prefs and, where relevant, reported to quests, achievements, tracking and
 * static events. Initialize works on a clone of a stored PlayerRecord, wires the world managers
 * through InitializeWorld and hooks minigame start and stop to an auto-save; Shutdown unhooks and
 * tears those managers down. Mission accept and finish requests pass through UI dialogs before the
 * base logic runs. Ending a day runs through a day-cycle dialog and possibly an interstitial ad.
 * Parcel and horse unlocks also work before initialization by editing the stored record directly.
 */
using HorseHotel.Camera;
using HorseHotel.Events.Player;
using HorseHotel.Events.Quests;
using HorseHotel.GameLogic.Agent;
using HorseHotel.GameLogic.Horses;
using HorseHotel.GameLogic.Items;
using HorseHotel.GameLogic.Minigames;
using HorseHotel.GameLogic.Minigames.StateMachine;
using HorseHotel.GameLogic.Missions;
using HorseHotel.GameLogic.Quests;
using HorseHotel.GameLogic.Quests.Goals;
using HorseHotel.GameLogic.Quests.Records;
using HorseHotel.GameLogic.Tutorial;
using HorseHotel.GameLogic.World;
using HorseHotel.GameLogic.World.Buildings.Stable;
using HorseHotel.GameLogic.World.Paddock;
using HorseHotel.Platform.Ads;
using HorseHotel.Platform.Social.Achievements;
using HorseHotel.UI.Dialogs;
using elbeRo.EventSystems;
using elbeRo.Extensions;
using elbeRo.Platform;
using elbeRo.Singleton;
using elbeRo.General;
using elbeRo.Localization;
using System;
using System.Diagnostics;
using System.Linq;
using UnityEngine;
using Coroutine = elbeRo.General.Coroutine;

namespace HorseHotel.GameLogic.Player
{
	public sealed class LocalPlayer : AbstractPlayer, ISingleton
	{
		/// <summary>
		/// Created on first read of Instance and never reassigned here, so Shutdown and Load keep
		/// reusing the same object.
		/// </summary>
		private static LocalPlayer	instance;
		
		public static LocalPlayer	Instance
		{
			get
			{
				// Initialize on demand.
				if(instance == null)
				{
					// A plain object rather than a Unity component, so creating it needs no scene.
					instance = new LocalPlayer();
				}
				
				// Return instance if it's already initialized.
				return instance;
			}
		}

		public bool 				IsInitialized { get; private set; }
		public bool					WatchedRewardedVideo { get; set; }
		public bool 				WatchedOrWaitedForInterstitial { get; set; }
		
		/// <summary>
		/// Counts horse records the player owns, unlike AvailableHorseSlots, which counts slots
		/// unlocked by parcels.
		/// </summary>
		public int					ActiveHorsesCount {
			get { return Record.Horses.Count; }
		}

		public int					AvailableHorseSlots {
			get { return Record.Parcels.GetUnlockedHorseSlots(); }
		}

		public bool					TutorialFinished {
			// Reads the flag only from the first tutorial record; any later records are ignored.
			get { return Record.Tutorials.FirstOrDefault().GetBool("TutorialFinished"); }
		}
		
		/// <summary>
		/// Acts only while not initialized. A second call before Shutdown ignores its argument and
		/// returns the current Record. The value returned is the player's own clone, not the passed
		/// record.
		/// </summary>
		public PlayerRecord 		Initialize(PlayerRecord record)
		{
			if(!IsInitialized)
			{
				Record = record.Clone();
				Record.Player = this;
				// Managers are initialized while IsInitialized is still false, so anything they
				// call back into here still sees the uninitialized state.
				InitializeWorld();

				// Auto save on minigame start and stop
				MinigameRuntimeManager.OnMinigameStarted += SaveOnMinigameEvent;

				MinigameRuntimeManager.OnMinigameStopped += SaveOnMinigameEvent;
				
				// Set only after subscribing, so a repeated Initialize cannot add the save
				// handlers twice.
				IsInitialized = true;

				EventSystem.Instance.SendEvent<PlayerInitializedEvent>((e) => e.Player = this);
			}
			return Record;
		}

		/// <summary>
		/// The minigame argument is ignored; any start or stop just saves the whole record.
		/// </summary>
		private void				SaveOnMinigameEvent(MinigameRuntime run)
		{
			Save();
		}

		/// <summary>
		/// Each manager receives this player. ClearWorld clears the same managers except the
		/// tutorials, leaving IsInitialized and the minigame subscriptions untouched.
		/// </summary>
		public void					InitializeWorld()
		{
			ParcelManager.Initialize(this);
			HorseManager.Initialize(this);
			MissionManager.Initialize(this);
			CollectiblesManager.Initialize(this);
			QuestManager.Initialize(this);
			TutorialRuntimeManager.Initialize(this);
			CameraController.Initialize(this);
			StableController.Initialize(this);
		}
		
		public void					ClearWorld()
		{
			ParcelManager.Clear();
			HorseManager.Clear();
			MissionManager.Clear();
			CollectiblesManager.Clear();
			QuestManager.Clear();
			CameraController.Clear();
			StableController.Clear();
		}
		
		/// <summary>
		/// Does not save. Unsubscribing first means an OnMinigameStopped raised while
		/// StopAllMinigames runs no longer reaches SaveOnMinigameEvent.
		/// </summary>
		public void					Shutdown()
		{
			if(IsInitialized)
			{
				MinigameRuntimeManager.OnMinigameStarted -= SaveOnMinigameEvent;

				MinigameRuntimeManager.OnMinigameStopped -= SaveOnMinigameEvent;

				IsInitialized = false;
				ParcelManager.Shutdown();
				MissionManager.Shutdown();
				HorseManager.Shutdown();
				MinigameRuntimeManager.StopAllMinigames();
				CollectiblesManager.Shutdown();
				QuestManager.Shutdown();
				TutorialRuntimeManager.StopAllTutorials();

				if(OnShutdown != null)
				{
					OnShutdown();
				}

				EventSystem.Instance.SendEvent<PlayerShutdownEvent>((e) => e.Player = this);
			}
		}

		/// <summary>
		/// These events are static, so their subscribers stay attached across Shutdown and Load.
		/// </summary>
		public static event Action				OnShutdown;
		public static event Action				OnInitialized;
		public static event Action<ItemRecord>	OnItemRemoved;
		public static event Action<ItemRecord>	OnItemAdded;
		public static event Action<ItemRecord>	OnTreatConsumed;

		/// <summary>
		/// Returns true at once, whatever the player chooses. The real outcome arrives later
		/// through the callback, which may be null, once the dialog answers.
		/// </summary>
		public override bool					TryAcceptMission(MissionRecord missionRecord, Action<MissionAcceptResult> callback)
		{
			UIMissionStartDialog.Instance.Show(missionRecord, accepted => {
				if(accepted)
				{
					base.TryAcceptMission(missionRecord, callback);
				}
				else
				{
					DenyMission(missionRecord);
					
					if(callback != null)
					{
						callback(MissionAcceptResult.Denied);
					}
				}
			});
			return true;
		}

		/// <summary>
		/// The base finish logic, and therefore the callback, runs only when the finish dialog
		/// invokes its action.
		/// </summary>
		public override void						TryFinishMission(MissionRecord missionRecord, Action<MissionFinishError> callback)
		{
			UIMissionFinishDialog.Instance.Show(missionRecord, () => {
				base.TryFinishMission(missionRecord, callback);

			});
		}

		public override void					AddMissionReward(MissionRecord missionRecord)
		{
			base.AddMissionReward(missionRecord);
			
			// The reward value is reported as PlayerGoal progress with the MissionReward trigger.
			QuestManager.ReportQuestProgress(

				QuestProgress.Create<PlayerGoal>(missionRecord.GetReward())
					.AddParameter("player", Instance)
					.AddParameter("trigger", PlayerGoal.TriggerType.MissionReward)
			);
		}

		public override MissionAcceptResult AcceptMission(MissionRecord missionRecord)
		{
			MissionAcceptResult ret = base.AcceptMission(missionRecord);
			
			// Tracking and saving happen only for an accepted mission. Any other result is
			// returned unchanged.
			if(ret == MissionAcceptResult.Ok)
			{
				Platform.Tracking.LogMissionStart(missionRecord);
				Save();
			}
			
			return ret;
		}

		public override MissionFinishError	FinishMission(MissionRecord missionRecord)
		{
			MissionFinishError ret = base.FinishMission(missionRecord);
			
			if(ret == MissionFinishError.None)
			{

				// Track perfect mission achievement.
				if(missionRecord.Horse.Attributes.MaxedAllAttributes)
				{
					AchievementsManager.TrackAchievement("Mission_Perfect");
				}

				// Destroy Horse controller
				if(missionRecord.Horse.Controller != null)
				{
					// Removes the horse's scene controller. The cast assumes the controller is a
					// HorseController.
					HorseManager.DestroyHorse((HorseController) missionRecord.Horse.Controller);			
				}

				Save ();
			}
			
			return ret;
		}
		
		/// <summary>
		/// No check on the amount. The same value feeds quest progress and the Collect_Coins
		/// achievement increment, and the record is always saved.
		/// </summary>
		public override void				AddCredits(int credits)
		{
			base.AddCredits(credits);
			
			QuestManager.ReportQuestProgress(

				QuestProgress.Create<PlayerGoal>(credits)
					.AddParameter("player", Instance)
					.AddParameter("trigger", PlayerGoal.TriggerType.AddCredits)
			);

			AchievementsManager.TrackAchievement("Collect_Coins", credits);
			Save();
		}

		public override bool				RemoveCredits(int credits)
		{
			bool ret = base.RemoveCredits(credits);
			
			// Quests and saving react only when the base class actually removed the credits.
			if(ret)
			{
				QuestManager.ReportQuestProgress(

					QuestProgress.Create<PlayerGoal>(credits)
						.AddParameter("player", Instance)
						.AddParameter("trigger", PlayerGoal.TriggerType.RemoveCredits)
				);

				Save();
			}
			
			return ret;
		}

		public override bool				AddItem(ItemRecord itemRecord)
		{
			bool ret = base.AddItem(itemRecord);
			
			if(ret)
			{
				// Subscribers are notified before Save, so they see the change in memory before it
				// is persisted.
				if(OnItemAdded != null)
				{
					OnItemAdded(itemRecord);
				}

				Save();
			}
			
			return ret;
		}

		public override bool				RemoveItem(ItemRecord itemRecord)
		{
			bool ret = base.RemoveItem(itemRecord);
			
			if(ret)
			{
				if(OnItemRemoved != null)
				{
					OnItemRemoved(itemRecord);
				}

				Save();
			}
			
			return ret;
		}

		public override bool				GiveTreat(HorseRecord horseRecord, ItemRecord treat)
		{
			// No Save call here. Only the event and tracking follow a successful treat.
			if(base.GiveTreat(horseRecord, treat))
			{
				if(OnTreatConsumed != null)
				{
					OnTreatConsumed(treat);
				}
				Platform.Tracking.LogTreatUsed(treat.ItemSettings);
				
				return true;
			}
			
			return false;
		}

		public override bool			AddCollectible(CollectibleRecord collectibleRecord)
		{
			bool ret = base.AddCollectible(collectibleRecord);
			
			if(ret)
			{
				Save();
			}
			
			return ret;
		}
		
		public override bool			RemoveCollectible(CollectibleRecord collectibleRecord)
		{
			bool ret = base.RemoveCollectible(collectibleRecord);
			
			if(ret)
			{
				Save();
			}
			
			return ret;
		}
		
		public override bool			Collect(CollectibleRecord collectibleRecord)
		{
			bool ret = base.Collect(collectibleRecord);
			
			if(ret)
			{
				// On success the achievement, one unit of CollectibleGoal progress, removal of the
				// collectible from CollectiblesManager and a save follow in that order.
				AchievementsManager.TrackAchievement("Collect");

				QuestManager.ReportQuestProgress(

					QuestProgress.Create<CollectibleGoal>(1)
						.AddParameter("player", Instance)
						.AddParameter("itemRecord", collectibleRecord)
				);

				CollectiblesManager.Instance.RemoveCollectible(collectibleRecord);
				Save();
			}
			
			return ret;
		}

		internal void 				GiveWater(bool hasWater = true)
		{
			// True goes through the base rule for the stable; false sets the stable flag directly,
			// bypassing the base. Both paths save.
			if(hasWater)
				base.GiveWater(Record.Stable);
			else
				Record.Stable.GiveWater(false);

			Save();
		}

		public bool HasWater {
			get { return Record.Stable.HasWater; }
		}

		internal void				GiveFood(bool hasFood = true)
		{
			if(hasFood)
				base.GiveFood(Record.Stable);
			else
				Record.Stable.GiveFood(false);
			
			Save();
		}

		public bool HasFood {
			get { return Record.Stable.HasFood; }
		}

		/// <summary>
		/// Same pattern as GiveWater and GiveFood: isClean true goes through the base, false marks
		/// the stable dirty directly.
		/// </summary>
		internal void				RemoveDirt(bool isClean = true)
		{
			if(isClean)
				base.RemoveDirt(Record.Stable);
			else
				Record.Stable.RemoveDirt(false);

			Save();
		}

		public bool IsClean {
			get { return Record.Stable.IsClean; }
		}

		/// <summary>
		/// Calls are removed at compile time unless DEVELOPER_CONSOLE is defined. It sets all three
		/// stable flags without saving.
		/// </summary>
		[Conditional("DEVELOPER_CONSOLE")]
		internal void 				GiveAllNecessities()
		{
			Record.Stable.GiveWater(true);
			Record.Stable.GiveFood(true);
			Record.Stable.RemoveDirt(true);
		}

		public override void			UnlockParcel(ParcelSettings settings)
		{
			// Before initialization the stored record is loaded, edited and written straight back,
			// so an unlock made then is already present when Load runs Initialize.
			if(!IsInitialized)
			{
				PlayerRecord record = LoadRecord();
				record.UnlockParcel(settings);
				AchievementsManager.TrackAchievement("Parcel_Unlock");
				SaveRecord(record);
				PlayerPrefsManager.Save();
			}
			else
			{
				base.UnlockParcel(settings);
				AchievementsManager.TrackAchievement("Parcel_Unlock");
				Save();
			}
		}

		public override void	UnlockHorses(params HorseSettings[] horses)
		{
			if(!IsInitialized)
			{
				PlayerRecord record = LoadRecord();
				record.UnlockHorses(horses);
				
				// A horse type is pushed only if absent, so passing two horses of the same type
				// adds that type once.
				for(int i = 0; i < horses.Length; i++)
				{
					if(!record.PreferredHorseTypes.Contains(horses[i].HorseType))
					{
						record.PreferredHorseTypes.Push(horses[i].HorseType);
					}
				}
				
				SaveRecord(record);
				PlayerPrefsManager.Save();
			}
			else
			{
				base.UnlockHorses(horses);
				
				for(int i = 0; i < horses.Length; i++)
				{
					if(!Record.PreferredHorseTypes.Contains(horses[i].HorseType))
					{
						Record.PreferredHorseTypes.Push(horses[i].HorseType);
					}
				}
				
				Save();
			}
		}
		
		
		public void		FocusHorse(AbstractHorseAgent horse)
		{
			// Clamping is switched off so the camera can follow a horse outside the usual bounds.
			// It is not restored here.
			CameraController.Instance.Flag &= ~CameraStateFlag.ClampCameraBounds;
			CameraController.Instance.FocusObject(horse.transform, true);
		}

		/// <summary>
		/// SetObject stages the record and PlayerPrefsManager.Save flushes it; both steps are
		/// needed to persist.
		/// </summary>
		public void						Save()
		{
			SaveRecord(Record);
			PlayerPrefsManager.Save();
		}
		
		public void						Load()
		{
			// Initialize does nothing while initialized, so Shutdown must come first for the
			// stored record to take effect.
			if(IsInitialized)
			{
				Shutdown();
			}
			
			Initialize(LoadRecord());
			AchievementsManager.Instance.CheckAllAchievements(true);
		}
		
		public static PlayerRecord		LoadRecord()
		{
			// With nothing stored under "PlayerRecord", a new record with an empty name, Male and
			// 0 is returned.
			return PlayerPrefsManager.GetObject<PlayerRecord>("PlayerRecord", defaultValue: new PlayerRecord(string.Empty, Gender.Male, 0));
		}

		public static void				SaveRecord(PlayerRecord record)
		{
			PlayerPrefsManager.SetObject("PlayerRecord", record);
		}

		public override CycleDayError	TryCycleDay()
		{
			CycleDayError ret = base.TryCycleDay();

			if(ret != CycleDayError.None)
			{
				string text = string.Empty;

				// Only one message is shown, checked in the order water, food, dirt. For example,
				// HorseNeedsWater combined with StableIsDirty shows only the water text.
				if((ret & CycleDayError.HorseNeedsWater) == CycleDayError.HorseNeedsWater)
				{
					text = Localizer.Get("Stable.Water");
					UITutorialMessage.Instance.Show(text, false, 3, false, true, () => {});
				}
				else if((ret & CycleDayError.HorseNeedsFood) == CycleDayError.HorseNeedsFood)
				{
					text = Localizer.Get("Stable.Food");
					UITutorialMessage.Instance.Show(text, false, 3, false, true, () => {});
				}
				else if((ret & CycleDayError.StableIsDirty) == CycleDayError.StableIsDirty)
				{
					text = Localizer.Get("Stable.Dirty");
					UITutorialMessage.Instance.Show(text, false, 3, false, true, () => {});
				}
			}
			else
			{
				AchievementsManager.TrackAchievement("Day_Finish");
			}

			return ret;
		}

		protected override void			EndDayInternal()
		{			
			// Starts a preload only when no interstitial is ready and none is loading, so it
			// cannot stack preloads.
			if(!IronSourceManager.Instance.InterstitialAvailable 
				&& !IronSourceManager.Instance.IsPreloadingInterstitial)
			{
				IronSourceManager.Instance.PreloadInterstitial();
			}
			
			QuestManager.ReportQuestProgress(

				QuestProgress.Create<PlayerGoal>(1)
					.AddParameter("player", Instance)
					.AddParameter("trigger", PlayerGoal.TriggerType.DayCycle)
			);

			// The base end-of-day logic runs only from inside the dialog callback. An ad is shown
			// only when no rewarded video was watched and the tutorial is finished or Days is
			// above 2. For example, at Days 3 with the tutorial unfinished the ad still plays.
			UIDayCycleDialog.Instance.Show(() => {
				CameraController.Instance.SetCameraState(CameraController.Instance.InitialState);

				bool tutorialFinished = TutorialFinished;
				bool pastEarlyGame = Record.Days > 2;

				if(!WatchedRewardedVideo)
				{
					if (tutorialFinished || pastEarlyGame)
					{
						Coroutine.Create(IronSourceManager.Instance.PreloadAndShowInterstitial(callback: success => {

							// Set whether or not the ad succeeded; StartDayInternal reads it to
							// skip its delay.
							WatchedOrWaitedForInterstitial = true;

							base.EndDayInternal();
								
						}, delay: 2.0f), autoStart: true);
					}
					else
					{
						base.EndDayInternal();
					}
				}
				else
				{
					base.EndDayInternal();
				}
			});
		}

		protected override void	StartDayInternal()
		{			
			// Waits 0 seconds after an interstitial, otherwise 2. The delay is read here, before
			// the flags are cleared below.
			Coroutine.WaitForSeconds(WatchedOrWaitedForInterstitial ? 0 : 2, () => {
				UIDayCycleDialog.Instance.Hide(() => {
					base.StartDayInternal();
					
					Save();
				});
			});

			// Both flags reset as soon as the wait is scheduled, ready for the next day.
			WatchedOrWaitedForInterstitial = false;
			WatchedRewardedVideo = false;
		}

		public static void		ReviewRequest()
		{
			// Yes and No both set Review.Done. Later leaves it unset, so the prompt returns on the
			// next call.
			if(!PlayerPrefsManager.GetBool("Review.Done"))
			{
				var yesButton = new UIMessageBoxDialog.ButtonCallback("MessageBox.Yes", () => {
					Application.OpenURL("market://details?id=" + RuntimePlayerSettings.BundleIdentifier);
					PlayerPrefsManager.SetBool("Review.Done", true);
					PlayerPrefsManager.Save();
				});
				
				var laterButton = new UIMessageBoxDialog.ButtonCallback("MessageBox.Later", null);
				
				var noButton = new UIMessageBoxDialog.ButtonCallback("MessageBox.No", () => {
					PlayerPrefsManager.SetBool("Review.Done", true);
					PlayerPrefsManager.Save();
				});
				
				UIMessageBoxDialog.Instance.Show("MessageBox.Headline.Review", "MessageBox.Text.Review", noButton, laterButton, yesButton);
			}
		}

		public bool		HasQuest(QuestSettings quest)
		{
			// Matches on the quest's Settings, so it finds any quest record created from those
			// settings.
			return Record.Quests.FindFirst(q => q.Settings == quest) != null;
		}

		public override bool			AcceptQuest(QuestRecord questRecord)
		{
			bool ret = base.AcceptQuest(questRecord);
			
			if(ret)
			{
				// The quest is registered with QuestManager only after the base accepted it, then
				// announced and saved.
				QuestManager.AddQuest(questRecord);
				EventSystem.Instance.SendEvent<QuestStarted>((e) => e.Quest = questRecord);
				Save();
			}
			
			return ret;
		}

		public override void			AddQuestReward(QuestRecord record)
		{
			base.AddQuestReward(record);
			Save();
		}

		public override void			OnQuestSucceeded(QuestRecord questRecord)
		{
			base.OnQuestSucceeded(questRecord);
			EventSystem.Instance.SendEvent<QuestSucceeded>((e) => e.Quest = questRecord);
			Save();
		}

		public override bool			FinishQuest(QuestRecord questRecord)
		{
			bool ret = base.FinishQuest(questRecord);
			
			if(ret)
			{
				// Removes the quest's controller before the finish event and the achievement.
				QuestManager.RemoveQuest(questRecord.Controller);
				EventSystem.Instance.SendEvent<QuestFinished>((e) => e.Quest = questRecord);
				AchievementsManager.TrackAchievement("Quest_Complete");

				Save();
			}
			
			return ret;
		}
		
		public void 			OnDailySpin()
		{
			// The next spin time uses the local clock: now plus the daily spin interval.
			Record.NextSpinTime = DateTime.Now + GameSettings.DailySpinInterval;
			AchievementsManager.TrackAchievement ("Wheel_Spin");
			Platform.Tracking.LogDailySpin();
			Save();
		}
	}
}
