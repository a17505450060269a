/*
 * Checks only the shape of text with regexes: an email address, an 11-digit mobile number whose
 * second digit is 3 to 9, a date the current culture parses, and a 15-digit or 18-character ID
 * number. Null or empty text fails every check.
 */
using System.Text.RegularExpressions;

namespace Ralvovo.Core
{
    public static class ValidateHelper
    {
        public static bool IsEmail(string s) => !string.IsNullOrEmpty(s) && Regex.IsMatch(s, @"^[\w\.\-+]+@[\w\-]+(\.[\w\-]+)+$");

        public static bool IsMobile(string s) => !string.IsNullOrEmpty(s) && Regex.IsMatch(s, @"^1[3-9]\d{9}$");

        public static bool IsDate(string s) => DateTime.TryParse(s, out _);

        public static bool IsIdCard(string s) => !string.IsNullOrEmpty(s) && Regex.IsMatch(s, @"^(\d{15}|\d{17}[\dXx])$");
    }
}
