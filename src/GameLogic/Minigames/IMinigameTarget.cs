using HorseHotel.GameLogic.Minigames.StateMachine;

namespace HorseHotel.GameLogic.Minigames
{
	/// <summary>
	/// Something a minigame can run on, such as a horse or the stable. The runtime sets itself here
	/// while it runs and clears it when it finishes or is canceled.
	/// </summary>
	public interface IMinigameTarget
	{
		MinigameRuntime CurrentMinigameRuntime { get; set; }
	}
}
