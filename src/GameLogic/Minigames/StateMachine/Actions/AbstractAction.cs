/*
 * Base for blocking minigame actions; it exposes the MinigameRuntime that runs the action's state
 * machine.
 */
using elbeRo.StateMachine;
using elbeRo.StateMachine.Parameters;
using HorseHotel.GameLogic.Minigames.StateMachine;
using HorseHotel.GameLogic.Shared.StateMachine.Actions;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Actions
{
	public abstract class AbstractAction : AbstractBlockingAction, IMinigameStateMachineAction
	{
		public MinigameRuntime Runtime
		{
			// Walks from the parent state to its state machine, then that machine's controller,
			// then the controller's runtime. The action must sit inside a MinigameStateMachine, or
			// the member access on the null cast throws.
			get { return ((Parent.ParentStateMachine as MinigameStateMachine).Controller as StateMachineController).Runtime as MinigameRuntime; }
		}
	}
}
