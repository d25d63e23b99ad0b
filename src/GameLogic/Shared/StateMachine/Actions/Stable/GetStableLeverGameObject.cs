/*
 * On entering its state, takes the current minigame's target as a StableController. If that works,
 * it copies five of the stable's GameObjects into parameters: the top and bottom parts of the food
 * lever and of the dirt heap, plus the water lever.
 */
using HorseHotel.GameLogic.Minigames;
using HorseHotel.GameLogic.Minigames.StateMachine.Actions;
using HorseHotel.GameLogic.World.Buildings.Stable;
using HorseHotel.GameLogic.World.Tutorial.Actions;
using elbeRo.StateMachine.Parameters;

using UnityEngine;

namespace HorseHotel.GameLogic.Shared.StateMachine.Actions.Stable {
    /// <summary>
	/// Gets the <see cref="StableController"/>'s Lever Animators and Collider.
	/// </summary>
	[AddComponentMenu("HorseHotel/Shared/Stable/Get Stable Lever GameObject")]
    public sealed class GetStableLeverGameObject : AbstractAction, ITutorialStateMachineAction {
        #region Fields
        [SerializeField]
        private GameObjectParameter foodLeverTopGameObject;
        [SerializeField]
        private GameObjectParameter foodLeverBottomGameObject;
        [SerializeField]
        private GameObjectParameter waterLeverGameObject;
        [SerializeField]
        private GameObjectParameter dirtHeapTopGameObject;
        [SerializeField]
        private GameObjectParameter dirtHeapBottomGameObject;
        #endregion

        #region Methods
        public override void OnStateEnter() {
            base.OnStateEnter();

            StableController stable = MinigameRuntimeManager.Current.Target as StableController;
            // Any other target type makes the cast null, and then no parameter is touched.
            if(stable) {
                foodLeverTopGameObject.Value = stable.FoodLeverTopGameObject;
                foodLeverBottomGameObject.Value = stable.FoodLeverBottomGameObject;
                // Unlike the other four values, the water lever value comes from the GameObject
                // carrying its Animator, not from a dedicated GameObject property.
                waterLeverGameObject.Value = stable.WaterLeverAnimator.gameObject;
                dirtHeapTopGameObject.Value = stable.DirtHeapTopGameObject;
                dirtHeapBottomGameObject.Value = stable.DirtHeapBottomGameObject;
            }
        }
        #endregion
    }
}
