// Stand-in for the Facebook SDK (Facebook.Unity): initializes at once, counts app activations; sends nothing.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
	public static class FB
	{
		private static bool hooked;

		public static bool IsInitialized { get; private set; }

		public static int ActivateAppCount { get; private set; }

		public static void Init(Action onInitComplete)
		{
			if (!hooked)
			{
				hooked = true;
				EngineLoop.Resetting += Reset;
			}
			IsInitialized = true;
			if (onInitComplete != null)
			{
				onInitComplete();
			}
		}

		public static void ActivateApp()
		{
			ActivateAppCount++;
		}

		/// <summary>
		/// Empty in this stub; the Facebook SDK sends the purchase as an app event.
		/// </summary>
		public static void LogPurchase(float logPurchase, string currency, Dictionary<string, object> parameters)
		{
		}

		private static void Reset()
		{
			IsInitialized = false;
			ActivateAppCount = 0;
			EngineLoop.Resetting -= Reset;
			hooked = false;
		}
	}
}
