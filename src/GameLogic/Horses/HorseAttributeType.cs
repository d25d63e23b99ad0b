namespace HorseHotel.GameLogic.Horses
{
	using System;

	/// <summary>
	/// Flags: each member is one attribute of a horse, and a mask may name several of them. There
	/// is no zero or combined member, because the records look up one attribute per member.
	/// </summary>
	[Flags]
	public enum HorseAttributeType
	{
		Health		= 1 << 0,
		Trust		= 1 << 1,
		Agility		= 1 << 2,
		Strength	= 1 << 3,
		Care		= 1 << 4,
		Energy		= 1 << 5,
	}
}
