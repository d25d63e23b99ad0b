namespace HorseHotel.GameLogic.Missions
{
	/// <summary>
	/// AcceptMission answers Ok when the mission and its horse were stored. The TryAcceptMission
	/// callback answers Accepted or Denied.
	/// </summary>
	public enum MissionAcceptResult
	{
		Ok,
		Accepted,
		Denied,
	}
}
