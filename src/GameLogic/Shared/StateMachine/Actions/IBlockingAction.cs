namespace HorseHotel.GameLogic.Shared.StateMachine.Actions
{
    /// <summary>
    /// An action that can hold its state until it is done; WaitForFinish waits for IsFinished.
    /// </summary>
    public interface IBlockingAction
    {
        bool IsFinished { get; }
    }
}
