/*
 * Reports which of the horse's own colliders the pointer ray hits first. Colliders are gathered
 * from the agent's children on entry, then ray-tested on entry and, if everyFrame is set, on every
 * update.
 */
using elbeRo.Input;
using elbeRo.StateMachine.Parameters;
using UnityEngine;
using HorseHotel.GameLogic.Horses;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Actions.Horses
{
	[AddComponentMenu("HorseHotel/Horses/Get Closest Touched Collider")]
	public sealed class GetClosestTouchedCollider : AbstractHorseAction
	{
		#region RESULT
		[SerializeField]
		private ObjectParameter result;
		#endregion

		#region EVERY FRAME
		[SerializeField]
		private bool everyFrame = true;
		#endregion

		/// <summary>
		/// Starts empty, so with no agent the result is null; if no agent is found on a later
		/// entry, the array from an earlier entry stays in use.
		/// </summary>
		private Collider[] cachedColliders = new Collider[0];

		public override void OnStateEnter()
		{
			base.OnStateEnter();

			var horseController = HorseController;
			if (horseController)
			{
				var horseAgent = horseController.Agent as AbstractHorseAgent;

				if (horseAgent)
				{
					cachedColliders = horseAgent.GetComponentsInChildren<Collider>();
				}
			}

			GetClosestCollider(cachedColliders);
		}

		public override void OnStateUpdated()
		{
			base.OnStateUpdated();

			if (everyFrame)
			{
				GetClosestCollider(cachedColliders);
			}
		}

		private void GetClosestCollider(Collider[] colliders)
		{
			var camera = UnityEngine.Camera.main;

			// The ray goes from the main camera through the current input screen position.
			var ray = camera.ScreenPointToRay(InputHelper.GetInputScreenPosition());
			result.Value = RaycastTarget(ray, colliders);
		}

		/// <summary>
		/// Tests each collider on its own, so other geometry cannot block it, and keeps the nearest
		/// hit. Example: hits at 4 and 2.5 give the 2.5 collider. An empty array gives null.
		/// </summary>
		private Collider RaycastTarget(Ray ray, Collider[] colliders)
		{
			Collider closestCollider = null;

			float bestDistance = float.PositiveInfinity;

			for (int i = 0, length = colliders.Length; i < length; ++i)
			{
				var collider = colliders[i];

				RaycastHit hit;
				collider.Raycast(ray, out hit, float.PositiveInfinity);

				// The bool result of Raycast is ignored; a miss leaves hit with no collider, so
				// this comparison skips it.
				if (hit.collider == collider && hit.distance < bestDistance)
				{
					bestDistance = hit.distance;
					closestCollider = collider;
				}
			}

			return closestCollider;
		}
	}
}
