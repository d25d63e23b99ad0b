/*
 * Formats an integer as a credit amount for a culture, taking the culture name from the localized
 * 'CultureInfo' entry when none is passed.
 */
using elbeRo.Localization;
using UnityEngine;

namespace HorseHotel.Extensions
{
    public static class IntExtension
    {
		public static string ToCredits(this int i, string cultureString = null)
        {
			cultureString = cultureString ?? Localizer.Get("CultureInfo");

			return elbeRo.Extensions.IntExtension.IntToStringCulture(i, cultureString);
		}

    }
}
