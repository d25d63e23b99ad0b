/*
 * Links the achievement assets to the base achievements manager. Progress is stored per event name
 * in player preferences, TrackAchievement adds to it, and CheckAchievement reports the resulting
 * percentage for each achievement that is not yet unlocked. On start it signs in when LoginOnAwake
 * is set or the last authentication succeeded. It then reports pending achievements and all
 * achievements without notification.
 */
using System;
using HorseHotel.GameLogic.Missions;
using HorseHotel.GameLogic.Player;
using elbeRo.Debugging.Logging;
using elbeRo.Platform;
using elbeRo.Platform.Social.Achievements;
using elbeRo.Singleton;
using UnityEngine;

namespace HorseHotel.Platform.Social.Achievements
{
	/// <summary>
	/// Achievements manager.
	/// </summary>
	[AddComponentMenu("HorseHotel/Platform/Social/Achievements/AchievementsManager")]
	public class AchievementsManager : AbstractAchievementsManager<AchievementsManager>
	{
		#region Public Properties
		/// <summary>
		/// Each read builds a fresh array from the database.
		/// </summary>
		public override IAchievement[] Achievements
		{
			get { return AchievementDatabase.GetAchievements(); }
		}
		#endregion

		#region MonoBehaviourSingleton implementation
		/// <summary>
		/// Called when initialized.
		/// </summary>
		protected override void OnAwake()
		{
			base.OnAwake();
			// Subscribing right after base awake means the sign-in started in OnStart already
			// reaches these handlers.
			OnAuthenticationFailed += HandleOnAuthenticationFailedEvent;
			OnAuthenticated += HandleOnAuthenticatedEvent;
		}

		protected override void OnStart()
		{
			// The stored flag defaults to LoginOnAwake and is rewritten by AuthenticationComplete.
			// A failed sign-in therefore disables automatic login on the next launch unless
			// LoginOnAwake is true.
			bool loginAutomatically = PlayerPrefsManager.GetBool("GooglePlay.LogInAutomatically", LoginOnAwake);

			if (LoginOnAwake || loginAutomatically)
			{
				// The callback runs whether or not sign-in succeeded, and the full check passes
				// notify as false.
				Initialize(delegate (bool success) {
					CheckPendingAchievements();

					CheckAllAchievements(false);
				});
			}
		}

		private void HandleOnAuthenticationFailedEvent()
		{
			AuthenticationComplete(false);
		}

		private void HandleOnAuthenticatedEvent()
		{
			AuthenticationComplete(true);
		}

		private void AuthenticationComplete(bool authenticated)
		{
			PlayerPrefsManager.SetBool("GooglePlay.LogInAutomatically", authenticated);
			Debug.Log("GPG authentication: " + (authenticated ? "success" : "failed"));
		}
		#endregion

		#region Public Methods
		public override void CheckAllAchievements(bool notify = true)
		{
			AchievementDatabase.ForEachAchievement(delegate(AchievementSettings achievement)
			{
				CheckAchievement(achievement, notify);
			});

			if (LocalPlayer.Instance.Record)
			{
			}
		}

		private static void CheckAchievement(AchievementSettings achievement, bool notify)
		{
			float percentage = achievement.PercentageCompleted;

			// Achievements that are already unlocked are not reported again. Otherwise, progress 3
			// against a target of 10 reports 30.
			if (!AchievementsManager.Instance.HasUnlockedAchievement(achievement.AchievementsId))
			{
				Debug.Log(string.Format("Check Progress: {0} - {1}% ({2} / {3})", achievement.AchievementsId, percentage, achievement.Progress, achievement.TargetValue));
				AchievementsManager.Instance.ReportAchievement(achievement.AchievementsId, percentage, notify);
			}
		}
		#endregion

		#region Public Methods
		public static void TrackAchievement(string eventName, float progress = 1, bool notify = true)
		{
			AchievementDatabase.ForEachAchievement(delegate(AchievementSettings achievement)
			{
				if (achievement.EventName == eventName)
				{
					// The Progress setter clamps to 0..TargetValue, so with a target of 5,
					// progress 4 plus 1 gives 5 (100%), and further tracking stays at 5.
					achievement.Progress += progress;
					CheckAchievement(achievement, notify);
				}
			});
		}
		#endregion
	}
}
