using System.Net;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc.Rendering;

namespace Ralvovo.Web.Framework
{
    /// <summary>
    /// The labelled inputs of the admin site forms: one line of markup each.
    /// </summary>
    public static class SiteFormHelper
    {
        private static string Text(object value) => value is DateTime d ? d.ToString("yyyy-MM-dd HH:mm:ss") : WebUtility.HtmlEncode(value?.ToString() ?? "");

        /// <summary>
        /// A labelled input (type text, number, file, textarea …); a hidden input has no label.
        /// </summary>
        public static IHtmlContent Field(this IHtmlHelper html, string name, string label, object value = null, string type = "text")
        {
            if (type == "hidden") return new HtmlString($"<input type=\"hidden\" name=\"{name}\" value=\"{Text(value)}\" />");
            string input = type == "textarea" ? $"<textarea name=\"{name}\" rows=\"4\" cols=\"60\">{Text(value)}</textarea>"
                : type == "file" ? $"<input type=\"file\" name=\"{name}\" />"
                : $"<input type=\"{type}\" name=\"{name}\" value=\"{Text(value)}\" />";
            return new HtmlString($"<label><span>{label}</span>{input}</label>");
        }

        /// <summary>
        /// A labelled select of (value, text) options with the option of the given value selected.
        /// </summary>
        public static IHtmlContent Select(this IHtmlHelper html, string name, string label, IEnumerable<(object value, string text)> options, object selected)
        {
            string items = string.Concat(options.Select(o => $"<option value=\"{Text(o.value)}\"{(Text(o.value) == Text(selected) ? " selected" : "")}>{WebUtility.HtmlEncode(o.text)}</option>"));
            return new HtmlString($"<label><span>{label}</span><select name=\"{name}\">{items}</select></label>");
        }
    }
}
