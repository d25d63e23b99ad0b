namespace HorseHotel.Camera
{
	using System;

	/// <summary>
	/// What the camera controller applies on its own each frame; everything is the default.
	/// </summary>
	[Flags]
	public enum CameraStateFlag
	{
		ClampCameraBounds	= 1 << 0,
		everything			= ~0
	}
}
