/*
 * On state enter, reads the DressageTrickSettings in currentTrick and writes its AnimationTrigger
 * name to animationName. The parameter must hold that type, since a failed as cast leaves trick
 * null and the next line throws.
 */
using HorseHotel.GameLogic.Minigames.StateMachine.Actions;
using elbeRo.StateMachine.Parameters;
using UnityEngine;

namespace HorseHotel.GameLogic.Statemachine.Minigames.Dressage
{
	[AddComponentMenu("HorseHotel/Minigame/Dressage/Get DressageTrick Victory AnimationName")]
    public class GetDressageTrickVictoryAnimationName : AbstractAction
    {
        [SerializeField]
        private InstanceParameter currentTrick;

        [SerializeField]
        private StringParameter animationName;

        public override void OnStateEnter()
        {
			base.OnStateEnter();
            var trick = currentTrick.Value as HorseHotel.GameLogic.Minigames.Dressage.DressageTrickSettings;
            animationName.Value = trick.AnimationTrigger;
        }
    }
}
