namespace HorseHotel.Camera
{
	using System;
	using UnityEngine;

	/// <summary>
	/// A camera pose in world space, kept to return the camera there later.
	/// </summary>
	[Serializable]
	public struct CameraState
	{
		public Vector3 position;
		public Quaternion rotation;

		public CameraState(Vector3 position, Quaternion rotation)
		{
			this.position = position;
			this.rotation = rotation;
		}
	}
}
