// Replacement for the maker's framework (elbeRo): the achievements manager. Sign-in goes through the Google Play Games
// stand-in, which never authenticates; reported progress is kept locally in the prefs and stays pending.
using System;
using elbeRo.Singleton;
using GooglePlayGames;
using UnityEngine;

namespace elbeRo.Platform.Social.Achievements
{
	public abstract class AbstractAchievementsManager<T> : MonoBehaviourSingleton<T> where T : MonoBehaviour
	{
		public static event Action OnAuthenticated;
		public static event Action OnAuthenticationFailed;

		static AbstractAchievementsManager()
		{
			EngineLoop.Resetting += () =>
			{
				OnAuthenticated = null;
				OnAuthenticationFailed = null;
			};
		}

		[SerializeField]
		private bool loginOnAwake = true;

		public virtual bool LoginOnAwake
		{
			get { return loginOnAwake; }
		}

		public virtual IAchievement[] Achievements
		{
			get { return new IAchievement[0]; }
		}

		public bool IsAuthenticated
		{
			get { return PlayGamesPlatform.Instance.IsAuthenticated(); }
		}

		public void Initialize(Action<bool> callback)
		{
			PlayGamesPlatform.Instance.Authenticate(success =>
			{
				if (success)
				{
					if (OnAuthenticated != null) OnAuthenticated();
				}
				else if (OnAuthenticationFailed != null)
				{
					OnAuthenticationFailed();
				}
				if (callback != null) callback(success);
			});
		}

		public bool HasUnlockedAchievement(string achievementId)
		{
			return GetReportedPercentage(achievementId) >= 100f;
		}

		// Keeps the percentage locally; it cannot be sent while signed out, so the report stays pending.
		public void ReportAchievement(string achievementId, float percentage, bool notify = true)
		{
			PlayerPrefsManager.SetFloat("Achievements.Reported." + achievementId, Mathf.Clamp(percentage, 0f, 100f));

			IAchievement achievement = FindAchievement(achievementId);
			if (achievement != null)
			{
				achievement.IsReportPending = !IsAuthenticated;
			}
		}

		// Sends the reports left pending; only possible once authenticated.
		public void CheckPendingAchievements()
		{
			if (!IsAuthenticated) return;

			foreach (IAchievement achievement in Achievements)
			{
				if (achievement.IsReportPending)
				{
					ReportAchievement(achievement.AchievementsId, GetReportedPercentage(achievement.AchievementsId), false);
				}
			}
		}

		public virtual void CheckAllAchievements(bool notify = true)
		{
			foreach (IAchievement achievement in Achievements)
			{
				if (!HasUnlockedAchievement(achievement.AchievementsId))
				{
					ReportAchievement(achievement.AchievementsId, achievement.PercentageCompleted, notify);
				}
			}
		}

		// The platform's overlay needs a signed-in player.
		public void ShowDefaultAchievementsOverlay()
		{
			if (!IsAuthenticated)
			{
				Debug.Log("Achievements overlay: not authenticated");
			}
		}

		private float GetReportedPercentage(string achievementId)
		{
			return PlayerPrefsManager.GetFloat("Achievements.Reported." + achievementId, 0f);
		}

		private IAchievement FindAchievement(string achievementId)
		{
			foreach (IAchievement achievement in Achievements)
			{
				if (achievement.AchievementsId == achievementId) return achievement;
			}
			return null;
		}
	}
}
