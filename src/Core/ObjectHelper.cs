/*
 * Converts loose values such as form fields or data cells by first turning them into text, with
 * null and DBNull becoming "", then parsing that text. The long, decimal and date conversions pass
 * the text to TypeHelper, which returns the default when parsing fails.
 */
namespace Ralvovo.Core
{
    /// <summary>
    /// Converts objects (form values, data row cells) through their text.
    /// </summary>
    public static class ObjectHelper
    {
        private static string Text(object o) => o == null || o == DBNull.Value ? "" : o.ToString();

        public static int ObjectToInt(object o, int defaultValue = 0)
        {
            string s = Text(o);
            if (int.TryParse(s, out var v)) return v;
            // Text such as "12.7" fails int parsing but passes decimal parsing, and the cast
            // truncates it to 12. Decimals outside the int range return the default.
            return decimal.TryParse(s, out var d) && d >= int.MinValue && d <= int.MaxValue ? (int)d : defaultValue;
        }

        public static long ObjectToLong(object o, long defaultValue = 0) => TypeHelper.StringToLong(Text(o), defaultValue);

        public static decimal ObjectToDecimal(object o, decimal defaultValue = 0) => TypeHelper.StringToDecimal(Text(o), defaultValue);

        public static string ObjectToString(object o) => Text(o);

        public static DateTime ObjectToDateTime(object o) => TypeHelper.StringToDateTime(Text(o));

        public static DateTime ObjectToDateTime(object o, DateTime defaultValue) => TypeHelper.StringToDateTime(Text(o), defaultValue);

        public static string IsNullStrToDefault(string s) => s ?? "";
    }
}
