/*
 * On state enter, copies the world position and rotation of the JumpingGround singleton's
 * StartPoint into the two output parameters. If no JumpingGround instance is found, both outputs
 * keep their earlier values.
 */
using UnityEngine;
using HorseHotel.GameLogic.World.Buildings;
using elbeRo.StateMachine.Parameters;
using elbeRo.Singleton;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Actions.Minigames
{
	/// <summary>
	/// Gets the spawn position for the horse of the jumping minigame.
	/// </summary>
	[AddComponentMenu("HorseHotel/Minigame/Get Jumping Spawn Point")]
    public sealed class GetJumpingSpawnPoint : AbstractAction
    {
        #region Inspector

        [SerializeField]
        private Vector3Parameter resultPosition;

        [SerializeField]
        private QuaternionParameter resultRotation;

        #endregion

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            if (MonoBehaviourSingleton<JumpingGround>.Instance != null)
            {
                // StartPoint is a Transform, so these are world-space values and not local ones.
                resultPosition.Value = MonoBehaviourSingleton<JumpingGround>.Instance.StartPoint.position;
                resultRotation.Value = MonoBehaviourSingleton<JumpingGround>.Instance.StartPoint.rotation;
            }
        }
    }
}
