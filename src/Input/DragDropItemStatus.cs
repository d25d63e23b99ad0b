namespace HorseHotel.Input
{
	/// <summary>
	/// The look of a 2D drag-drop item: Active can be dragged, Finished shows a tick, Disabled a
	/// cross, Upcoming is faded until its turn.
	/// </summary>
	public enum DragDropItemStatus
	{
		Active,
		Finished,
		Disabled,
		Upcoming
	}
}
