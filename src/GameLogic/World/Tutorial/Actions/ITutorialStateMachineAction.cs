namespace HorseHotel.GameLogic.World.Tutorial.Actions
{
    /// <summary>
    /// Marker for actions that can be placed on tutorial states.
    /// </summary>
    public interface ITutorialStateMachineAction
    {
    }
}
