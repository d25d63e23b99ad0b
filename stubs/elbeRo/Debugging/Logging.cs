// Replacement for the maker's framework (elbeRo): the engine's log messages passed on to the game.
using UnityEngine;

namespace elbeRo.Debugging.Logging
{
	/// <summary>OnLogCallback(message, stackTrace, type) is raised for every message the engine logs.</summary>
	public static class LogCallback
	{
		public delegate void LogHandler(string message, string stackTrace, LogType type);

		private static event LogHandler onLogCallback;

		static LogCallback()
		{
			// A new start is a new process: the last one's handlers go.
			EngineLoop.Resetting += () =>
			{
				if (onLogCallback != null) Application.logMessageReceived -= Forward;
				onLogCallback = null;
			};
		}

		public static event LogHandler OnLogCallback
		{
			add
			{
				if (onLogCallback == null) Application.logMessageReceived += Forward;
				onLogCallback += value;
			}
			remove
			{
				onLogCallback -= value;
				if (onLogCallback == null) Application.logMessageReceived -= Forward;
			}
		}

		private static void Forward(string message, string stackTrace, LogType type)
		{
			LogHandler handler = onLogCallback;
			if (handler != null) handler(message, stackTrace, type);
		}
	}
}
