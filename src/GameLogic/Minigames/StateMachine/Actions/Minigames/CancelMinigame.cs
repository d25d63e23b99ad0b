using UnityEngine;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Actions.Minigames
{
	/// <summary>
	/// Aborts the currently running minigame. 
	/// Just as when the player hits back or pauses, and chooses to quit.
	/// </summary>
	[AddComponentMenu("HorseHotel/Minigame/Cancel")]
    public sealed class CancelMinigame : AbstractAction
    {
        public override void OnStateEnter()
        {
            base.OnStateEnter();

            // Cancels instead of finishing, as when the player quits from back or pause.
            Runtime.CancelMinigame();
        }
    }
}
