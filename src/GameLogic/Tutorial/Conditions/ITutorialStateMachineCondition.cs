namespace HorseHotel.GameLogic.Tutorial.Conditions
{
	/// <summary>
	/// Marker for conditions that can be used on tutorial transitions.
	/// </summary>
	public interface ITutorialStateMachineCondition
	{
	}
}
