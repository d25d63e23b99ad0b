/*
 * Shows or hides the jump button of the jumping minigame UI on state entry by passing the show
 * parameter to the UIMinigameJumping singleton.
 */
using elbeRo.Singleton;
using elbeRo.StateMachine.Parameters;
using UnityEngine;
using HorseHotel.UI.Menus;
using HorseHotel.UI.Menus.MinigameJumping;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Actions.Minigames
{
    [AddComponentMenu("HorseHotel/Minigame/Toggle Jump Button")]
    public sealed class ToggleJumpButton : AbstractAction
    {
        // -------------------------------------------
        // Serialized Variables
        // -------------------------------------------
        [SerializeField]
        private BoolParameter show;

        // -------------------------------------------
        // State
        // -------------------------------------------
        public override void OnStateEnter()
        {
            base.OnStateEnter();
            // The jumping minigame UI instance has to exist when this state runs.
            UIMinigameJumping.Instance.ToggleJumpButton(show.Value);
        }
    }
}
