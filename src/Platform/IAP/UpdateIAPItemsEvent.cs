using elbeRo.EventSystems.Events;

namespace HorseHotel.Platform.IAP
{
	/// <summary>
	/// Sent when the purchase state of the IAP items changed, so the shop refreshes them.
	/// </summary>
	public sealed class UpdateIAPItemsEvent : GameEvent
	{
	}
}
