using HorseHotel.GameLogic.Horses;
using HorseHotel.GameLogic.Minigames;

namespace HorseHotel.GameLogic.Agent
{
	/// <summary>
	/// Links a record with the agent that shows it in the scene. Minigames run on it.
	/// </summary>
	public interface IAgentController : IMinigameTarget
	{
		IAgentRecord Record { get; }

		IAgent Agent { get; }

		void TriggerAnimation(string trigger, int index = -1);

		void PlayAnimation(string name, int index = -1);

		void TryInteraction(AbstractHorseAgent agent);
	}
}
