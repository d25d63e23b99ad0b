namespace HorseHotel.GameLogic.Shared.StateMachine.Actions
{
    /// <summary>
    /// Marker for actions usable in every state machine, minigames and tutorials alike.
    /// </summary>
    public interface ISharedAction
    {}
}
