/*
 * On state entry, replaces the camera controller's flag with the configured mask. EnumFlagMask
 * lets several values be combined in the inspector, and the default is everything.
 */
using elbeRo.Attributes;
using UnityEngine;
using HorseHotel.Camera;

namespace HorseHotel.GameLogic.Shared.StateMachine.Actions.Camera
{
    [AddComponentMenu("HorseHotel/Shared/Camera/Set Flag")]
    public sealed class SetFlag : AbstractCameraAction 
    {
        [SerializeField, EnumFlagMask]
        private CameraStateFlag flag = CameraStateFlag.everything;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            CameraController.Instance.Flag = flag;
        }
    }
}
