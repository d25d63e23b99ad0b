using HorseHotel.GameLogic.Minigames;
using elbeRo.StateMachine.Parameters;
using UnityEngine;

namespace HorseHotel.GameLogic.Shared.StateMachine.Conditions.Minigames
{
    [AddComponentMenu("HorseHotel/Shared/Minigame/Is Minigame Running")]
    public sealed class IsMinigameRunning : AbstractSharedCondition
    {
        [SerializeField] private MinigameSettings minigame;
        [SerializeField] private BoolParameter equals = true;

        public override bool Validate()
        {
            // A minigame is running when the current runtime exists; then its settings Id is
            // compared with the configured one.
            if (minigame && MinigameRuntimeManager.Current)
            {
                bool isRunning = MinigameRuntimeManager.Current.MinigameSettingsInstance.Id == minigame.Id;
                return isRunning == equals.Value;
            }

            // A configured minigame is not running when no runtime is active. With no configured
            // minigame, true only when no minigame runtime is active; equals is ignored here.
            return minigame ? !equals.Value : !MinigameRuntimeManager.Current;
        }
    }
}
