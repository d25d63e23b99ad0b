/*
 * State-machine action that, on entering its state, stops only the minigame that
 * MinigameRuntimeManager reports as Current, passing that value to StopMinigame as is.
 */
using HorseHotel.GameLogic.Minigames;
using UnityEngine;

namespace HorseHotel.GameLogic.Shared.StateMachine.Actions.Minigames
{
    /// <summary>
	/// Exits the minigame currently running.
	/// </summary>
	[AddComponentMenu("HorseHotel/Minigame/Exit")]
    public sealed class ExitMinigame : AbstractSharedAction
    {
        #region Methods
        public override void OnStateEnter()
        {
            base.OnStateEnter();

            MinigameRuntimeManager.StopMinigame(MinigameRuntimeManager.Current);
        }
        #endregion
    }
}
