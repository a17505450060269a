using System.Text.RegularExpressions;
using Ralvovo.Core;

namespace Ralvovo.Services
{
    /// <summary>
    /// The words names may not hold: the IgnoreWords setting (one a line, or comma separated), kept as one pattern.
    /// </summary>
    public static class Sys_Filterwords
    {
        private static Regex _regex;

        private static Regex Pattern => _regex ??= Build(ConfigHelper.GetSystemConfigInfo().IgnoreWords);

        private static Regex Build(string words)
        {
            var list = (words ?? "").Split(new[] { '\r', '\n', ',', '，' }, StringSplitOptions.RemoveEmptyEntries).Select(w => w.Trim()).Where(w => w != "").ToList();
            return list.Count == 0 ? null : new Regex(string.Join("|", list.Select(Regex.Escape)), RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Builds the pattern again from the saved setting.
        /// </summary>
        public static void ResetIgnoreWordsRegex() => _regex = null;

        public static bool IsContainWords(string s) => Pattern != null && !string.IsNullOrEmpty(s) && Pattern.IsMatch(s);
    }
}
