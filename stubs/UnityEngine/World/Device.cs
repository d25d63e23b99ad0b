// Stand-in for the Unity engine: the device (this machine's values) and the quality levels.
using System;

namespace UnityEngine
{
	public static class SystemInfo
	{
		// Megabytes of memory of this machine.
		public static int systemMemorySize
		{
			get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024L * 1024L)); }
		}
	}

	public static class QualitySettings
	{
		// The engine's default levels; the game picks one of them by index.
		static readonly string[] levels = { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" };
		const int DefaultLevel = 2;
		static int current = DefaultLevel;

		static QualitySettings()
		{
			EngineLoop.Resetting += () => current = DefaultLevel;
		}

		public static string[] names { get { return (string[])levels.Clone(); } }

		public static int GetQualityLevel() { return current; }

		public static void SetQualityLevel(int index) { SetQualityLevel(index, true); }

		public static void SetQualityLevel(int index, bool applyExpensiveChanges)
		{
			current = Mathf.Clamp(index, 0, levels.Length - 1);
		}
	}
}
