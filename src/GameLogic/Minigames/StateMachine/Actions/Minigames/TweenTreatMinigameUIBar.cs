/*
 * Slides the interaction bar of the treat minigame UI in or out on state entry. A true tweenIn
 * plays TweenIn on the bar's transition and false plays TweenOut.
 */
using elbeRo.Extensions;
using elbeRo.StateMachine.Parameters;
using HorseHotel.Input;
using HorseHotel.UI.Menus;
using HorseHotel.UI.Menus.MinigameTreat;
using UnityEngine;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Actions.Minigames
{
    [AddComponentMenu("HorseHotel/Minigame/Tween TreatMinigame UI Bar")]
    public sealed class TweenTreatMinigameUIBar : AbstractAction
    {
        // -------------------------------------------
        // Serialized Parameters 
        // -------------------------------------------	
        [SerializeField]
        private BoolParameter tweenIn;

        public override void OnStateEnter()
        {
            base.OnStateEnter();
            // Each entry starts exactly one of the two tweens; nothing here waits for it to
            // complete.
            if(tweenIn.Value)
            {
                UIMinigameTreat.Instance.InteractionBarTransition.TweenIn();
            }
            else
            {
                UIMinigameTreat.Instance.InteractionBarTransition.TweenOut();
            }
        }
    }
}
