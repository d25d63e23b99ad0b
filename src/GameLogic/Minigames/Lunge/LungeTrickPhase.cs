using System;

namespace HorseHotel.GameLogic.Minigames.Lunge
{
	/// <summary>
	/// The part of a lunge round a trick belongs to; a round draws its tricks for the beginning,
	/// the middle and the end separately.
	/// </summary>
	[Flags]
	public enum LungeTrickPhase
	{
		Beginning	= 1 << 0,
		Middle		= 1 << 1,
		End			= 1 << 2
	}
}
