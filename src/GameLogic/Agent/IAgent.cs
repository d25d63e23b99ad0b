using UnityEngine;

namespace HorseHotel.GameLogic.Agent
{
	/// <summary>
	/// The scene side of a character: it plays the animations its controller asks for.
	/// </summary>
	public interface IAgent
	{
		IAgentController Controller { get; set; }

		Transform Transform { get; }

		void TriggerAnimation(string trigger, int index = -1);

		void PlayAnimation(string name, int index = -1);
	}
}
