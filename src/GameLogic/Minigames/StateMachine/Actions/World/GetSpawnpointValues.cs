/*
 * On entering its state, copies the position and rotation of the spawnpoint held in the spawnpoint
 * parameter into the two referenced output parameters, where later actions can read them.
 */
using HorseHotel.GameLogic.World.Buildings;
using elbeRo.StateMachine.Parameters;
using UnityEngine;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Actions.World
{
	[AddComponentMenu("HorseHotel/World/Get Spawnpoint Values")]
	public sealed class GetSpawnpointValues : AbstractAction
	{
		[SerializeField]
		private InstanceParameter spawnpoint;
		
		[SerializeField]
		[Parameter(AllowedType = ParameterAttribute.Type.ParameterReference)]
		private Vector3Parameter position;
		
		[SerializeField]
		[Parameter(AllowedType = ParameterAttribute.Type.ParameterReference)]
		private QuaternionParameter rotation;

		public override void OnStateEnter()
		{
			base.OnStateEnter();

			var spawn = spawnpoint.Value as Spawnpoint;
            // If the parameter holds no Spawnpoint, the cast yields null and both outputs keep
            // their previous values.
            if (spawn)
            {
                position.Value = spawn.position;
                rotation.Value = spawn.rotation;
            }
		}
	}
}
