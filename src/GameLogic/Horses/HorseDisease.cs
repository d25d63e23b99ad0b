namespace HorseHotel.GameLogic.Horses
{
	using System;

	/// <summary>
	/// Flags: mission settings mask the diseases a new horse may have, (HorseDisease)(-1) means any.
	/// </summary>
	[Flags]
	public enum HorseDisease
	{
		Healthy		= 1 << 0,
		Cold		= 1 << 1,
		Injury		= 1 << 2,
	}
}
