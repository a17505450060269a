namespace Ralvovo.Core
{
    public static class CommonHelper
    {
        /// <summary>
        /// Whether the value is one of the items of a list joined by the separator (case-insensitive).
        /// </summary>
        public static bool IsInArray(string value, string list, string separator = ",")
        {
            if (string.IsNullOrEmpty(value) || string.IsNullOrEmpty(list)) return false;
            return StringHelper.SplitString(list, separator).Any(x => string.Equals(x.Trim(), value, StringComparison.OrdinalIgnoreCase));
        }

        public static string IntArrayToString(IEnumerable<int> array, string separator = ",") => array == null ? "" : string.Join(separator, array);

        public static string IntArrayToString(IEnumerable<long> array, string separator = ",") => array == null ? "" : string.Join(separator, array);

        public static string StringArrayToString(IEnumerable<string> array, string separator = ",") => array == null ? "" : string.Join(separator, array);

        /// <summary>
        /// The part of an email address after the @.
        /// </summary>
        public static string GetEmailProvider(string email)
        {
            int i = (email ?? "").LastIndexOf('@');
            return i < 0 ? "" : email.Substring(i + 1).ToLower();
        }
    }
}
