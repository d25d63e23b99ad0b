// Stand-in for the Google Analytics service, in the maker's framework (elbeRo): keeps the sessions and hits it is given and sends nothing.
using System.Collections.Generic;
using UnityEngine;

namespace elbeRo.Platform.Tracking
{
	public static class GoogleAnalytics
	{
		private static readonly List<string> hits = new List<string>();

		static GoogleAnalytics()
		{
			EngineLoop.Resetting += () =>
			{
				hits.Clear();
				IsSessionStarted = false;
			};
		}

		public static bool IsSessionStarted { get; private set; }

		public static void SessionStart(string trackingId)
		{
			IsSessionStarted = true;
			hits.Add("session start");
		}

		public static void SessionEnd()
		{
			IsSessionStarted = false;
			hits.Add("session end");
		}

		public static void LogException(string description)
		{
			hits.Add("exception: " + description);
		}

		public static void LogItemHit(string name, string code, float price, string transactionId, string currencyCode)
		{
			hits.Add(string.Format("item: {0} {1} {2} {3} {4}", name, code, price, transactionId, currencyCode));
		}
	}
}
