using HorseHotel.GameLogic.Missions;
using HorseHotel.GameLogic.World.Tutorial.Actions;
using UnityEngine;

namespace HorseHotel.GameLogic.Shared.StateMachine.Actions.Missions {
    /// <summary>
	/// Enables or disables the autostart of Missions when the Hotel's day cycle starts.
	/// </summary>
	[AddComponentMenu("HorseHotel/Shared/Missions/Enable Mission Autostart")]
    public sealed class EnableMissionAutostart : AbstractSharedAction, ITutorialStateMachineAction {
        #region Fields
        [SerializeField]
        private bool startMissions;
        #endregion

        #region Methods
        public override void OnStateEnter() {
            base.OnStateEnter();

            // Sets a static flag, so the setting stays in effect after this state exits, until
            // another action changes it.
            MissionManager.StartMissionsOnDayCycle = startMissions;
        }
        #endregion
    }
}
