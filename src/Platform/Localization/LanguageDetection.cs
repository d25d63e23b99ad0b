/*
 * Reads the Android default locale when the singleton starts and switches the localizer to Hindi
 * if that locale begins with "hi". Any other locale, or a failed lookup, leaves the current
 * language unchanged.
 */
using System;
using UnityEngine;
using elbeRo;
using elbeRo.Debugging.Logging;
using elbeRo.Localization;
using elbeRo.Singleton;

namespace HorseHotel.Platform.Localization
{
	/// <summary>
	/// Language detection.
	/// </summary>
	[AddComponentMenu("HorseHotel/Platform/Localization/Detect Language")]
	public class LanguageDetection : MonoBehaviourSingleton<LanguageDetection>
	{
		#region MonoBehaviourSingleton implementation
		/// <summary>
		/// Detects the device language.
		/// </summary>
		private void Start()
		{
			string language = GetLanguage();
			Debug.Log("Found Language: " + language);

			if (language.StartsWith("hi", StringComparison.CurrentCultureIgnoreCase))
			{
				Localizer.CurrentLanguage = "Hindi";
			}
		}
		#endregion

		/// <summary>
		/// Gets the language.
		/// </summary>
		/// <returns>The language.</returns>
		public static string GetLanguage()
		{
			
			try
			{
				using (AndroidJavaClass localeClass = new AndroidJavaClass("java.util.Locale"))
				using (AndroidJavaObject defaultLocale = localeClass.CallStatic<AndroidJavaObject>("getDefault"))
				{
					// Locale.toString yields forms such as "hi_IN", which Start then matches by
					// prefix.
					return defaultLocale.Call<string>("toString");
				}
			}
			catch (Exception)
			{
				// Any exception in the Java bridge returns this marker instead, and it never
				// matches "hi" in Start.
				return "Error";
			}
		}
	}
}
