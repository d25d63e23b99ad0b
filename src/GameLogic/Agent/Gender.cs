using System;

namespace HorseHotel.GameLogic.Agent
{
	/// <summary>
	/// Flags, so settings can mask several genders; (Gender)(-1) means any. The member name is part
	/// of the localization ids (Horse.Name.Male, Horse.Name.Female).
	/// </summary>
	[Flags]
	public enum Gender
	{
		Male	= 1 << 0,
		Female	= 1 << 1,
	}
}
