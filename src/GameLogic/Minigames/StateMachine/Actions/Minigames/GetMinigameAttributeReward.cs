/*
 * On state enter, writes the attribute reward for a minigame to attributeReward. The minigame is
 * either the running one or one assigned in the inspector, and the value comes from
 * GameSettings.GetAttributeRewardForMinigame.
 */
using UnityEngine;
using elbeRo.Attributes;
using elbeRo.StateMachine.Parameters;
using HorseHotel.GameLogic.Items;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Actions.Minigames
{
	/// <summary>
	/// Gives the reward field of the given MinigameSettings related to the giving horse attribute type.
	/// </summary>
	[AddComponentMenu("HorseHotel/Minigames/Get Minigame Attribute Reward")]
    public sealed class GetMinigameAttributeReward : AbstractAction
    {
        [SerializeField]
        private bool useCurrentMinigame;

        /// <summary>
        /// Hidden in the inspector while useCurrentMinigame is true, because it is ignored then.
        /// </summary>
        [SerializeField, HideIf("useCurrentMinigame", true)]
        private MinigameSettings minigame;

        [SerializeField]
        private IntParameter attributeReward;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            // The settings instance of the running minigame is used when the flag is set;
            // otherwise the inspector-assigned asset is used.
            var currentMinigame = useCurrentMinigame ? Runtime.MinigameSettingsInstance : minigame;
            
            attributeReward.Value = GameSettings.GetAttributeRewardForMinigame(currentMinigame);
        }
    }
}
