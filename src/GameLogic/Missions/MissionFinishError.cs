/*
 * Flags FinishMission returns; with None, the reward is paid and the mission removed.
 */
using System;

namespace HorseHotel.GameLogic.Missions
{
	[Flags]
	public enum MissionFinishError
	{
		None			= 0,
		AlreadyFinished	= 1 << 0,
		NotFinished		= 1 << 1,
	}
}
