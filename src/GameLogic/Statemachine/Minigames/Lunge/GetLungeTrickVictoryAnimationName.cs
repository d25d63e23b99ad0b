/*
 * Copies the victory animation parameter name of the current lunge trick into a string parameter,
 * so later states can drive the animator by that name. The current trick parameter is cast to
 * LungeTrickSettings and is expected to hold one.
 */
using elbeRo.Database;
using elbeRo.StateMachine.Parameters;
using UnityEngine;
using HorseHotel.GameLogic.Minigames.StateMachine;
using HorseHotel.GameLogic.Minigames.StateMachine.Actions;
using HorseHotel.GameLogic.Minigames.Lunge;

namespace HorseHotel.GameLogic.Statemachine.Minigames.Lunge
{
    [AddComponentMenu("HorseHotel/Minigame/Lunge/Get LungeTrick Victory AnimationName")]
    public class GetLungeTrickVictoryAnimationName : AbstractAction
    {
        [SerializeField]
        private InstanceParameter currentTrick;
        [SerializeField]
        private StringParameter animationName;
        public override void OnStateEnter()
        {
            base.OnStateEnter();
            LungeTrickSettings trickSettings = currentTrick.Value as LungeTrickSettings;
            animationName.Value = trickSettings.VictoryAnimationParameter;
        }
    }
}
