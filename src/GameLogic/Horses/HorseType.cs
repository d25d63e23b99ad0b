namespace HorseHotel.GameLogic.Horses
{
	using System;

	/// <summary>
	/// Flags: missions and goals mask the breeds they accept, (HorseType)(-1) means any.
	/// </summary>
	[Flags]
	public enum HorseType
	{
		Quarter		= 1 << 0,
		Arabian		= 1 << 1,
		Unicorn		= 1 << 2,
	}
}
