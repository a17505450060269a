using System.Text.RegularExpressions;

namespace Ralvovo.Core
{
    public static class SqlFilterHelper
    {
        private static readonly Regex Keywords = new Regex(@"\b(and|or|exec|execute|insert|select|delete|update|drop|alter|create|truncate|declare|union|master|xp_cmdshell)\b|--|;|'|/\*|\*/", RegexOptions.IgnoreCase);

        /// <summary>
        /// The text without SQL keywords, comment marks, quotes and semicolons.
        /// </summary>
        public static string FilterSqlKeyWord(string s) => string.IsNullOrEmpty(s) ? "" : Keywords.Replace(s, "");
    }
}
