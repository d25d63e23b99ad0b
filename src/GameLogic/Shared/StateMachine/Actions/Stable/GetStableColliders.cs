/*
 * On entering its state, takes the current minigame's target as a StableController. If that
 * succeeds, it stores the stable's food lever, water lever and dirt heap colliders in three
 * InstanceParameters.
 */
using HorseHotel.GameLogic.Minigames;
using HorseHotel.GameLogic.Minigames.StateMachine.Actions;
using HorseHotel.GameLogic.World.Buildings.Stable;
using HorseHotel.GameLogic.World.Tutorial.Actions;
using elbeRo.StateMachine.Parameters;

using UnityEngine;

namespace HorseHotel.GameLogic.Shared.StateMachine.Actions.Stable {
    /// <summary>
	/// Gets the <see cref="StableController"/>'s <see cref="Collider"/>' instances
	/// </summary>
	[AddComponentMenu("HorseHotel/Shared/Camera/Get Stable Colliders")]
    public sealed class GetStableColliders : AbstractAction, ITutorialStateMachineAction {
        #region Fields
        [SerializeField]
        private InstanceParameter foodLeverCollider;
        [SerializeField]
        private InstanceParameter waterLeverCollider;
        [SerializeField]
        private InstanceParameter dirtHeapCollider;
        #endregion

        #region Methods
        public override void OnStateEnter() {
            base.OnStateEnter();

            StableController stable = MinigameRuntimeManager.Current.Target as StableController;
            // For a target that is not a stable, the cast gives null and none of the three
            // parameters is written, so they keep their previous values.
            if(stable) {
                foodLeverCollider.Value = stable.FoodLeverCollider;
                waterLeverCollider.Value = stable.WaterLeverCollider;
                dirtHeapCollider.Value = stable.DirtHeapCollider;
            }
        }
        #endregion
    }
}
