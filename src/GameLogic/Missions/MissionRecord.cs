/*
 * Holds the serializable state of one running mission: its settings asset, the horse, the initial
 * and target owners, the rolled duration, a day counter and a reward multiplier. The day counter
 * starts at 1 and is advanced by OnDayCycled, and DaysLeft and CanFinish are derived from it.
 * Briefing and debriefing texts are built by localizing a template from the settings and
 * substituting placeholders for the horse, the owners and the duration. GetReward adds per-day
 * credits to base credits and scales the sum by the bonus multiplier.
 */
using System;
using System.Runtime.Serialization;
using UnityEngine;
using HorseHotel.GameLogic.Horses;
using HorseHotel.GameLogic.Owner;
using elbeRo.Database;
using elbeRo.Extensions;
using elbeRo.Localization;
using elbeRo.Serialization;
using HorseRecordRef = HorseHotel.Database.HorseRecordRef;

namespace HorseHotel.GameLogic.Missions
{
    [DataContract]
    [System.Serializable]
    public sealed class MissionRecord : SerializedUnique
    {
        public delegate void HorseDelegate(HorseRecord horseRecord);

        [SerializeField, DataMember]
        private AssetRef<MissionSettings> missionSettings;

        [SerializeField, DataMember]
        private OwnerRecord owner;

        [SerializeField, DataMember]
        private HorseRecordRef horse;

        [SerializeField, DataMember]
        private OwnerRecord newOwner;

        [SerializeField, DataMember]
        private int duration;

        /// <summary>
        /// Starts at 1, so a fresh mission with duration 3 reports 2 days left.
        /// </summary>
        [SerializeField, DataMember]
        private int currentDay = 1;

        [SerializeField, DataMember]
        private float bonusMultiplier = 1f;

        /// <summary>
        /// This value is persisted by neither serializer, so after loading it is 0 and the reward
        /// is drawn again on first read.
        /// </summary>
        [IgnoreDataMember]
        private int randomRewardCredits;

        /// <summary>
        /// If duration keeps its default of 0, DaysLeft is 0 at once and CanFinish reports no
        /// error.
        /// </summary>
        public MissionRecord(MissionSettings missionSettings, HorseRecord horseRecord, OwnerRecord owner, OwnerRecord newOwner = null, int duration = 0) :
            base()
        {
            this.missionSettings = missionSettings;
            this.owner = owner;
            this.newOwner = newOwner;
            this.horse = horseRecord;
            this.duration = duration;
        }

        [IgnoreDataMember] public HorseRecord Horse => horse;

        public int RandomRewardCredits
        {
            get
            {
                // The value 0 marks the reward as not drawn yet, so a draw that returns 0 is
                // repeated on every read.
                if (randomRewardCredits == 0)
                    randomRewardCredits = GameSettings.GetRandomReward();

                return randomRewardCredits;
            }
        }

        [IgnoreDataMember] public MissionSettings Settings => missionSettings;
        [IgnoreDataMember] public int Duration => duration;
        [IgnoreDataMember] public OwnerRecord NewOwner => newOwner;
        [IgnoreDataMember] public OwnerRecord Owner => owner;

        [IgnoreDataMember]
        public int DaysLeft
        {
            // Clamped at zero; for example, duration 3 on current day 5 gives 0 rather than -2.
            get { return Mathf.Max(duration - currentDay, 0); }
            // Moves the end of the mission instead of the counter: on current day 2, setting 3
            // makes duration 5, so the getter then returns 3.
            set { duration = currentDay + value; }
        }

        [IgnoreDataMember]
        public int CurrentDay
        {
            get { return currentDay; }
            set { currentDay = value; }
        }

        [IgnoreDataMember]
        public float BonusMultiplier
        {
            get { return bonusMultiplier; }
            set { bonusMultiplier = value; }
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext sc)
        {
        }

        public string GetLocalizedBriefing()
        {
            string briefing = Localizer.Get(Settings.Briefing);
            briefing = briefing.Substitute("HORSENAME", Horse.GetLocalizedName());
            briefing = briefing.Substitute("OWNERNAME", Localizer.Get(Owner.Name));
            // Uses the singular "Day" for durations of 1 or less and "Days" above 1.
            briefing = briefing.Substitute("DURATION", duration + " " + Localizer.Get(duration > 1 ? "Days" : "Day"));
            briefing = briefing.Substitute("NEWOWNER", Localizer.Get(NewOwner.Name));
            return briefing;
        }

        public string GetLocalizedDebriefing(int success)
        {
            // The success value selects which debriefing text id is used.
            string debriefing = Localizer.Get(Settings.GetDebriefingLocaId(success));
            debriefing = debriefing.Substitute("HORSENAME", Horse.GetLocalizedName());
            debriefing = debriefing.Substitute("OWNERNAME", Localizer.Get(Owner.Name));
            debriefing = debriefing.Substitute("DURATION", duration + " " + Localizer.Get(duration > 1 ? "Days" : "Day"));
            debriefing = debriefing.Substitute("NEWOWNERNAME", Localizer.Get(NewOwner.Name));
            return debriefing;
        }

        /// <summary>
        /// Returns a flag set that starts empty; NotFinished is added only while days remain.
        /// </summary>
        public MissionFinishError CanFinish()
        {
            MissionFinishError error = MissionFinishError.None;

            if (DaysLeft > 0)
                error |= MissionFinishError.NotFinished;

            return error;
        }

        public void OnDayCycled()
        {
            // Advances through the property; duration is left unchanged, so DaysLeft drops by one
            // per cycle until it reaches 0.
            CurrentDay++;
        }

        public int GetReward()
        {
            int durationReward = Duration * GameSettings.RewardPerDay;
            int credits = Settings.UseDefaultReward ? RandomRewardCredits : Settings.RewardCredits;
            // A multiplier of zero or below falls back to 1.
            float multi = BonusMultiplier > 0f ? BonusMultiplier : 1f;
            // Example: duration 3, 10 credits per day, 100 base credits and multiplier 1.25 give
            // (30 + 100) * 1.25 = 162.5, which is floored to 162.
            return Mathf.FloorToInt((durationReward + credits) * multi);
        }
    }
}
