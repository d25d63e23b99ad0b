/*
 * Common base for camera actions; it adds nothing to the shared blocking action.
 */
using UnityEngine;

namespace HorseHotel.GameLogic.Shared.StateMachine.Actions.Camera
{
    public abstract class AbstractCameraAction : AbstractSharedAction
    {
    }
}
