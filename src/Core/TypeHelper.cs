/*
 * Parses text into numbers and dates after trimming it, treating null as empty. When parsing
 * fails, the given default is returned.
 */
using System.Globalization;

namespace Ralvovo.Core
{
    /// <summary>
    /// Converts strings and objects to values, with a default where they do not parse.
    /// </summary>
    public static class TypeHelper
    {
        public static int StringToInt(string s, int defaultValue = 0) => int.TryParse((s ?? "").Trim(), out var v) ? v : defaultValue;

        public static long StringToLong(string s, long defaultValue) => long.TryParse((s ?? "").Trim(), out var v) ? v : defaultValue;

        public static long StringToLong(string s) => StringToLong(s, 0);

        /// <summary>
        /// Decimals use the invariant culture with thousands separators allowed, so "1,234.5" reads
        /// as 1234.5. Int, long and date parsing use the current culture.
        /// </summary>
        public static decimal StringToDecimal(string s, decimal defaultValue = 0) => decimal.TryParse((s ?? "").Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out var v) ? v : defaultValue;

        public static DateTime StringToDateTime(string s, DateTime defaultValue) => DateTime.TryParse((s ?? "").Trim(), out var v) ? v : defaultValue;

        /// <summary>
        /// Without a default, a date that does not parse becomes the current local time.
        /// </summary>
        public static DateTime StringToDateTime(string s) => StringToDateTime(s, DateTime.Now);

        public static DateTime ObjectToDateTime(object o) => StringToDateTime(o?.ToString());

        public static decimal ObjectToDecimal(string s) => StringToDecimal(s);
    }
}
