namespace HorseHotel.GameLogic.World.Buildings
{
    /// <summary>
    /// Where an obstacle stands in the course: Upcoming ones wait their turn, the Current one is
    /// the next to jump, Passed ones are behind the horse. Future is the default of a new obstacle.
    /// </summary>
    public enum ObstacleState
    {
        Future,
        Upcoming,
        Current,
        Passed
    }
}
