using System;

namespace HorseHotel.GameLogic.Owner
{
	/// <summary>
	/// Flags, so a mission's owner setup can mask several types; (OwnerType)(-1) means any.
	/// </summary>
	[Flags]
	public enum OwnerType
	{
		Family		= 1 << 0,
		Kid			= 1 << 1,
		Adult		= 1 << 2,
		Police		= 1 << 3,
		Fireman		= 1 << 4,
		Lifeguard	= 1 << 5,
		Elder		= 1 << 6,
	}
}
