/*
 * On state enter, writes the energy cost of a minigame to energyCost. The minigame is either the
 * running one or one assigned in the inspector, and the cost is looked up through
 * GameSettings.GetEnergyCostForMinigame.
 */
using UnityEngine;
using elbeRo.Attributes;
using elbeRo.StateMachine.Parameters;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Actions.Minigames
{
	/// <summary>
	/// Gives the decreasement of the horse energy.
	/// </summary>
	[AddComponentMenu("HorseHotel/Minigames/Get Minigame Energy Cost")]
    public sealed class GetMinigameEnergyCost : AbstractAction
    {
        [SerializeField]
        private bool useCurrentMinigame;

        /// <summary>
        /// This field is only read when useCurrentMinigame is false, so it is hidden otherwise.
        /// </summary>
        [SerializeField, HideIf("useCurrentMinigame", true)]
        private MinigameSettings minigame;

        [SerializeField]
        private IntParameter energyCost;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            var currentMinigame = useCurrentMinigame ? Runtime.MinigameSettingsInstance : minigame;

            energyCost.Value = GameSettings.GetEnergyCostForMinigame(currentMinigame);
        }
    }
}
