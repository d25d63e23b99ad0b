// Stand-in for the Unity engine: Application, Screen and PlayerPrefs (kept in a file under persistentDataPath).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16
	}

	public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

	public sealed class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		public static event LogCallback logMessageReceived;

		static string dataPath = "./save";

		// Set by the host (--data DIR); PlayerPrefs and the game's saves live here.
		public static string persistentDataPath
		{
			get { return dataPath; }
			// Unity's persistentDataPath is read-only; here the host may set it, and doing so
			// drops the cached PlayerPrefs so they are read again from the new folder.
			set
			{
				dataPath = value;
				PlayerPrefs.Clear();
			}
		}

		public static bool isEditor { get { return false; } }
		public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; } }
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

		// The URLs the game asked to open, oldest first.
		public static readonly List<string> OpenedURLs = new List<string>();

		/// <summary>
		/// Unity opens the URL outside the game, in a browser or other app; this stub only records
		/// and logs it.
		/// </summary>
		public static void OpenURL(string url)
		{
			OpenedURLs.Add(url);
			Debug.Log("OpenURL: " + url);
		}

		internal static void RaiseLog(string message, string stackTrace, LogType type)
		{
			logMessageReceived?.Invoke(message, stackTrace, type);
		}

		internal static void Reset()
		{
			OpenedURLs.Clear();
			internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			platform = RuntimePlatform.Android;
		}
	}

	public sealed class Screen
	{
		/// <summary>
		/// Unity's Screen width and height are read-only; here they can be set and start from fixed
		/// values.
		/// </summary>
		public static int width { get; set; } = 1080;
		public static int height { get; set; } = 1920;
	}

	public sealed class PlayerPrefs
	{
		static Dictionary<string, object> values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (File.Exists(FilePath))
				{
					Dictionary<string, object> stored = JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(FilePath),
						new JsonSerializerSettings { DateParseHandling = DateParseHandling.None });
					foreach (KeyValuePair<string, object> pair in stored)
						values[pair.Key] = pair.Value is long l ? (object)(int)l : pair.Value is double d ? (object)(float)d : pair.Value;
				}
				return values;
			}
		}

		// Drops what is in memory; the file is read again on the next use.
		internal static void Clear() { values = null; }

		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value; }

		public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue) { return Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); }
		public static void DeleteAll() { Values.Clear(); }

		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values, Formatting.Indented));
		}
	}
}
