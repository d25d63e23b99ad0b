/*
 * Fires a named trigger on the state machine runtime attached to a horse's agent, the one-shot
 * counterpart of setting a bool parameter. The ITutorialStateMachineAction interface marks it as
 * usable in tutorial state machines as well.
 */
using UnityEngine;
using elbeRo.StateMachine.Parameters;
using HorseHotel.GameLogic.Horses;
using HorseHotel.GameLogic.Minigames.StateMachine;
using HorseHotel.GameLogic.World.Tutorial.Actions;
using elbeRo.GameObjectStateMachine;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Actions.AI
{
    [AddComponentMenu("HorseHotel/Minigame/AI/Set AI Trigger Parameter")]
    public class SetAIRuntimeTrigger : AbstractAction, ITutorialStateMachineAction
    {
        [SerializeField]
        private InstanceParameter horse;

        [SerializeField]   
        private StringParameter parameterName;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            var controlledHorse = horse.Value as HorseRecord;
            if (controlledHorse)
            {
                var horseAgent = controlledHorse.Agent as HorseAgent;
                var runtime = horseAgent.GetComponent<GameObjectRuntime>();
                // Without a runtime on the agent the trigger is dropped silently.
                if (runtime)
                {
                    runtime.SetTrigger(parameterName.Value);
                }
            }
        }
    }
}
