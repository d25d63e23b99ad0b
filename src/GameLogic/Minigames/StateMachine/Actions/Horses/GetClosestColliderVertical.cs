/*
 * Finds the collider on the horse's layer that lies straight below the input position, projected
 * onto the horse's centre plane. It runs on entry and, if everyFrame is set, on every update. The
 * result is null when there is no agent or nothing is hit.
 */
using elbeRo.Input;
using elbeRo.StateMachine.Parameters;
using elbeRo.Utilities;
using UnityEngine;
using HorseHotel.GameLogic.Horses;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Actions.Horses
{
	[AddComponentMenu("HorseHotel/Horses/Get Closest Collider (Vertical)")]
	public sealed class GetClosestColliderVertical : AbstractHorseAction
	{
		#region RESULT
		[SerializeField]
		private ObjectParameter result;
		#endregion

		#region EVERY FRAME
		[SerializeField]
		private bool everyFrame = true;
		#endregion

		public override void OnStateEnter()
		{
			base.OnStateEnter();
			
			GetClosestCollider();
		}

		public override void OnStateUpdated()
		{
			base.OnStateUpdated();

			if (everyFrame)
			{
				GetClosestCollider();
			}
		}

		private void GetClosestCollider()
		{
			var horseController = HorseController;
			// A missing controller or an agent that is not an AbstractHorseAgent clears the
			// result.
			AbstractHorseAgent horseAgent = horseController ? horseController.Agent as AbstractHorseAgent : null;
			if (!horseAgent)
			{
				result.Value = null;
				return;
			}

			UnityEngine.Camera camera = UnityEngine.Camera.main;

			// The camera-to-horse distance serves as the depth for unprojecting the screen point,
			// so the point lands roughly at the horse's depth.
			float distance = Vector3.Distance(camera.transform.position, horseAgent.cachedTransform.position);

			Vector3 mousePosition = InputHelper.GetInputScreenPosition();
			Vector3 rayAnchor = camera.ScreenToWorldPoint(new Vector3(mousePosition.x, mousePosition.y, distance));

			Vector3 inverseTransformPoint = horseAgent.cachedTransform.InverseTransformPoint(rayAnchor);
			// Zeroing the local x moves the point sideways onto the plane through the horse's
			// origin spanned by its local y and z axes.
			inverseTransformPoint.x = 0f;
			rayAnchor = horseAgent.cachedTransform.TransformPoint(inverseTransformPoint);

			// The ray starts at that point and points straight down in world space, so it hits
			// whatever on the horse lies below the pointer.
			Ray ray = new Ray(rayAnchor, Vector3.down);
			// A 0.1 sphere is swept along the ray, limited to the layer of the agent's GameObject.
			result.Value = SphereCastTarget(ray, 0.1f, horseAgent.cachedGameObject.layer);
		}

		private Collider SphereCastTarget(Ray ray, float radius, int layer)
		{
			RaycastHit closestHit;
			// The sweep has no distance limit; only the first hit is returned.
			if (Physics.SphereCast(ray, radius, out closestHit, float.PositiveInfinity, LayerMaskUtility.OnlyIncluding(layer)))
			{
				return closestHit.collider;
			}
			
			return null;
		}
	}
}
