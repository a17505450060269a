namespace Ralvovo.Core
{
    /// <summary>
    /// Text conversions written as extension calls ("…".ObjectToInt()).
    /// </summary>
    public static class StringExtensions
    {
        public static int ObjectToInt(this string s) => ObjectHelper.ObjectToInt(s);

        public static DateTime ObjectToDateTime(this string s) => ObjectHelper.ObjectToDateTime(s);
    }
}
