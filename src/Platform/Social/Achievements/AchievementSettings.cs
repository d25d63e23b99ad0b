using System;
using HorseHotel.GameLogic.Player;
using elbeRo.Attributes;
using elbeRo.AssetVerifier.Attributes;
using elbeRo.Database;
using elbeRo.Platform;
using elbeRo.Platform.Social.Achievements;
using UnityEngine;

namespace HorseHotel.Platform.Social.Achievements
{
	/// <summary>
	/// Achievement.
	/// </summary>
	public sealed class AchievementSettings : IdAsset, IAchievement
	{
		#region Serialized Properties
		/// <summary>
		/// Id for use with Game Center.
		/// </summary>
		[SerializeField]
		[Header("Ids")]
		private string gameCenterId;
		/// <summary>
		/// Id for use with Game Circle.
		/// </summary>
		[SerializeField]
		private string gameCircleId;
		/// <summary>
		/// Id for use with Google Play Services.
		/// </summary>
		[SerializeField]
		private string gameServicesId;

		/// <summary>
		/// Stored with the other ids but not read by any member of this class.
		/// </summary>
		[SerializeField]
		private string gameServicesIdFull;

		[SerializeField]
		private string debugGameServicesId;

		/// <summary>
		/// The achievement image.
		/// </summary>
		[SerializeField] [Preview(typeof(Sprite))]
		[Header("Visuals")]
		private Sprite image;

		/// <summary>
		/// Achievement title.
		/// </summary>
		[SerializeField] [VerifyLocalizationAvailable] [LocalizedString] [HideInInspector]
		private string title;

		/// <summary>
		/// The achievement description.
		/// </summary>
		[SerializeField] [VerifyLocalizationAvailable] [LocalizedString] [HideInInspector]
		private string description;

		/// <summary>
		/// Associate this achievement with an event.
		/// </summary>
		[SerializeField] [VerifyNotNullOrEmpty]
		private string eventName;

		/// <summary>
		/// The target value that needs to be reached.
		/// </summary>
		[SerializeField]
		private float targetValue;
		#endregion

		#region Public Properties
		/// <summary>
		/// Gets the title.
		/// </summary>
		/// <value>The title.</value>
		public string Title
		{
			get { return title; }
		}

		/// <summary>
		/// Gets the description.
		/// </summary>
		/// <value>The description.</value>
		public string Description
		{
			get { return description; }
		}

		public Sprite Image
		{
			get { return image; }
		}
		#endregion

		#region IAchievement implementation
		/// <summary>
		/// Gets the identifier.
		/// </summary>
		public string AchievementsId
		{
			// The asset name is used as the id, so renaming the asset changes the id used for
			// unlock checks and reports.
			get
			{
				// Use the asset name as id:
				return name;
			}
		}

        public string AchievementsReportId
        {
            get
            {
            	// The id sent to the platform is the Google Play Services id, not the asset name.
            	return gameServicesId;
            }
        }

		public string EventName { get { return eventName; } }
		public float TargetValue { get { return targetValue; } }

		public float Progress
		{
			get
			{
				// Progress is stored per event name, so achievements that share an event share one
				// stored value.
				return PlayerPrefsManager.GetFloat("Achievements.Progress." + EventName, 0);
			}

			set
			{
				// Clamped to 0..TargetValue; for example target 10, current 8, adding 5 stores 10.
				// With shared events, the smallest target among them limits the value.
				PlayerPrefsManager.SetFloat("Achievements.Progress." + EventName, Mathf.Clamp(value, 0, TargetValue));
			}
		}

		public float PercentageCompleted
		{
			get
			{
				if (TargetValue > 0)
				{
					// Returned as a percentage from 0 to 100; for example progress 3 of target 12
					// gives 25.
					return Mathf.Clamp01(Progress / TargetValue) * 100;
				}
				else
				{
					// A target of zero or less always reports 0%, so such an achievement never
					// completes through progress.
					return 0;
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether this instance is report pending.
		/// </summary>
		/// <value><c>true</c> if this instance is report pending; otherwise, <c>false</c>.</value>
		public bool IsReportPending
		{
			get
			{
				// Also keyed by event name, so achievements sharing an event share this flag.
				return PlayerPrefsManager.GetBool("Achievements.ReportPending." + EventName, false);
			}

			set
			{
				PlayerPrefsManager.SetBool("Achievements.ReportPending." + EventName, value);
			}
		}

		/// <summary>
		/// Resets achievement to zero progress.
		/// </summary>
		public void Reset ()
		{
			// Clears the stored progress for the whole event, not only for this asset.
			Progress = 0;
			IsReportPending = false;
		}
		#endregion
	}
}
