namespace HorseHotel.GameLogic.Minigames.StateMachine.Conditions
{
	/// <summary>
	/// Marker for conditions that can be used on minigame transitions.
	/// </summary>
	public interface IMinigameStateMachineCondition
	{
	}
}
