/*
 * A serializable, uniquely identified placement holding a position and rotation; the
 * FormerlySerializedAs attributes let data saved under the older local field names still load into
 * these fields.
 */
namespace HorseHotel.GameLogic.World.Buildings
{
	using UnityEngine;
	using UnityEngine.Serialization;
	using elbeRo.Serialization;

	// -------------------------------------------
	[System.Serializable]
	public sealed class Spawnpoint : SerializedUnique
	{
		[SerializeField]
		[FormerlySerializedAs("localPosition")]
		public Vector3 position = new Vector3(0.0f, 0.0f, 0.0f);
		[SerializeField]
		[FormerlySerializedAs("localRotation")]
		public Quaternion rotation = Quaternion.identity;
	}
}
