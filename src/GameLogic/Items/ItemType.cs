namespace HorseHotel.GameLogic.Items
{
	/// <summary>
	/// A Reference item forwards its values to the item it references.
	/// </summary>
	public enum ItemType
	{
		Default,
		Reference,
	}
}
