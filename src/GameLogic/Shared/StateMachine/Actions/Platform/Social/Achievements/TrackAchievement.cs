/*
 * On entering its state, forwards the configured eventName and progress value to
 * AchievementsManager.TrackAchievement, with true as the third argument. Both values are fixed in
 * the inspector, not read from state-machine parameters.
 */
using HorseHotel.Platform.Social.Achievements;
using UnityEngine;

namespace HorseHotel.GameLogic.Shared.StateMachine.Actions.Platform.Social.Achievements
{
    /// <summary>
	/// Track an achievement.
	/// </summary>
	[AddComponentMenu("HorseHotel/Shared/Social/Track Achievement")]
    public sealed class TrackAchievement : AbstractSharedAction
    {
        #region Fields
        [SerializeField]
        private string eventName;
        [SerializeField]
        private float progress;
        #endregion

        #region Methods
        public override void OnStateEnter()
        {
            base.OnStateEnter();

            AchievementsManager.TrackAchievement(eventName, progress, true);
        }
        #endregion
    }
}
