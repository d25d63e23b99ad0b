/*
 * On entering its state, takes the current minigame's target as a StableController. It then
 * stores, in ObjectParameters, the Collider found on each of the stable's three minigame start
 * GameObjects, for food, water and dirt.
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
	[AddComponentMenu("HorseHotel/Shared/Camera/Get Stable Start Colliders")]
    public sealed class GetStableStartColliders : AbstractAction, ITutorialStateMachineAction {
        #region Fields
        [SerializeField]
        private ObjectParameter foodLeverCollider;
        [SerializeField]
        private ObjectParameter waterLeverCollider;
        [SerializeField]
        private ObjectParameter dirtHeapCollider;
        #endregion

        #region Methods
        public override void OnStateEnter() {
            base.OnStateEnter();

            StableController stable = MinigameRuntimeManager.Current.Target as StableController;
            if(stable) {
                // GetComponent returns null when a start object carries no Collider, so a
                // parameter can be set to null here. Nothing is written if the target is not a
                // stable.
                foodLeverCollider.Value = stable.StartFoodMinigameGameObject.GetComponent<Collider>();
                waterLeverCollider.Value = stable.StartWaterMinigameGameObject.GetComponent<Collider>();
                dirtHeapCollider.Value = stable.StartDirtMinigameGameObject.GetComponent<Collider>();
            }
        }
        #endregion
    }
}
