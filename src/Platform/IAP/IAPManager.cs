using System;
using HorseHotel.GameLogic.Player;
using HorseHotel.Platform;
using HorseHotel.Platform.IAP;
using elbeRo.Platform.IAP;
using UnityEngine;

namespace HorseHotel.Platform.IAP
{
	/// <summary>
	/// IAP manager.
	/// </summary>
	public sealed class IAPManager : AbstractIAPManager<IAPManager>
	{
		#region Public Events
		/// <summary>
		/// Subscribe to be notified when the progress for IAP starts.
		/// </summary>
		public event Action OnShowProgress;
		/// <summary>
		/// Subscribe to be notified when the progress for IAP ends.
		/// </summary>
		public event Action OnHideProgress;

		/// <summary>
		/// Subscribe to get notified when a transaction was made.
		/// First string is the sku.
		/// Second string is the transaction id.
		/// </summary>
		public event Action<string, string, bool> OnTransaction;
		#endregion

		#region Protected Methods
		/// <summary>
		/// Grants the item first, then logs and raises OnTransaction, so listeners see the item
		/// already marked as purchased.
		/// </summary>
		protected override void OnPurchased(string sku, bool restored = false)
		{
			IAPItemSettings item = IAPItemDatabase.GetIAPItemBySku(sku);
			// An unknown sku is skipped here, but the tracking call below still reads item.name
			// and needs a matching item.
			if (item) item.OnPurchased(restored);

			if (!restored)
			{
			    // Falls back to loading the record from storage when the local player is not yet
			    // initialized.
			    PlayerRecord record = LocalPlayer.Instance.IsInitialized ? LocalPlayer.Instance.Record : LocalPlayer.LoadRecord();

				// Restores are not logged, so only new purchases count as "IAP Bought"; a missing
				// record reports 0 days.
				Tracking.LogIAPEvent(item.name,"IAP Bought", record ? record.Days : 0);
			}

			if (OnTransaction != null)
			{
				OnTransaction(sku, lastTransactionId, restored);
			}
		}

		protected override void ShowProgress(string title, string message)
		{
			if (OnShowProgress != null) OnShowProgress();
		}

		protected override void HideProgress()
		{
			if (OnHideProgress != null) OnHideProgress();
		}

		protected override string[] GetArrayOfItemSkus()
		{
			return IAPItemDatabase.GetArrayOfItemSkus();
		}
		#endregion
	}
}
