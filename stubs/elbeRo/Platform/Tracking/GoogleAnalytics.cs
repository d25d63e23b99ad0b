// Stand-in for the Google Analytics service, in the maker's framework (elbeRo): knows whether a session runs; sends nothing.
using UnityEngine;

namespace elbeRo.Platform.Tracking
{
	public static class GoogleAnalytics
	{
		static GoogleAnalytics()
		{
			EngineLoop.Resetting += () => IsSessionStarted = false;
		}

		public static bool IsSessionStarted { get; private set; }

		public static void SessionStart(string trackingId)
		{
			IsSessionStarted = true;
		}

		public static void SessionEnd()
		{
			IsSessionStarted = false;
		}

		public static void LogException(string description)
		{
		}

		public static void LogItemHit(string name, string code, float price, string transactionId, string currencyCode)
		{
		}
	}
}
