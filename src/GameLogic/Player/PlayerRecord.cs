/*
 * Holds one player's saved game state: identity, day counter, credits, timers, spawned
 * collectibles, and runtime databases for horses, parcels, stable, missions, items, tutorials,
 * horse settings and quests. Methods that change credits, days or inventory send a
 * PlayerRecordEvent or ItemRemovedEvent through the EventSystem singleton. Mission changes report
 * QuestProgress to QuestManager, where the goal controllers below filter it. The record is written
 * through DataContract attributes and, in ToByteArray and FromByteArray, through BinaryFormatter.
 * The player link is not serialized, so Player has to be assigned after loading for events to name
 * the player.
 */
#region

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using HorseHotel.Database;
using HorseHotel.Events.Player;
using HorseHotel.Events.Player.Inventory;
using HorseHotel.GameLogic.Agent;
using HorseHotel.GameLogic.Horses;
using HorseHotel.GameLogic.Items;
using HorseHotel.GameLogic.Missions;
using HorseHotel.GameLogic.Quests;
using HorseHotel.GameLogic.Quests.Goals;
using HorseHotel.GameLogic.Quests.Records;
using HorseHotel.GameLogic.Stable;
using HorseHotel.GameLogic.World;
using HorseHotel.GameLogic.World.Buildings.Stable;
using HorseHotel.GameLogic.World.Paddock;
using HorseHotel.UI.Menus.UIHUDMenu;
using elbeRo.Database;
using elbeRo.EventSystems;
using elbeRo.EventSystems.Events;
using elbeRo.Serialization;
using elbeRo.Singleton;
using UnityEngine;
using Event = elbeRo.EventSystems.Event;

#endregion

namespace HorseHotel.GameLogic.Player
{
    [Serializable]
    [DataContract]
    [KnownType(typeof(HorseRecord))]
    [KnownType(typeof(Gender))]
    public sealed class PlayerRecord : SerializedUnique
    {
        #region variables

        [DataMember] [SerializeField] private string                         name                     = string.Empty;
        [DataMember] [SerializeField] private Gender                         gender                   = Gender.Male;
        /// <summary>
        /// The day counter starts at 1, and OnDayCycled is the only method here that advances it.
        /// </summary>
        [DataMember] [SerializeField] private int                            days                     = 1;
        [DataMember] [SerializeField] private int                            credits;
        [DataMember] [SerializeField] private HorseRuntimeDatabase           horses                   = new HorseRuntimeDatabase();
        [DataMember] [SerializeField] private Stack<HorseType>               preferredHorseTypes      = new Stack<HorseType>();
        [DataMember] [SerializeField] private ParcelRuntimeDatabase          parcels                  = new ParcelRuntimeDatabase();
        [DataMember] [SerializeField] private StableRecord                   stable                   = new StableRecord();
        [DataMember] [SerializeField] private MissionRuntimeDatabase         missions                 = new MissionRuntimeDatabase();
        [DataMember] [SerializeField] private ItemRuntimeDatabase            items                    = new ItemRuntimeDatabase();
        [DataMember] [SerializeField] private List<CollectibleRecord>        collectibles             = new List<CollectibleRecord>();
        [DataMember] [SerializeField] private DateTime                       creationTime;
        [DataMember] [SerializeField] private DateTime                       timeStamp;
        [DataMember] [SerializeField] private TutorialRuntimeDatabase        tutorials                = new TutorialRuntimeDatabase();
        [DataMember] [SerializeField] private HorseSettingsRuntimeDatabase   horseSettings            = new HorseSettingsRuntimeDatabase();
        [DataMember] [SerializeField] private DateTime                       nextCollectibleSpawnTime;
        [DataMember] [SerializeField] private DateTime                       nextSpinTime;
        [DataMember] [SerializeField] private QuestRuntimeDatabase           quests                   = new QuestRuntimeDatabase();
        /// <summary>
        /// OptionalField lets BinaryFormatter read data that lacks this field; such records load
        /// with a count of 0. Only RemoveCollectible raises it.
        /// </summary>
        [DataMember] [SerializeField] [OptionalField(VersionAdded    = 2)] private int numCollectedItems;
        /// <summary>
        /// A new record starts at -1. Only LastQuestChainIndex reads or writes it.
        /// </summary>
        [DataMember] [SerializeField] private int lastQuestChainIndex = -1;
        /// <summary>
        /// Both serializers skip this field, so it is null after FromByteArray until Player is set.
        /// SendEvent and RemoveItem copy it into every event they send.
        /// </summary>
        [NonSerialized] [IgnoreDataMember] private    IPlayer player;

        #endregion

        #region properties

        [IgnoreDataMember]
        public IPlayer Player
        {
            get { return player; }
            set { player = value; }
        }

        [IgnoreDataMember]
        public int Credits
        {
            get { return credits; }
        }
        [IgnoreDataMember]
        public int Days
        {
            get { return days; }
        }

        [IgnoreDataMember]
        public DateTime CreationTime
        {
            get { return creationTime; }
        }

        [IgnoreDataMember]
        public TimeSpan TotalPlaytime
        {
            // This is wall-clock time since creation, not accumulated play: a record created three
            // days ago reports three days whether or not the game was running.
            get { return DateTime.Now - creationTime; }
        }

        [IgnoreDataMember]
        public HorseRuntimeDatabase Horses
        {
            get { return horses; }
        }

        [IgnoreDataMember]
        public Stack<HorseType> PreferredHorseTypes
        {
            get { return preferredHorseTypes; }
            set { preferredHorseTypes = value; }
        }

        [IgnoreDataMember]
        public ParcelRuntimeDatabase Parcels
        {
            get { return parcels; }
        }

        [IgnoreDataMember]
        public StableRecord Stable
        {
            get { return stable; }
        }

        [IgnoreDataMember]
        public HorseSettingsRuntimeDatabase HorseSettings
        {
            get { return horseSettings; }
        }

        [IgnoreDataMember]
        public MissionRuntimeDatabase Missions
        {
            get { return missions; }
        }

        [IgnoreDataMember]
        public ItemRuntimeDatabase Items
        {
            get { return items; }
        }

        [IgnoreDataMember]
        public List<CollectibleRecord> Collectibles
        {
            get { return collectibles; }
        }

        [IgnoreDataMember]
        public DateTime NextCollectibleSpawn
        {
            get { return nextCollectibleSpawnTime; }
            set { nextCollectibleSpawnTime = value; }
        }

        [IgnoreDataMember]
        public bool CanAddCollectible
        {
            // This is a strict limit. With MaxCollectiblesSpawn at 5 and five stored collectibles
            // it returns false, so AddCollectible refuses a sixth.
            get { return collectibles.Count < GameSettings.MaxCollectiblesSpawn; }
        }

        [IgnoreDataMember]
        public TutorialRuntimeDatabase Tutorials
        {
            get { return tutorials; }
        }

        [IgnoreDataMember]
        public QuestRuntimeDatabase Quests
        {
            get { return quests; }
        }

        [IgnoreDataMember]
        public DateTime NextSpinTime
        {
            get { return nextSpinTime; }
            set { nextSpinTime = value; }
        }

        [IgnoreDataMember]
        public int NumCollectedItems
        {
            get { return numCollectedItems; }
        }

        [IgnoreDataMember]
        public HorseType UnlockedHorseTypes
        {
            get
            {
                // The result is rebuilt on every read by ORing the flag of each unlocked horse
                // setting. For example, settings with types 1, 2 and 4, where the first and last
                // are unlocked, give 5.
                HorseType horseType                  = 0;
                List<HorseSettings> allHorseSettings = HorseDatabase.GetAllHorseSettings();
                for (int i = 0; i < allHorseSettings.Count; i++)
                {
                    if (HorseSettings.IsUnlocked(allHorseSettings[i]))
                        horseType |= allHorseSettings[i].HorseType;
                }

                return horseType;
            }
        }

        [IgnoreDataMember]
        public int LastQuestChainIndex
        {
            get { return lastQuestChainIndex; }
            set { lastQuestChainIndex = value; }
        }

        #endregion

        #region public methods

        /// <summary>
        /// BinaryFormatter does not run constructors, so a record from FromByteArray keeps its
        /// stored timestamps and does not make this PlayerPrefsEvent subscription.
        /// </summary>
        public PlayerRecord(string name = "", Gender gender = Gender.Male, int initialCredits = 0)
        {
            this.name            = name;
            this.gender          = gender;
            days                 = 1;
            credits              = initialCredits;
            timeStamp            = DateTime.Now;
            creationTime         = DateTime.Now;
            nextSpinTime         = DateTime.Now;
            nextCollectibleSpawnTime = DateTime.Now;
            AbstractSingleton<EventSystem>.Instance.AddListener<PlayerPrefsEvent>(HandlePlayerPrefsEvent);
        }

        public void AddCredits(int credits)
        {
            // There is no range check: a negative amount lowers the balance, and the Credits event
            // fires in every case.
            this.credits += credits;
            SendEvent(PlayerRecordEvent.RecordChangeType.Credits);
        }

        public void SetCredits(int credits)
        {
            this.credits = credits;
            SendEvent(PlayerRecordEvent.RecordChangeType.Credits);
        }

        public bool TryRemoveCredits(int credits)
        {
            // Deducts only when the balance covers the cost, and equal amounts pass: with 100
            // credits, removing 100 leaves 0 and returns true. Removing 101 returns false, changes
            // nothing and sends no event.
            if (this.credits >= credits)
            {
                this.credits -= credits;
                SendEvent(PlayerRecordEvent.RecordChangeType.Credits);
                return true;
            }

            return false;
        }

        public bool CanAfford(int costs)
        {
            return credits >= costs;
        }

        public bool AddItem(ItemRecord itemRecord)
        {
            // Nothing is added to items here. The effect comes from each component's Redeem on the
            // record. Any non-null record returns true, even one whose settings have no
            // components.
            bool result = false;
            if (itemRecord != null)
            {
                List<AbstractItemComponent> components                       = itemRecord.ItemSettings.GetComponents();
                for (int                    i = 0, count = components.Count; i < count; i++)
                {
                    AbstractItemComponent component = components[i];
                    component.Redeem(itemRecord);
                }

                result = true;
            }

            return result;
        }

        public void ClearInventory()
        {
            // Unlike RemoveItem, clearing sends no event.
            items.Clear();
        }

        public bool RemoveItem(ItemRecord itemRecord)
        {
            // The ItemRemovedEvent goes out only when the database actually removed the record.
            bool removed = items.Remove(itemRecord);
            if (removed)
            {
                AbstractSingleton<EventSystem>.Instance.SendEvent<ItemRemovedEvent>(e =>
                {
                    e.Type   = PlayerRecordEvent.RecordChangeType.Inventory;
                    e.Player = Player;
                    e.Item   = itemRecord;
                });
            }

            return removed;
        }

        public bool AddCollectible(CollectibleRecord collectible)
        {
            // Refuses when the cap is reached or an equal record is already stored, so the list
            // holds no duplicates.
            bool result = CanAddCollectible && !collectibles.Contains(collectible);
            if (result)
            {
                collectibles.Add(collectible);
            }

            return result;
        }

        public bool RemoveCollectible(CollectibleRecord collectible)
        {
            // A successful removal counts as a collection and raises numCollectedItems.
            bool result = collectibles.Contains(collectible);
            if (result)
            {
                result = collectibles.Remove(collectible);
                numCollectedItems++;
            }

            return result;
        }

        public bool OnCollectedItem(CollectibleRecord collectible)
        {
            // Removal comes first, so a collectible that is not stored grants no item and leaves
            // the count unchanged.
            if (RemoveCollectible(collectible))
            {
                return AddItem(collectible.ItemRecord);
            }

            return false;
        }

        public bool TryGetCollectible(ItemRecord itemRecord, out CollectibleRecord collectibleRecord)
        {
            collectibleRecord = null;
            for (int i = 0; i < collectibles.Count; i++)
            {
                // Returns the first collectible whose ItemRecord compares equal with ==. With no
                // match the out value stays null.
                if (collectibles[i].ItemRecord == itemRecord)
                {
                    collectibleRecord = collectibles[i];
                    return true;
                }
            }

            return false;
        }

        public bool TryGetCollectible(string spawnpointGuid, out CollectibleRecord collectibleRecord)
        {
            collectibleRecord = null;
            for (int i = 0; i < collectibles.Count; i++)
            {
                // Looks up by spawnpoint id with string equality and returns the first match.
                if (collectibles[i].SpawnpointSettingsId == spawnpointGuid)
                {
                    collectibleRecord = collectibles[i];
                    return true;
                }
            }

            return false;
        }

        #region mission

        public bool AddMission(MissionRecord missionRecord)
        {
            bool result = Missions.Add(missionRecord);
            // Reports one unit of MissionGoal progress with the record and trigger "accept".
            // MissionGoalController compares that trigger against each goal's Trigger.
            if (result) { QuestManager.ReportQuestProgress(QuestProgress.Create<MissionGoal>(1).AddParameter("record", missionRecord).AddParameter("trigger", "accept")); }

            return result;
        }

        public bool RemoveMission(MissionRecord missionRecord)
        {
            bool result = Missions.Remove(missionRecord);
            // Reports the same progress as AddMission, but with trigger "finish", and only when
            // the mission was actually removed.
            if (result) { QuestManager.ReportQuestProgress(QuestProgress.Create<MissionGoal>(1).AddParameter("record", missionRecord).AddParameter("trigger", "finish")); }

            return result;
        }

        #endregion

        public static implicit operator bool(PlayerRecord record)
        {
            // This is a pure null check, so code can write `if (record)`. It uses ReferenceEquals
            // so that no overloaded == is involved.
            return !ReferenceEquals(record, null);
        }

        #endregion

        #region private methods

        private void SendEvent(PlayerRecordEvent.RecordChangeType changeType)
        {
            // The event reads Player when it is built, so a record whose Player is unset sends a
            // null player.
            PlayerRecord source = this;
            AbstractSingleton<EventSystem>.Instance.SendEvent<PlayerRecordEvent>(e =>
                                                                                 {
                                                                                     e.Type   = changeType;
                                                                                     e.Player = source.Player;
                                                                                 });
        }

        private void HandlePlayerPrefsEvent(PlayerPrefsEvent @event)
        {
        }

        public void UnlockParcel(ParcelSettings settings)
        {
            if (settings)
            {
                // Settings that convert to false are ignored. A missing parcel record is created
                // before being flagged. No event is sent, and PaddockElementGoalController counts
                // these flags when it is created.
                ParcelRecord record = parcels.LoadOrCreateRecord(settings);
                record.IsUnlocked = true;
            }
        }

        public bool AddHorse(HorseRecord horseRecord)
        {
            // Rejects a horse whose Guid already has an entry, so each Guid is stored at most
            // once.
            bool result = !horses.GetByGUID(horseRecord.Guid);
            if (result) { horses.Add(horseRecord); }

            return result;
        }

        public void UnlockHorses(params HorseSettings[] horses)
        {
            for (int                            i = 0, count = horses.Length; i < count; i++)
            {
                HorseSettings       horseSettings = horses[i];
                // The parameter shadows the horses field. Each setting's record is loaded or
                // created in HorseSettings and flagged Unlocked, and a record that converts to
                // false is skipped.
                HorseSettingsRecord record        = HorseSettings.CreateOrLoad(horseSettings);
                if (record) { record.Unlocked = true; }
            }
        }

        public bool IsHorseUnlocked(HorseSettings horse)
        {
            // Passes if any flag overlaps: with unlocked types 5, a horse of type 4 passes and a
            // horse of type 2 does not.
            return (horse.HorseType & UnlockedHorseTypes) != 0;
        }

        public bool RemoveHorse(HorseRecord          horseRecord)
        {
            return horses.Remove(horseRecord);
        }

        public bool TryRemoveHorse(HorseRecord horseRecord)
        {
            // Horses whose settings are marked Unique are never removed.
            return horseRecord.Settings.Unique ? false : RemoveHorse(horseRecord);
        }

        public PlayerRecord MergeRecord(PlayerRecord cloudSave)
        {
            PlayerRecordEvent.RecordChangeType changeType = 0;
            string debugLog = string.Empty;

            UnityEngine.Debug.Log(@"Merging with " + (cloudSave != null ? "cloudsave" : "null"));

            if (cloudSave != null)
                debugLog = "Merging Cloud Data with Local Data...\n\n";

            SendEvent(changeType);

            return this;
        }

        public byte[] ToByteArray()
        {
            BinaryFormatter formatter = new BinaryFormatter();
            // Serialization and FromByteArray use the same binder type so that both directions
            // resolve types the same way.
            formatter.Binder = new CustomSerializationBinder();
            MemoryStream stream = new MemoryStream();
            formatter.Serialize(stream, this);
            return stream.ToArray();
        }

        public static PlayerRecord FromByteArray(byte[] serializedData )
        {
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Binder = new CustomSerializationBinder();
            MemoryStream stream = new MemoryStream(serializedData);

            try
            {
                // Only SerializationException is caught, logged and turned into null. Other
                // failures propagate, for example the ArgumentNullException MemoryStream throws
                // for a null array.
                return (PlayerRecord)formatter.Deserialize(stream);
            }
            catch (SerializationException ex)
            {
                UnityEngine.Debug.Log(ex.Message);
                return null;
            }
        }

        public void OnDayCycled()
        {
            // Horses, missions, the stable record, StableController and the HUD are processed in
            // this order before the counter moves.
            Horses.ForEach(horse => {horse.OnDayCycled();});

            Missions.ForEach(mission => {mission.OnDayCycled();});

            Stable.OnDayCycled();

            StableController.OnDayCycled();

            UIHUDMenu.Instance.HandleDayCycle();

            // Incrementing after the callbacks means they still see the previous day number. The
            // Days event then reports the new one.
            days++;

            SendEvent(PlayerRecordEvent.RecordChangeType.Days);
        }

        public bool AddQuest(QuestRecord quest)
        {
            // Quests.CanAddQuest gates the add, so a refused quest returns false without calling
            // Add.
            if (Quests.CanAddQuest(quest))
            {
                return Quests.Add(quest);
            }

            return false;
        }

        public bool RemoveQuest(QuestRecord quest)
        {
            return Quests.Remove(quest);
        }

        public bool HasNewQuests()
        {
            return Quests.HasNewQuests();
        }

        public bool HasSucceededQuests()
        {
            return Quests.HasSucceededQuests();
        }

        #endregion
    }
}
