/*
 * Sets a named bool parameter on the state machine runtime that drives a horse's AI, letting a
 * minigame state machine steer that horse's own behaviour graph. On state entry it reads the horse
 * record from a parameter, reaches the record's agent object, looks up the GameObjectRuntime
 * component there and writes the configured name and value.
 */
using UnityEngine;
using elbeRo.Serialization;
using elbeRo.StateMachine.Parameters;
using HorseHotel.GameLogic.Horses;
using HorseHotel.GameLogic.Minigames.StateMachine;
using HorseHotel.GameLogic.Minigames.StateMachine.Actions;
using elbeRo.GameObjectStateMachine;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Actions.AI
{
    [AddComponentMenu("HorseHotel/Minigame/AI/Set AI Bool Parameter")]
    public class SetAIRuntimeBool : AbstractAction
    {
        // -------------------------------------------
        // Serialized Variables
        // -------------------------------------------
        [SerializeField]
        private InstanceParameter horse;

        [SerializeField]
        private StringParameter parameterName;

        [SerializeField]
        private BoolParameter enable;

        // -------------------------------------------
        // State
        // -------------------------------------------
        public override void OnStateEnter()
        {
            base.OnStateEnter();

            // A parameter value that is not a HorseRecord becomes null here, and the action then
            // does nothing.
            var controlledHorse = horse.Value as HorseRecord;
            if (controlledHorse)
            {
                var horseAgent = controlledHorse.Agent as HorseAgent;
                var runtime = horseAgent.GetComponent<GameObjectRuntime>();
                // A horse whose agent carries no GameObjectRuntime is skipped without any error or
                // log.
                if (runtime)
                {
                    runtime.SetBool(parameterName.Value, enable.Value);
                }
            }
        }
    }
}
