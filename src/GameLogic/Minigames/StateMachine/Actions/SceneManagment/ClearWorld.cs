/*
 * Clears the local player's world on state entry by handing off to LocalPlayer.ClearWorld; the
 * action has no settings of its own.
 */
using elbeRo.StateMachine.Parameters;
using UnityEngine;
using HorseHotel.GameLogic.Player;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Actions.SceneManagment
{
    [AddComponentMenu("HorseHotel/Scene Management/Clear World")]
    public class ClearWorld : AbstractAction
    {
        // -------------------------------------------
        // State
        // -------------------------------------------
        public override void OnStateEnter()
        {
            base.OnStateEnter();
            LocalPlayer.Instance.ClearWorld();
        }
    }
}
