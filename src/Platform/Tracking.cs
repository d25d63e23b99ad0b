/*
 * Extends the Flurry-based tracking singleton with Facebook app activation, a Google Analytics
 * session tied to initialization and pause state, and static helpers that log game events to the
 * Flurry singleton. Methods marked Conditional on HORSEHOTEL_FREE are dropped, call sites
 * included, in builds without that symbol.
 */
using System;
using System.Globalization;

using System.Collections.Generic;
using Facebook.Unity;
using HorseHotel.GameLogic.Items;
using HorseHotel.GameLogic.Missions;
using HorseHotel.Platform.IAP;
using elbeRo.Debugging.Logging;
using elbeRo.Platform;
using elbeRo.Platform.IAP;
using elbeRo.Platform.Tracking;
using elbeRo.Singleton;
using UnityEngine;

namespace HorseHotel.Platform
{
	[AddComponentMenu("HorseHotel/Platform/Tracking")]
	/// <summary>
	/// Tracking.
	/// </summary>
	public class Tracking : FlurryTracking
	{
		#region Serialized Properties
		/// <summary>
		/// The id for Google Analytics.
		/// </summary>
		[SerializeField]
		private string googleAnalyticsId = string.Empty;
		#endregion

		#region MonoBehaviourSingleton implementation
		/// <summary>
		/// Called when awake.
		/// </summary>
		protected override void OnAwake ()
		{
			base.OnAwake ();
	        // Activation runs at once when the SDK is already initialized, and otherwise inside
	        // the init callback, so it always follows initialization.
	        if (FB.IsInitialized)
	        {
	            FB.ActivateApp();
	        }
	        else
	        {
	            FB.Init(() =>
	            {
	                FB.ActivateApp();

	            });
	        }
		}

		private void OnApplicationPause(bool pauseStatus)
		{
		    // Only a resume (pauseStatus false) re-activates the Facebook app, using the same
		    // init-or-activate pattern as OnAwake.
		    if (!pauseStatus)
		    {
                if (FB.IsInitialized)
                {
                    FB.ActivateApp();
                }
                else
                {
                    FB.Init(() =>
                    {
                        FB.ActivateApp();

                    });
                }
			}

			// Pausing ends the Google Analytics session and resuming starts a new one. Both
			// helpers check IsSessionStarted, so repeated pause or resume events neither
			// double-start nor double-end a session.
			if (pauseStatus)
			{
				EndGoogleAnalyticsSession();
			}
			else
			{
				StartGoogleAnalyticsSession();
			}
		}

		protected override void OnApplicationQuit ()
		{
			base.OnApplicationQuit();
			// Called directly rather than through the conditional helper, so this end runs even
			// without the symbol, guarded only by the session flag.
			if (GoogleAnalytics.IsSessionStarted) GoogleAnalytics.SessionEnd();
		}
		#endregion

		#region Overriden Methods
		protected override void OnInitialized()
		{
			base.OnInitialized();
			StartGoogleAnalyticsSession();
            RegisterEvents();
		}

		/// <summary>
		/// Teardown reverses OnInitialized: the session ends and the handlers detach before the
		/// base shuts down.
		/// </summary>
		protected override void OnShutdown()
		{
			EndGoogleAnalyticsSession();
			UnregisterEvents();
			base.OnShutdown();
		}
		#endregion

		#region Protected Methods
		/// <summary>
		/// Without the symbol, calls to this method and to UnregisterEvents are compiled out, so
		/// the IAP and log handlers below are never subscribed.
		/// </summary>
		[System.Diagnostics.Conditional("HORSEHOTEL_FREE")]
		private void RegisterEvents()
		{
			IAPManager.Instance.OnPurchaseFinished += HandlePurchaseFinishedEvent;
			IAPManager.Instance.OnTransaction += HandleTransactionEvent;
            LogCallback.OnLogCallback += HandleLogCallback;
		}

		[System.Diagnostics.Conditional("HORSEHOTEL_FREE")]
		private void UnregisterEvents()
		{
            LogCallback.OnLogCallback -= HandleLogCallback;
			IAPManager.Instance.OnPurchaseFinished -= HandlePurchaseFinishedEvent;
			IAPManager.Instance.OnTransaction -= HandleTransactionEvent;
		}

		[System.Diagnostics.Conditional("HORSEHOTEL_FREE")]
		private void StartGoogleAnalyticsSession()
		{
			if (!GoogleAnalytics.IsSessionStarted)
			{
				GoogleAnalytics.SessionStart(googleAnalyticsId);
			}
		}
		
		[System.Diagnostics.Conditional("HORSEHOTEL_FREE")]
		private void EndGoogleAnalyticsSession()
		{
			if (GoogleAnalytics.IsSessionStarted)
			{
				GoogleAnalytics.SessionEnd();
			}
		}

		/// <summary>
		/// Only exceptions are forwarded. Log messages of every other type are ignored.
		/// </summary>
		private void HandleLogCallback(string message, string stackTrace, LogType type)
		{
			if (type == LogType.Exception) LogException(message, stackTrace, type);
		}

		[System.Diagnostics.Conditional("HORSEHOTEL_FREE")]
		private void LogException(string message, string stackTrace, LogType type)
		{
			// Only the first trace line is appended: message "Boom" with trace "A.Run()\nB.Main()"
			// becomes "Boom\nA.Run()".
			if (!string.IsNullOrEmpty(stackTrace))
			{
				string[] stackLines = stackTrace.Split(new char[] { '\n' });
				if (stackLines.Length > 0)
				{
					message = message + "\n" + stackLines[0];
				}
			}

			GoogleAnalytics.LogException(message);
		}

		private void HandleTransactionEvent(string sku, string transactionId, bool restored)
		{
			LogTransaction(sku, transactionId, restored);
		}
		
		[System.Diagnostics.Conditional("HORSEHOTEL_FREE")]
		private void LogTransaction(string sku, string transactionId, bool restored)
		{
			IAPData iapData;
			// Transactions whose store data the IAP manager cannot supply are not logged.
			if (IAPManager.Instance.TryGetIAPData(sku, out iapData))
			{
				float price = 0.0f;
				// The price string is parsed with the invariant culture, so "4.99" reads as 4.99
				// on any device locale. An unparsable value leaves the price at 0, and the hit is
				// still logged.
				float.TryParse(iapData.priceValue, NumberStyles.Float, CultureInfo.InvariantCulture, out price);
				
				GoogleAnalytics.LogItemHit(sku, sku, price, transactionId, iapData.currencyCode);
			}
		}

		private void HandlePurchaseFinishedEvent(bool success, string sku, bool restored)
		{
			IAPData iapData;
			// Sent only for new purchases, not restores, while the SDK is initialized and store
			// data exists. A missing currency code or an unparsable price skips the event.
			if (FB.IsInitialized  && !restored && IAPManager.Instance.TryGetIAPData(sku, out iapData))
			{
				var items = new Dictionary<string, object>();
				items["HorseHotel_Purchase"] = sku;

				float price = 0f;
				if (!string.IsNullOrEmpty(iapData.currencyCode) && float.TryParse(iapData.priceValue, NumberStyles.Float, CultureInfo.InvariantCulture, out price))
				{
					FB.LogPurchase(
						price,
						iapData.currencyCode,
						items);
				}
			}
		}
		#endregion

        [System.Diagnostics.Conditional("HORSEHOTEL_FREE")]
        public static void LogStartscreenButtonEvent(string button)
        {
            // Static helpers reach the tracker through the FlurryTracking singleton, so callers
            // need no Tracking reference.
            MonoBehaviourSingleton<FlurryTracking>.Instance.LogEvent("Startscreen Button", new Dictionary<string, string>
            {
                {button, "Number"}
            });
        }

        [System.Diagnostics.Conditional("HORSEHOTEL_FREE")]
        public static void LogMissionStart(HorseHotel.GameLogic.Missions.MissionRecord missionRecord)
        {
            MonoBehaviourSingleton<FlurryTracking>.Instance.LogEvent("Mission Start", new Dictionary<string, string>
            {

            });
        }

        [System.Diagnostics.Conditional("HORSEHOTEL_FREE")]
        public static void LogMissionFinished(bool rewaredVideo, int happiness)
        {
            MonoBehaviourSingleton<FlurryTracking>.Instance.LogEvent("Mission End", new Dictionary<string, string>
            {
                {"Reward", rewaredVideo.ToString()},
                {"Happiness Status", happiness.ToString()}
            });
        }

        [System.Diagnostics.Conditional("HORSEHOTEL_FREE")]
        public static void LogDailySpin()
        {
            MonoBehaviourSingleton<FlurryTracking>.Instance.LogEvent("prizeWheel", new Dictionary<string, string>
            {
                {"Spin Count", "count"}
            });
        }

        [System.Diagnostics.Conditional("HORSEHOTEL_FREE")]
        public static void LogStrokeHorse()
        {
            MonoBehaviourSingleton<FlurryTracking>.Instance.LogEvent("strokeHorse", new Dictionary<string, string>
            {
                {"strokeHorse", "count"}
            });
        }

        [System.Diagnostics.Conditional("HORSEHOTEL_FREE")]
        public static void LogTreatUsed(ItemSettings treat)
        {
            MonoBehaviourSingleton<FlurryTracking>.Instance.LogEvent("feedSweets", new Dictionary<string, string>
            {
                {treat.Type.ToString(), "count"}
            });
        }

	    [System.Diagnostics.Conditional("HORSEHOTEL_FREE")]
        public static void LogIAPEvent(string sku, string action, int days)
        {
            // The event name embeds the first argument. IAPManager.OnPurchased passes the item's
            // asset name, so an item named X bought with 3 days on record logs
            // "IAP_Interaction_X", with "IAP Bought" mapped to "Level 3".
            MonoBehaviourSingleton<FlurryTracking>.Instance.LogEvent("IAP_Interaction_" + sku, new Dictionary<string, string>
            {
                {action, "Level " + days},
            });
        }
    }
}
