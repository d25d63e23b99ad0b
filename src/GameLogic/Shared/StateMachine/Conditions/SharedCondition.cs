/*
 * Marker interface and empty base class from which shared state machine conditions derive.
 */
using elbeRo.StateMachine.Conditions;

namespace HorseHotel.GameLogic.Shared.StateMachine.Conditions
{
    public interface ISharedCondition
    {}

    public abstract class AbstractSharedCondition : SerializedCondition, ISharedCondition
    {}    
}
