namespace HorseHotel.GameLogic.Horses
{
	/// <summary>
	/// The parts of a horse that a minigame input can point at.
	/// </summary>
	public enum BodyPartType
	{
		Head,
		Neck,
		Back,
		Belly,
		Legs,
		Tail,
	}
}
