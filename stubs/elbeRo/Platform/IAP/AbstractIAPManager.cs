// Replacement for the maker's framework (elbeRo): the in-app purchase manager over the billing stand-in.
using System;
using System.Collections.Generic;
using elbeRo.Singleton;
using UnityEngine;

namespace elbeRo.Platform.IAP
{
	public abstract class AbstractIAPManager<T> : MonoBehaviourSingleton<T> where T : MonoBehaviour
	{
		private bool isConnected;
		private readonly HashSet<string> inventory = new HashSet<string>();

		protected string lastTransactionId = string.Empty;

		// success, sku, restored
		public event Action<bool, string, bool> OnPurchaseFinished;
		public event Action OnPurchaseRestoreFinishedEvent;
		public event Action<string> OnPurchaseRestoreFailedEvent;

		public bool IsConnected
		{
			get { return isConnected; }
		}

		// Whether TryConnect shows its progress.
		public bool ShowConnectingDialogs { get; set; } = true;

		protected override void OnAwake()
		{
			base.OnAwake();
			Billing.OnPurchasePaid += HandlePurchasePaid;
			bool show = ShowConnectingDialogs;
			ShowConnectingDialogs = false;
			TryConnect();
			ShowConnectingDialogs = show;
		}

		protected override void OnDestroy()
		{
			Billing.OnPurchasePaid -= HandlePurchasePaid;
			base.OnDestroy();
		}

		public void TryConnect()
		{
			if (isConnected) return;

			if (ShowConnectingDialogs) ShowProgress("IAP.Connecting.Title", "IAP.Connecting.Message");
			isConnected = Billing.Connect();
			if (ShowConnectingDialogs) HideProgress();
		}

		public bool TryGetIAPData(string sku, out IAPData data)
		{
			data = null;
			if (!isConnected || Array.IndexOf(GetArrayOfItemSkus(), sku) < 0) return false;

			data = Billing.GetProduct(sku);
			return true;
		}

		public bool TryGetIAPData(string sku, out string title, out string description, out string price)
		{
			IAPData data;
			bool found = TryGetIAPData(sku, out data);
			title = found ? data.title : string.Empty;
			description = found ? data.description : string.Empty;
			price = found ? data.price : string.Empty;
			return found;
		}

		public void PurchaseItem(string sku)
		{
			if (!isConnected)
			{
				if (OnPurchaseFinished != null) OnPurchaseFinished(false, sku, false);
				return;
			}

			ShowProgress("IAP.Purchase.Title", "IAP.Purchase.Message");
			bool paid = Billing.Purchase(sku);
			HideProgress();
			// A paid purchase arrives through HandlePurchasePaid.
			if (!paid && OnPurchaseFinished != null) OnPurchaseFinished(false, sku, false);
		}

		public bool HasPurchased(string sku)
		{
			return inventory.Contains(sku);
		}

		public void AddItemToInventory(string sku)
		{
			inventory.Add(sku);
		}

		public void RestoreTransactions()
		{
			if (!isConnected)
			{
				if (OnPurchaseRestoreFailedEvent != null) OnPurchaseRestoreFailedEvent("Not connected");
				return;
			}

			foreach (string sku in Billing.Restore())
			{
				inventory.Add(sku);
				OnPurchased(sku, true);
				if (OnPurchaseFinished != null) OnPurchaseFinished(true, sku, true);
			}
			if (OnPurchaseRestoreFinishedEvent != null) OnPurchaseRestoreFinishedEvent();
		}

		private void HandlePurchasePaid(string sku, string transactionId)
		{
			if (Array.IndexOf(GetArrayOfItemSkus(), sku) < 0) return;

			lastTransactionId = transactionId;
			inventory.Add(sku);
			OnPurchased(sku, false);
			if (OnPurchaseFinished != null) OnPurchaseFinished(true, sku, false);
		}

		// Grants a paid or restored item.
		protected virtual void OnPurchased(string sku, bool restored = false)
		{
		}

		protected virtual void ShowProgress(string title, string message)
		{
		}

		protected virtual void HideProgress()
		{
		}

		// The skus of the products the game sells.
		protected virtual string[] GetArrayOfItemSkus()
		{
			return new string[0];
		}
	}
}
