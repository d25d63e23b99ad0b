/*
 * On state entry, when the current minigame target is a stable, copies its food, water and dirt
 * camera points into three instance parameters so later camera actions can read them. For any
 * other target, all three parameters keep their previous values.
 */
using UnityEngine;
using elbeRo.StateMachine.Parameters;
using HorseHotel.GameLogic.Minigames;
using HorseHotel.GameLogic.World.Buildings.Stable;

namespace HorseHotel.GameLogic.Shared.StateMachine.Actions.Camera
{
    [AddComponentMenu("HorseHotel/Shared/Camera/Get Stable Cameras")]
    public sealed class GetStableCameras : AbstractCameraAction
    {
        [SerializeField]
        private InstanceParameter foodCamera;
        [SerializeField]
        private InstanceParameter waterCamera;
        [SerializeField]
        private InstanceParameter dirtCamera;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            var stable = MinigameRuntimeManager.Current.Target as StableController;

            if (stable)
            {
                foodCamera.Value = stable.FoodCamera;
                waterCamera.Value = stable.WaterCamera;
                dirtCamera.Value = stable.DirtCamera;
            }
        }
    }
}
