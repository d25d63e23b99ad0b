using System.Collections.Generic;
using elbeRo.AssetVerifier.Attributes;
using elbeRo.Database;
using UnityEngine;

namespace HorseHotel.Platform.IAP
{
	/// <summary>
	/// IAP Item Database.
	/// </summary>
	public sealed class IAPItemDatabase : AbstractGenericObjectDatabase<IAPItemSettings>
	{
		#region Serialized Properties
		/// <summary>
		/// Ordered list of items.
		/// </summary>
		[SerializeField] [HideInInspector] [VerifyContiguous]
		private List<IAPItemSettings> orderedItems = new List<IAPItemSettings>();
		#endregion

		#region Public Methods
		/// <summary>
		/// Get IAP item settings by sku.
		/// </summary>
		/// <returns>The IAP item by sku.</returns>
		/// <param name="sku">Sku.</param>
		public static IAPItemSettings GetIAPItemBySku(string sku)
		{
			// The result of the lookup is not checked, so a missing or differently typed database
			// ends in a null reference below.
			AbstractGenericObjectDatabase<IAPItemSettings> database;

			RuntimeDatabaseManager.TryGetDatabase(out database);

			IAPItemDatabase db = database as IAPItemDatabase;

			// Returns the first item whose platform sku matches, or null when none does; callers
			// must handle null.
			IAPItemSettings item = db.FindFirst(delegate(IAPItemSettings item1)
			{
				return item1.Sku == sku;
			});

			return item;
		}

		/// <summary>
		/// Gets the array of item skus defined in the database.
		/// </summary>
		/// <returns>The array of item skus.</returns>
		public static string[] GetArrayOfItemSkus()
		{
			AbstractGenericObjectDatabase<IAPItemSettings> database = null;
			RuntimeDatabaseManager.TryGetDatabase(out database);
			// Skus follow the asset order of the database, not the orderedItems list used by
			// GetArrayOfItems.
			string[] skus = new string[database.GetAssetCount()];

			for (int i = 0; i < skus.Length; i++) skus[i] = (database.GetAssetAt(i) as IAPItemSettings).Sku;

			return skus;
		}

		/// <summary>
		/// Gets the array of items that are defined in the database.
		/// </summary>
		/// <returns>The array of IAP items.</returns>
		public static IAPItemSettings[] GetArrayOfItems()
		{
			AbstractGenericObjectDatabase<IAPItemSettings> database;
			RuntimeDatabaseManager.TryGetDatabase(out database);
			IAPItemDatabase db = database as IAPItemDatabase;

			// Returns a copy, so callers can reorder or drop entries without touching the
			// serialized list.
			return db.orderedItems.ToArray();
		}
		#endregion
	}
}
