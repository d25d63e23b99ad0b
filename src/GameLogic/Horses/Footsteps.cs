/*
 * Plays a footstep sound and particle effect when a tracked foot touches ground after being in the
 * air. Awake merges the mappings' layer masks into one raycast mask. Update casts a ray under each
 * foot to track its grounded state, and PlayEffect picks the mapping for the layer that was hit.
 */
using System.Collections.Generic;
using elbeRo.Audio;
using elbeRo.General;
using elbeRo.Pooling;
using UnityEngine;

namespace HorseHotel.GameLogic.Horses
{
	public class Footsteps : CachedMonoBehaviour
	{
		#region Unity editor values

		[SerializeField]
		private List<Transform> feet;

		[SerializeField]
		private float footstepTriggerHeight;
		
		[SerializeField]
		private FootstepMapping[] effectMappings;

		[SerializeField]
		private bool debugDraw = false;

		#endregion
		
		private List<bool> feetGrounded;
		private LayerMask raycastMask;

		protected override void Awake()
		{
			base.Awake();

			feetGrounded = new List<bool>();

			for (int i = 0; i < feet.Count; ++i)
			{
				// Feet start as grounded, so a foot already on the ground at startup plays no
				// step.
				feetGrounded.Add(true);
			}

			for(int i = 0; i < effectMappings.Length; ++i)
			{
				raycastMask.value |= effectMappings[i].layermask.value;
			}
		}

		private void Update()
		{
			for(int i = 0; i < feet.Count; ++i)
			{
				RaycastHit hit;
				// The ray starts one unit above the foot and reaches footstepTriggerHeight below
				// it. With 0.1 the ray is 1.1 long, so a foot at y 5 detects ground down to y 4.9.
				bool wentGrounded = Physics.Raycast(feet[i].position + Vector3.up, Vector3.down, out hit, footstepTriggerHeight + 1, raycastMask.value);

				if (!feetGrounded[i] && wentGrounded)
				{
					feetGrounded[i] = true;

					if (wentGrounded)
					{
						// Converts the hit layer index to a one-bit mask (layer 4 gives 16) to
						// test against the mappings.
						LayerMask layer = 1 << hit.transform.gameObject.layer;
						PlayEffect(feet[i], layer);
					}
				}
				else if (feetGrounded[i] && !wentGrounded)
				{
					feetGrounded[i] = false;
				}
			}
		}
		
		private void PlayEffect(Transform parent, LayerMask layer)
		{
			for(int i = 0; i < effectMappings.Length; ++i)
			{
				// The first mapping whose mask contains the layer wins, and later matches are
				// skipped.
				if((effectMappings[i].layermask &layer) != 0)
				{
					AudioManager.Play(effectMappings[i].soundEffect, parent);
					GameObject vfx = GameObjectPool.Instantiate(effectMappings[i].particleEffect, parent);
					vfx.transform.localPosition = Vector3.zero;
					break;
				}
			}
		}
		
		private void OnDrawGizmos()
		{
			if (debugDraw && feetGrounded != null)
			{
				for (int i = 0; i < feet.Count; ++i)
				{
					Color defaultColor = Gizmos.color;

					if (!feetGrounded[i])
					{
						Gizmos.color = new Color(1f, 0f, 0f, 0.5f);
					}
					else if (feetGrounded[i])
					{
						Gizmos.color = new Color(0f, 1f, 0f, 0.5f);
					}

					Gizmos.DrawSphere(feet[i].position, 0.25f);

					Gizmos.color = defaultColor;
				}
			}
		}
		
	}
}
