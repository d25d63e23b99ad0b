/*
 * On state enter, sets the animator trigger named by the current trick's AnimationTrigger, using
 * the animator provided by the AbstractAnimatorAction base. The trick is logged first, and
 * currentTrick must hold a DressageTrickSettings or the cast throws.
 */
using elbeRo.StateMachine.Actions.Animator;
using elbeRo.StateMachine.Parameters;
using UnityEngine;

namespace HorseHotel.GameLogic.Statemachine.Minigames.Dressage
{
	[AddComponentMenu("HorseHotel/Minigame/Dressage/Play Dressage Trick Success Animation")]
    public class PlayDressageTrickSuccessAnimation : AbstractAnimatorAction
    {
        [SerializeField]
        private InstanceParameter currentTrick;

        public override void OnStateEnter()
        {
            base.OnStateEnter();
            var dressageTrickSettings = (HorseHotel.GameLogic.Minigames.Dressage.DressageTrickSettings) currentTrick.Value;
            var trickAnimation = dressageTrickSettings.AnimationTrigger;

            Debug.Log("Set Trigger: " + trickAnimation);
            animator.SetTrigger(trickAnimation);
        }
    }
}
