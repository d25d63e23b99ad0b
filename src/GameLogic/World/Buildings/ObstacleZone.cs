namespace HorseHotel.GameLogic.World.Buildings
{
    /// <summary>
    /// The zone of an obstacle the horse is in, in the order it rides through them.
    /// </summary>
    public enum ObstacleZone
    {
        None,
        PreJump,
        JumpOff,
        PostJump
    }
}
