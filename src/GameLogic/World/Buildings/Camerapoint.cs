/*
 * Camera viewpoint that turns each frame, in edit mode too, to face its target plus an offset, and
 * exposes a field of view limited to 1–179 in the inspector.
 */
namespace HorseHotel.GameLogic.World.Buildings
{
	using elbeRo.General;
	using UnityEngine;

	[System.Serializable]
	[AddComponentMenu("HorseHotel/GameLogic/World/Buildings/Camerapoint")]
	[ExecuteInEditMode]
	public sealed class Camerapoint : CachedMonoBehaviour
	{
		[SerializeField]
		private Transform target = null;

		[SerializeField]
		private Vector3 targetOffset = Vector3.zero;

		[SerializeField]
		[Range(1, 179)]
		private float fieldOfView = 60;

		public float FieldOfView
		{
			get
			{
				return fieldOfView;
			}
		}

		protected override void OnEnable()
		{
			base.OnEnable();
		}

		private void OnDisable()
		{
		}

		private void Update()
		{
			if (target)
			{
				// For example, at the origin with target (0,0,10) and offset (0,2,0), it looks at
				// (0,2,10).
				cachedTransform.rotation = Quaternion.LookRotation(target.position + targetOffset - cachedTransform.position);
			}
		}
	}
}
