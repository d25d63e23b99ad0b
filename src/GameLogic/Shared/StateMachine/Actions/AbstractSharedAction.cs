/*
 * Blocking action base that also marks itself as an ISharedAction.
 */
namespace HorseHotel.GameLogic.Shared.StateMachine.Actions
{
    public abstract class AbstractSharedAction : AbstractBlockingAction, ISharedAction
    {
    }
}
