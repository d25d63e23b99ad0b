/*
 * Minigame settings asset: a state machine controller that carries a serialized GUID Id and a
 * preview sprite. The runtime manager finds running minigames by this Id.
 */
using System;
using HorseHotel.GameLogic.Minigames.StateMachine;
using elbeRo.AssetVerifier.Attributes;
using elbeRo.Attributes;
using elbeRo.Database;
using elbeRo.StateMachine;

namespace HorseHotel.GameLogic.Minigames
{
	public sealed class MinigameSettings : StateMachineController, IIdAsset
	{
		/// <summary>
		/// Null, the default of id until an Id is assigned.
		/// </summary>
		public static readonly string InvalidId = null;

		public override string Id
		{
			get { return id; }
		}

		public MinigameStateMachine MinigameStateMachine
		{
			// Null when the root graph is not a MinigameStateMachine.
			get { return rootGraph as MinigameStateMachine; }
		}

		[UnityEngine.SerializeField]
		[Guid]
		[VerifyNotNullOrEmpty]
		private string id = InvalidId;

		[UnityEngine.SerializeField]
		#region IMAGE
		[Preview(typeof(UnityEngine.Sprite))]
		#endregion
		private UnityEngine.Sprite image;

		public UnityEngine.Sprite Image
		{
			get { return image; }
		}
	}
}
