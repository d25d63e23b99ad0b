// Replacement for the maker's framework (elbeRo): cloud save (local only here), player settings read at run time, quality level choice.
using System;
using UnityEngine;

namespace elbeRo.Platform
{
	/// <summary>There is no cloud account here: saves stay in the local PlayerPrefs, and the cloud holds nothing.</summary>
	public static class CloudSave
	{
		/// <summary>Deletes the cloud copy; with no cloud there is nothing to delete.</summary>
		public static void DeleteAll()
		{
		}
	}

	/// <summary>
	/// Build settings read at run time from the asset Resources/RuntimePlayerSettings
	/// ({"bundleIdentifier": "...", "bundleVersion": "...", "entries": [{"key": "...", "value": "..."}]});
	/// without the asset, the identifier and version are empty and Get gives the default.
	/// </summary>
	public sealed class RuntimePlayerSettings : ScriptableObject
	{
		[Serializable]
		public class Entry
		{
			public string key;
			public string value;
		}

		[SerializeField] private string bundleIdentifier = string.Empty;
		[SerializeField] private string bundleVersion = string.Empty;
		[SerializeField] private Entry[] entries = new Entry[0];

		private static RuntimePlayerSettings loaded;
		private static bool triedLoading;

		static RuntimePlayerSettings()
		{
			EngineLoop.Resetting += () =>
			{
				loaded = null;
				triedLoading = false;
			};
		}

		private static RuntimePlayerSettings Settings
		{
			get
			{
				if (!triedLoading)
				{
					triedLoading = true;
					loaded = Resources.Load<RuntimePlayerSettings>("RuntimePlayerSettings");
				}
				return loaded;
			}
		}

		public static string BundleIdentifier
		{
			get { return Settings ? Settings.bundleIdentifier : string.Empty; }
		}

		public static string BundleVersion
		{
			get { return Settings ? Settings.bundleVersion : string.Empty; }
		}

		public static string Get(string key, string defaultValue)
		{
			RuntimePlayerSettings settings = Settings;
			if (settings && settings.entries != null)
			{
				for (int i = 0; i < settings.entries.Length; i++)
				{
					Entry entry = settings.entries[i];
					if (entry != null && entry.key == key) return entry.value;
				}
			}
			return defaultValue;
		}
	}

	public static class RuntimeQualitySettings
	{
		/// <summary>Picks the quality level from the device memory: the lowest below 1 GB, the middle below 2 GB, else the highest.</summary>
		public static void AutoChooseQualityLevel()
		{
			int count = QualitySettings.names.Length;
			if (count == 0) return;

			int memory = SystemInfo.systemMemorySize;
			int level;
			if (memory < 1024) level = 0;
			else if (memory < 2048) level = (count - 1) / 2;
			else level = count - 1;

			QualitySettings.SetQualityLevel(level, true);
		}
	}
}
