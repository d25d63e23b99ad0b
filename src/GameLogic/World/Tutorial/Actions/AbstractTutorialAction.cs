/*
 * Base class that combines blocking-action finish tracking with the tutorial action interface.
 */
using HorseHotel.GameLogic.Shared.StateMachine.Actions;

namespace HorseHotel.GameLogic.World.Tutorial.Actions
{
    public abstract class AbstractTutorialAction : AbstractBlockingAction, ITutorialStateMachineAction
    {
    }
}
