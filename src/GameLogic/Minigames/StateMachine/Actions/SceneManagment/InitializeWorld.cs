/*
 * Builds the local player's world on state entry through LocalPlayer.InitializeWorld; the action
 * has no settings of its own.
 */
using UnityEngine;
using HorseHotel.GameLogic.Player;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Actions.SceneManagment
{
    [AddComponentMenu("HorseHotel/Scene Management/Initialize World")]
    public class InitializeWorld : AbstractAction
    {
        // -------------------------------------------
        // State
        // -------------------------------------------
        public override void OnStateEnter()
        {
            base.OnStateEnter();
            LocalPlayer.Instance.InitializeWorld();
        }
    }
}
