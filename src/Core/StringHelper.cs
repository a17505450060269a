/*
 * Splits separated text into strings or ints, dropping empty entries.
 */
namespace Ralvovo.Core
{
    public static class StringHelper
    {
        public static string[] SplitString(string s, string separator = ",")
        {
            if (string.IsNullOrEmpty(s)) return new string[0];
            return s.Split(new[] { separator }, StringSplitOptions.RemoveEmptyEntries);
        }

        public static int[] StringToIntArray(string s, string separator = ",")
        {
            if (string.IsNullOrEmpty(s)) return new int[0];
            // Text without the separator is read one character at a time, keeping only digits, so
            // "1a23" gives [1,2,3].
            if (!s.Contains(separator)) return s.Select(c => c - '0').Where(x => x >= 0 && x <= 9).ToArray();
            // Items that are not whole numbers become 0.
            return SplitString(s, separator).Select(x => TypeHelper.StringToInt(x)).ToArray();
        }
    }
}
