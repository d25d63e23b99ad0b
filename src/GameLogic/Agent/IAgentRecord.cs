namespace HorseHotel.GameLogic.Agent
{
	/// <summary>
	/// The saved side of a character; the controller and agent links are runtime only.
	/// </summary>
	public interface IAgentRecord
	{
		IAgentController Controller { get; set; }

		IAgent Agent { get; }
	}
}
