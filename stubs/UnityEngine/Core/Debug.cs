// Stand-in for the Unity engine: Debug logging (to standard error, so standard output stays the host's).
using System;

namespace UnityEngine
{
	public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

	public sealed class Debug
	{
		static void Write(LogType type, string message, string stackTrace)
		{
			string prefix = type == LogType.Log ? "" : type + ": ";
			Console.Error.WriteLine(prefix + message);
			Application.RaiseLog(message, stackTrace ?? "", type);
		}

		public static void Log(object message) { Write(LogType.Log, Convert.ToString(message), null); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Write(LogType.Warning, Convert.ToString(message), null); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Write(LogType.Error, Convert.ToString(message), null); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception exception) { Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace); Console.Error.WriteLine(exception.StackTrace); }
		public static void LogException(Exception exception, Object context) { LogException(exception); }

		/// <summary>
		/// Draws nothing here, where Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
	}
}
