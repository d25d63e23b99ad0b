using HorseHotel.GameLogic.Player;
using HorseHotel.GameLogic.World.Paddock;
using UnityEngine;

namespace HorseHotel.Platform.IAP
{
	[AddComponentMenu("Parcel Bundle")]
	/// <summary>
	/// Pacel bundle component.
	/// </summary>
	public sealed class ParcelBundleComponent : AbstractIAPItemComponent
	{
		#region Serialized Properties
		/// <summary>
		/// The parcels that are included in this bundle.
		/// </summary>
		[SerializeField]
		private ParcelSettings[] parcels;
		#endregion

		#region Overriden Methods
		/// <summary>
		/// Called when this item was purchased.
		/// </summary>
        public override void OnPurchased(bool restored)
        {
            // Unlocks every listed parcel whether or not this is a restore.
            for (int i = 0; i < parcels.Length; i++) 
                LocalPlayer.Instance.UnlockParcel(parcels[i]);
        }

		#endregion
	}
}
