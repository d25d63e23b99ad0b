/*
 * Holds the saved progress of one quest: the quest asset, a visited flag, a cycle count and a goal
 * record per goal. The constructor asks each goal of the settings to create its record. Goal
 * records created later are matched back to their goals by asset id through TryGetGoalRecord.
 * Changing Visited raises QuestChangedEvent. The developer-console calls also raise it, and send
 * QuestSucceeded whenever every goal record reports finished. Descriptions are localized by
 * replacing each token of the settings with the value that token reads from its goal's record.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

using UnityEngine;

using elbeRo.Database;
using elbeRo.Extensions;
using elbeRo.Serialization;
using elbeRo.Localization;
using elbeRo.Singleton;
using elbeRo.EventSystems;

using HorseHotel.Events.Quests;
using HorseHotel.GameLogic.Quests.Goals;

namespace HorseHotel.GameLogic.Quests.Records
{
	[System.Serializable, DataContract]
	public sealed class QuestRecord : SerializedUnique
	{
		[UnityEngine.SerializeField, DataMember]
		private AssetRef<QuestSettings> quest;
		[UnityEngine.SerializeField, DataMember]
		private bool visited;
		/// <summary>
		/// Added in data version 2, so data written before it deserializes with cycles left at 0.
		/// </summary>
		[UnityEngine.SerializeField, DataMember, OptionalField(VersionAdded = 2)]
		private int cycles;

		/// <summary>
		/// Runtime link only: it is excluded from both serializers and is null after loading until
		/// Controller is set.
		/// </summary>
		[System.NonSerialized, IgnoreDataMember]
		private QuestController controller;
		[UnityEngine.SerializeField, DataMember]
		private List<QuestGoalRecord> questGoals = new List<QuestGoalRecord>();

		public QuestRecord(QuestSettings questSettings, int cycles = 0)
		{
			this.quest = questSettings;
			this.cycles = cycles;

			for(int i = 0; i < questSettings.Goals.Count; ++i)
			{
				AbstractQuestGoal goal = questSettings.Goals[i];
				QuestGoalRecord record = goal.CreateRecord(this, cycles);

				// Goals whose CreateRecord yields a falsy record are skipped, so questGoals can
				// hold fewer entries than Goals.
				if(record)
				{
					this.questGoals.Add(record);
				}
			}
		}

		[IgnoreDataMember]
		public QuestSettings Settings
		{
			get { return this.quest; }
		}

		[IgnoreDataMember]
		public bool Visited
		{
			get
			{
				return this.visited;
			}
			set
			{
				// Assigning the current value sends no event, so listeners only hear real changes.
				if(this.visited != value)
				{
					this.visited = value;
                    EventSystem.Instance.SendEvent<QuestChangedEvent>(@event => @event.Quest = this);
				}
			}
		}

		[IgnoreDataMember]
		public QuestController Controller
		{
			get { return this.controller; }
			set { this.controller = value; }
		}

		[IgnoreDataMember]
		public int Cycles
		{
			get { return this.cycles; }
		}

		/// <summary>
		/// ANDs the finished state of each goal record and stops at the first unfinished one; a
		/// quest with no goal records counts as succeeded.
		/// </summary>
		public bool GetIsSucceeded()
		{
			bool isSucceeded = true;

			for(int i = 0; i < this.questGoals.Count; ++i)
			{
				isSucceeded &= this.questGoals[i].GetIsFinished();

				if(!isSucceeded)
				{
					break;
				}
			}

			return isSucceeded;
		}

		/// <summary>
		/// Calls are dropped unless DEVELOPER_CONSOLE is defined. Success is checked after each
		/// goal, so if all three goals are finished by the first pass, QuestSucceeded is sent three
		/// times.
		/// </summary>
		[System.Diagnostics.Conditional("DEVELOPER_CONSOLE")]
		public void ReportProgress(int progress)
		{
			for(int i = 0; i < this.questGoals.Count; ++i)
			{
				this.questGoals[i].ReportProgress(progress);
				EventSystem.Instance.SendEvent<QuestChangedEvent>(@event => @event.Quest = this);

				if(GetIsSucceeded())
				{
					EventSystem.Instance.SendEvent<QuestSucceeded>(@event => @event.Quest = this);
				}
			}
		}

		/// <summary>
		/// Also compiled only with DEVELOPER_CONSOLE; it sends one QuestChangedEvent per goal
		/// record.
		/// </summary>
		[System.Diagnostics.Conditional("DEVELOPER_CONSOLE")]
		public void Restart()
		{
			for(int i = 0; i < this.questGoals.Count; ++i)
			{
				EventSystem.Instance.SendEvent<QuestChangedEvent>(@event => @event.Quest = this);
			}
		}

		[System.Diagnostics.Conditional("DEVELOPER_CONSOLE")]
		public void Succeed()
		{
			for(int i = 0; i < this.questGoals.Count; ++i)
			{
				EventSystem.Instance.SendEvent<QuestChangedEvent>(@event => @event.Quest = this);

				if(GetIsSucceeded())
				{
					EventSystem.Instance.SendEvent<QuestSucceeded>(@event => @event.Quest = this);
				}
			}
		}

		public bool TryGetGoalRecord(AbstractQuestGoal goal, out QuestGoalRecord record)
		{
			record = null;

			for(int i = 0; i < this.questGoals.Count; ++i)
			{
				// The record's AssetId is matched against the goal's Id, and the first match wins.
				// A null goal or a null record never matches.
				if(this.questGoals[i] != null && goal != null && this.questGoals[i].AssetId == goal.Id)
				{
					record = this.questGoals[i];
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Returns an existing record, or a new one made with cycles 0 and appended; a falsy new
		/// record is returned but not appended, as in the constructor.
		/// </summary>
		public QuestGoalRecord CreateOrLoadGoalRecord(AbstractQuestGoal goal)
		{
			QuestGoalRecord record;

			if(!this.TryGetGoalRecord(goal, out record))
			{
				// Creates goal from quest settings if goal record does not exist yet.
				// Needed for imported records.
				record = goal.CreateRecord(this, 0);

				if(record)
				{
					this.questGoals.Add(record);
				}
			}

			return record;
		}

		public string GetLocalizedDescription()
		{
			return LocalizeString(this.Settings.Description);
		}

		/// <summary>
		/// Each non-null token whose target goal has a record replaces its placeholder with the
		/// token's value for that record. Tokens without a record leave their placeholder in the
		/// text.
		/// </summary>
		private string LocalizeString(string locaID)
		{
			string displayText = Localizer.Get(locaID);

			int tokens = this.Settings.Tokens.Count;
			for(int i = 0; i < tokens; ++i)
			{
				Tokens.AbstractToken token = this.Settings.Tokens[i];
	
				if(token != null)
				{
					QuestGoalRecord goalRecord = null;
					if(this.TryGetGoalRecord(token.TargetGoal, out goalRecord))
					{
						displayText = displayText.Substitute(token.Token, token.GetValue(goalRecord));
					}
				}
			}

			return displayText;
		}
	}
}
