// Replacement for the maker's framework (elbeRo): an achievement as the achievements manager sees it.
namespace elbeRo.Platform.Social.Achievements
{
	public interface IAchievement
	{
		string AchievementsId { get; }
		// The id the platform knows the achievement by.
		string AchievementsReportId { get; }
		float Progress { get; set; }
		// 0 to 100.
		float PercentageCompleted { get; }
		bool IsReportPending { get; set; }
		void Reset();
	}
}
