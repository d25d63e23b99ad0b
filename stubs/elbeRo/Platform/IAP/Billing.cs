// Stand-in for the store's billing service: always connected, knows the products it is given, never takes money.
// A purchase answers unpaid and a restore finds nothing; only a test's own call to CompleteTestPurchase pays for one.
using System;
using UnityEngine;

namespace elbeRo.Platform.IAP
{
	public static class Billing
	{
		private static int transactionCount;

		// Raised with the sku and the transaction id when a purchase has been paid.
		internal static event Action<string, string> OnPurchasePaid;

		static Billing()
		{
			EngineLoop.Resetting += () =>
			{
				OnPurchasePaid = null;
				transactionCount = 0;
			};
		}

		internal static bool Connect()
		{
			return true;
		}

		// The store's entry for each sku: the sku itself as title, no description, no price.
		internal static IAPData GetProduct(string sku)
		{
			return new IAPData
			{
				sku = sku,
				title = sku,
				description = string.Empty,
				price = string.Empty,
				priceValue = string.Empty,
				currencyCode = string.Empty
			};
		}

		// Whether the purchase was paid: never.
		internal static bool Purchase(string sku)
		{
			Debug.Log("Billing: purchase of " + sku + " not paid");
			return false;
		}

		// The skus bought earlier: none.
		internal static string[] Restore()
		{
			return new string[0];
		}

		// For tests only: the store reports the sku as paid.
		public static void CompleteTestPurchase(string sku)
		{
			transactionCount++;
			if (OnPurchasePaid != null) OnPurchasePaid(sku, "test-transaction-" + transactionCount);
		}
	}
}
