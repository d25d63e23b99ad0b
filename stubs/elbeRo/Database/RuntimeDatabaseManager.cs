// Replacement for the maker's framework (elbeRo): the registry of asset databases, keyed by the type of asset they hold.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace elbeRo.Database
{
	/// <summary>
	/// Holds one database per asset type. On first use it registers every database asset under Resources/Databases
	/// (any ScriptableObject deriving from AbstractGenericObjectDatabase&lt;T&gt;); Register adds one more. Dropped when the engine resets.
	/// </summary>
	public static class RuntimeDatabaseManager
	{
		public const string ResourcesFolder = "Databases";

		private static readonly Dictionary<Type, ScriptableObject> databases = new Dictionary<Type, ScriptableObject>();
		private static bool loaded;

		static RuntimeDatabaseManager()
		{
			EngineLoop.Resetting += () =>
			{
				databases.Clear();
				loaded = false;
			};
		}

		/// <summary>Registers the databases found under Resources/Databases (once).</summary>
		public static void Initialize()
		{
			if (loaded) return;
			loaded = true;

			ScriptableObject[] found = Resources.LoadAll<ScriptableObject>(ResourcesFolder);
			for (int i = 0; i < found.Length; i++)
			{
				Register(found[i]);
			}
		}

		/// <summary>Registers a database under the type of asset it holds; a later one for the same type replaces the earlier.</summary>
		public static bool Register(ScriptableObject database)
		{
			if (!database) return false;

			Type assetType = GetAssetType(database.GetType());
			if (assetType == null)
			{
				Debug.LogWarning("RuntimeDatabaseManager: not a database: " + database.name);
				return false;
			}

			databases[assetType] = database;
			return true;
		}

		public static bool TryGetDatabase<T>(out AbstractGenericObjectDatabase<T> database) where T : class, IIdAsset
		{
			Initialize();

			ScriptableObject found;
			database = databases.TryGetValue(typeof(T), out found) ? found as AbstractGenericObjectDatabase<T> : null;
			return database;
		}

		/// <summary>The asset of type T with that id, from whichever registered database holds it.</summary>
		public static bool TryGetAsset<T>(string id, out T asset) where T : class, IIdAsset
		{
			Initialize();

			asset = null;
			if (string.IsNullOrEmpty(id)) return false;

			foreach (ScriptableObject database in databases.Values)
			{
				if (!database) continue;
				foreach (object entry in (System.Collections.IEnumerable)database)
				{
					T candidate = entry as T;
					if (candidate != null && candidate.Id == id)
					{
						asset = candidate;
						return true;
					}
				}
			}
			return false;
		}

		private static Type GetAssetType(Type databaseType)
		{
			for (Type type = databaseType; type != null; type = type.BaseType)
			{
				if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(AbstractGenericObjectDatabase<>))
				{
					return type.GetGenericArguments()[0];
				}
			}
			return null;
		}
	}
}
