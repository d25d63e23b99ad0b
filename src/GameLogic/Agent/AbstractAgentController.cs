/*
 * Base controller that pairs an agent record with its scene agent, forwards animation calls to the
 * agent and serves as a minigame target. The bool, true and false operators make a controller test
 * as true exactly when it is not null, so 'if (controller)' and '&&' work as null checks. Dispose
 * clears the controller links held by the record and the agent.
 */
using System;

using HorseHotel.GameLogic.Horses;
using HorseHotel.GameLogic.Minigames;
using HorseHotel.GameLogic.Minigames.StateMachine;

namespace HorseHotel.GameLogic.Agent
{
    public abstract class AbstractAgentController : IAgentController, IDisposable, IMinigameTarget
    {
        public AbstractAgentController(AbstractAgentRecord record, IAgent agent)
        {
            this.Record = record;
            this.Agent = agent;
        }

        public IAgentRecord Record { get; private set; }

        public IAgent Agent { get; private set; }

        public abstract MinigameRuntime CurrentMinigameRuntime { get; set; }

        /// <summary>
        /// ReferenceEquals keeps the test from calling any user-defined equality operator.
        /// </summary>
        public static implicit operator bool(AbstractAgentController obj)
        {
            return !object.ReferenceEquals(obj, null);
        }

        public static bool operator true(AbstractAgentController obj)
        {
            return !object.ReferenceEquals(obj, null);
        }

        public static bool operator false(AbstractAgentController obj)
        {
            return object.ReferenceEquals(obj, null);
        }

        public virtual void TriggerAnimation(string trigger, int index = -1)
        {
            // Requires a non-null Agent, because the call is forwarded without a check.
            Agent.TriggerAnimation(trigger, index);
        }

        public virtual void PlayAnimation(string name, int index = -1)
        {
            Agent.PlayAnimation(name, index);
        }

        /// <summary>
        /// Empty by default; subclasses decide how to react to a horse agent.
        /// </summary>
        public virtual void TryInteraction(AbstractHorseAgent agent)
        {
        }

        public virtual void Dispose()
        {
            // Each link is cleared only when present, so disposing a controller built with a null
            // record or agent does not throw.
            if (Record != null)
            {
                Record.Controller = null;
            }

            if (Agent != null)
            {
                Agent.Controller = null;
            }
        }
    }
}
