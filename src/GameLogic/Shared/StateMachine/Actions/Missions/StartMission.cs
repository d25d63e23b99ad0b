/*
 * Holds a serialized MissionSettings reference but overrides no state callbacks, so entering its
 * state runs only the behaviour inherited from AbstractSharedAction.
 */
using HorseHotel.GameLogic.Missions;
using UnityEngine;

namespace HorseHotel.GameLogic.Shared.StateMachine.Actions.Missions
{
    /// <summary>
	/// Starts the specified <see cref="MissionSettings"/>.
	/// </summary>
	[AddComponentMenu("HorseHotel/Shared/Missions/Start Mission")]
    public sealed class StartMission : AbstractSharedAction
    {
        #region Fields
        [SerializeField]
        private MissionSettings mission;
        #endregion
    }
}
