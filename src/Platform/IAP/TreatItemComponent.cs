using HorseHotel.GameLogic.Items;
using HorseHotel.GameLogic.Player;
using UnityEngine;

namespace HorseHotel.Platform.IAP
{
	[AddComponentMenu("Treat Item")]
	/// <summary>
	/// Treat item component.
	/// </summary>
	public sealed class TreatItemComponent : AbstractIAPItemComponent
	{
		#region Serialized Properties
		/// <summary>
		/// The treat item that is granted by this purchase.
		/// </summary>
		[SerializeField]
		private ItemSettings treatItem;
		#endregion

		#region Overriden Methods
		/// <summary>
		/// Called when this item was purchased.
		/// </summary>
		public override void OnPurchased(bool restored)
		{
		
			// A new record is added on every call, restores included, so one purchase repeated
			// through a restore adds the treat again.
			LocalPlayer.Instance.AddItem(new ItemRecord(this.treatItem));
		}
		#endregion
	}
}
