/*
 * On state entry, computes a spawn pose for a 3D UI object in front of the main game camera and
 * writes it to the result parameters.
 */
using elbeRo.StateMachine.Parameters;
using UnityEngine;
using HorseHotel.Camera;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Actions.Horses
{
	[AddComponentMenu("HorseHotel/Minigame/Get 3D UI Spawn Position")]
	public sealed class Get3DUIObjectSpawnPosition : AbstractAction
	{
		#region RESULT POSITION
		[SerializeField]
		private Vector3Parameter resultPosition;
		#endregion

		#region RESULT ROTATION
		[SerializeField]
		private QuaternionParameter resultRotation;
		#endregion

		#region FORWARD DISTANCE
		[SerializeField]
		private FloatParameter forwardDistance;
		#endregion

		#region SPAWN OUT OF WINDOW
		[SerializeField]
		private BoolParameter spawnOutOfWindow = true;
		#endregion

		public override void OnStateEnter()
		{
			base.OnStateEnter();

			var cameraTransform = CameraController.Instance.cachedTransform;

			// The rotation is the camera's local rotation, while the position below is in world
			// space.
			resultRotation.Value = cameraTransform.localRotation;

			if (!spawnOutOfWindow.Value)
			{
				// Example: a camera at the origin facing +Z with a forward distance of 5 gives (0,
				// 0, 5).
				resultPosition.Value = cameraTransform.position + cameraTransform.forward * forwardDistance.Value;
			}
			else
			{
				// The same point raised 100 units along the camera's up vector, so the same camera
				// gives (0, 100, 5).
				resultPosition.Value = cameraTransform.position + cameraTransform.forward * forwardDistance.Value + cameraTransform.up * 100.0f;
			}
		}
	}
}
