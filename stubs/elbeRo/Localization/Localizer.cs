// Replacement for the maker's framework (elbeRo): localized strings from the string tables in Resources/Localization.
using System;
using System.Collections.Generic;
using elbeRo.General;
using UnityEngine;

namespace elbeRo.Localization
{
	/// <summary>
	/// One language's strings. Data: Resources/Localization/&lt;Language&gt;.json =
	/// {"$type": "elbeRo.Localization.StringTable", "language": "English", "strings": [{"key": "Stable.Food", "value": "..."}, ...]}.
	/// </summary>
	public sealed class StringTable : ScriptableObject
	{
		[Serializable]
		public class Entry
		{
			public string key;
			public string value;
		}

		public string language;
		public Entry[] strings = new Entry[0];
	}

	/// <summary>
	/// Looks loca ids up in the current language's table, then in English, else gives the id itself.
	/// Changing CurrentLanguage sends OnLocalize() to the behaviours of every active object.
	/// </summary>
	public static class Localizer
	{
		public const string ResourcesFolder = "Localization";
		public const string DefaultLanguage = "English";

		private static Dictionary<string, Dictionary<string, string>> tables;
		private static string[] languages;
		private static string currentLanguage;

		static Localizer()
		{
			EngineLoop.Resetting += () =>
			{
				tables = null;
				languages = null;
				currentLanguage = null;
			};
		}

		private static void Load()
		{
			if (tables != null) return;

			tables = new Dictionary<string, Dictionary<string, string>>();
			List<string> names = new List<string>();

			StringTable[] found = Resources.LoadAll<StringTable>(ResourcesFolder);
			for (int i = 0; i < found.Length; i++)
			{
				StringTable table = found[i];
				if (!table) continue;

				string language = string.IsNullOrEmpty(table.language) ? table.name : table.language;
				Dictionary<string, string> strings;
				if (!tables.TryGetValue(language, out strings))
				{
					strings = new Dictionary<string, string>();
					tables.Add(language, strings);
					names.Add(language);
				}
				if (table.strings == null) continue;
				for (int j = 0; j < table.strings.Length; j++)
				{
					StringTable.Entry entry = table.strings[j];
					if (entry != null && entry.key != null) strings[entry.key] = entry.value ?? string.Empty;
				}
			}

			languages = names.ToArray();
			if (currentLanguage == null)
			{
				currentLanguage = tables.ContainsKey(DefaultLanguage) || languages.Length == 0 ? DefaultLanguage : languages[0];
			}
		}

		/// <summary>The languages that have a string table.</summary>
		public static string[] Languages
		{
			get
			{
				Load();
				return languages;
			}
		}

		/// <summary>A language without a string table is refused (the current one stays).</summary>
		public static string CurrentLanguage
		{
			get
			{
				Load();
				return currentLanguage;
			}
			set
			{
				Load();
				if (value == currentLanguage) return;
				if (value == null || !tables.ContainsKey(value))
				{
					Debug.LogWarning("Localizer: no string table for language " + value);
					return;
				}

				currentLanguage = value;

				GameObject[] objects = UnityEngine.Object.FindObjectsOfType<GameObject>();
				for (int i = 0; i < objects.Length; i++)
				{
					if (objects[i] && !objects[i].transform.parent)
					{
						MessageUtility.Broadcast(objects[i], "OnLocalize");
					}
				}
			}
		}

		public static bool ContainsLocaID(string locaId)
		{
			string text;
			return TryGet(locaId, out text);
		}

		/// <summary>The string for the id, formatted with args when some are given; the id itself when no table has it.</summary>
		public static string Get(string locaId, params object[] args)
		{
			string text;
			if (!TryGet(locaId, out text))
			{
				return locaId;
			}
			if (args != null && args.Length > 0)
			{
				return string.Format(text, args);
			}
			return text;
		}

		/// <summary>A random id among those starting with prefix (e.g. "Horse.Name.Male" finds "Horse.Name.Male.3"); the prefix when none does.</summary>
		public static string GetRandomLocaID(string prefix)
		{
			Load();

			Dictionary<string, string> strings;
			if (!tables.TryGetValue(currentLanguage, out strings) && !tables.TryGetValue(DefaultLanguage, out strings))
			{
				return prefix;
			}

			List<string> candidates = new List<string>();
			foreach (string key in strings.Keys)
			{
				if (key.StartsWith(prefix, StringComparison.Ordinal)) candidates.Add(key);
			}
			return candidates.Count > 0 ? candidates[UnityEngine.Random.Range(0, candidates.Count)] : prefix;
		}

		private static bool TryGet(string locaId, out string text)
		{
			Load();
			text = null;
			if (string.IsNullOrEmpty(locaId)) return false;

			Dictionary<string, string> strings;
			if (tables.TryGetValue(currentLanguage, out strings) && strings.TryGetValue(locaId, out text)) return true;
			if (tables.TryGetValue(DefaultLanguage, out strings) && strings.TryGetValue(locaId, out text)) return true;
			return false;
		}
	}
}
