namespace HorseHotel.GameLogic.Minigames.StateMachine.Actions
{
	/// <summary>
	/// Marker for actions that can be placed on minigame states.
	/// </summary>
	public interface IMinigameStateMachineAction
	{
	}
}
