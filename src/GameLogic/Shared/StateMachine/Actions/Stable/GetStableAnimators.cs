/*
 * On entering its state, reads the target of the current minigame. If it is a StableController, it
 * publishes the GameObjects of its food bowl, food lever, water bowl, water lever, dirt heap and
 * hay heap animators into six GameObjectParameters for later states to use.
 */
using HorseHotel.GameLogic.Minigames;
using HorseHotel.GameLogic.Minigames.StateMachine.Actions;
using HorseHotel.GameLogic.World.Buildings.Stable;
using elbeRo.StateMachine.Parameters;

using UnityEngine;

namespace HorseHotel.GameLogic.Shared.StateMachine.Actions.Stable {
    /// <summary>
	/// Gets the <see cref="StableController"/>'s Animators.
	/// </summary>
	[AddComponentMenu("HorseHotel/Shared/Stable/Get Stable Animators")]
    public sealed class GetStableAnimators : AbstractAction {
        #region Fields
        [SerializeField]
        private GameObjectParameter foodBowlAnimator;
        [SerializeField]
        private GameObjectParameter foodLeverAnimator;
        [SerializeField]
        private GameObjectParameter waterBowlAnimator;
        [SerializeField]
        private GameObjectParameter waterLeverAnimator;
        [SerializeField]
        private GameObjectParameter dirtHeapAnimator;
        [SerializeField]
        private GameObjectParameter hayHeapAnimator;
        #endregion

        #region Methods
        public override void OnStateEnter() {
            base.OnStateEnter();

            // The as-cast yields null for any other target type, and the truth test then skips all
            // writes, so the six parameters keep whatever values they already held.
            StableController stable = MinigameRuntimeManager.Current.Target as StableController;
            if(stable) {
                foodBowlAnimator.Value = stable.FoodBowlAnimator.gameObject;
                foodLeverAnimator.Value = stable.FoodLeverAnimator.gameObject;
                waterBowlAnimator.Value = stable.WaterBowlAnimator.gameObject;
                waterLeverAnimator.Value = stable.WaterLeverAnimator.gameObject;
                dirtHeapAnimator.Value = stable.DirtHeapAnimator.gameObject;
                hayHeapAnimator.Value = stable.HayHeapAnimator.gameObject;
            }
        }
        #endregion
    }
}
