/*
 * On state entry, asks HorseManager to spawn the horse from the resolved HorseRecord at the
 * position and rotation parameters.
 */
using elbeRo.StateMachine.Parameters;
using UnityEngine;
using HorseHotel.GameLogic.Horses;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Actions.Horses
{
	[AddComponentMenu("HorseHotel/Horses/Spawn")]
	public sealed class Spawn : AbstractHorseAction
	{
		#region POSITION
		[SerializeField]
		#endregion
		private Vector3Parameter position;

		#region ROTATION
		[SerializeField]
		#endregion
		private QuaternionParameter rotation;

		public override void OnStateEnter()
		{
			base.OnStateEnter();

			// The record may be null here, since HorseRecord returns null for a non-record value.
			HorseManager.SpawnHorse(HorseRecord, false, null, position, rotation);
		}
	}
}
