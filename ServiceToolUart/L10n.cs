/*
 * Maps the stored language preference to a CultureInfo and fetches localized strings from the
 * application's resources. Reading the preference falls back to "en" if it throws. If the culture
 * constructor rejects the full tag, one retry drops the last hyphen segment (for example "xx-YY"
 * becomes "xx"). That retry has no guard, so its exception reaches the caller. SetLocale pins that
 * culture on the generated Resources class, while Localize builds a new ResourceManager on every
 * call.
 */
using System.Globalization;
using System.Reflection;
using System.Resources;

namespace ServiceToolUart
{
    internal class L10n
    {
        public static string Locale()
        {
            try
            {
                return Preference.Language;
            }
            catch
            {
                return "en";
            }
        }

        public static void SetLocale()
        {
            var locale = Locale();
            CultureInfo culture;
            try
            {
                culture = new CultureInfo(locale);
            }
            catch
            {
                culture = new CultureInfo(locale.Remove(locale.LastIndexOf("-")));
            }
            ServiceToolUart.Properties.Resources.Culture = culture;

        }

        public static string Localize(string key)
        {
                return Localize(key, key);
        }

        public static string Localize(string key, string comment)
        {
            var locale = Locale();
            var assembly = typeof(L10n).GetTypeInfo().Assembly;
            var rm = new ResourceManager("ServiceToolUart.Properties.Resources",assembly);

            CultureInfo culture;
            try
            {
                culture = new CultureInfo(locale);
            }
            catch
            {
                culture = new CultureInfo(locale.Remove(locale.LastIndexOf("-")));
            }

            // GetString returns null when the key exists neither in the chosen culture nor in the
            // neutral resources.
            return rm?.GetString(key, culture);
        }
    }
}
