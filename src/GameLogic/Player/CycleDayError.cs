using System;

namespace HorseHotel.GameLogic.Player
{
	/// <summary>
	/// Flags, so one check can report every stable need at once.
	/// </summary>
	[Flags]
	public enum CycleDayError
	{
		None			= 0,
		HorseNeedsWater	= 1 << 0,
		HorseNeedsFood	= 1 << 1,
		StableIsDirty	= 1 << 2,
	}
}
