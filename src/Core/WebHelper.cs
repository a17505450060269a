/*
 * Reads the current HTTP request through a static IHttpContextAccessor. It must be set at startup,
 * because every member dereferences it. Query and form values come back as text and are converted
 * by TypeHelper, so missing or malformed numbers give the caller's default. The client's address
 * comes from the connection, and the operating system and browser come from substring tests on the
 * User-Agent header.
 */
using System.Net;
using Microsoft.AspNetCore.Http;

namespace Ralvovo.Core
{
    /// <summary>
    /// Reads the current request: query, form, verb and client.
    /// </summary>
    public static class WebHelper
    {
        public static IHttpContextAccessor HttpContextAccessor { get; set; }

        /// <summary>
        /// Outside a request HttpContext is null, so any member reading Request fails there.
        /// </summary>
        private static HttpRequest Request => HttpContextAccessor.HttpContext.Request;

        public static bool IsGet() => HttpMethods.IsGet(Request.Method);

        public static bool IsPost() => HttpMethods.IsPost(Request.Method);

        /// <summary>
        /// Only requests carrying X-Requested-With: XMLHttpRequest count as Ajax.
        /// </summary>
        public static bool IsAjax() => Request.Headers["X-Requested-With"] == "XMLHttpRequest";

        public static string GetQueryString(string key) => Request.Query[key].ToString();

        public static int GetQueryInt(string key, int defaultValue = 0) => TypeHelper.StringToInt(GetQueryString(key), defaultValue);

        public static long GetQueryLong(string key, long defaultValue = 0) => TypeHelper.StringToLong(GetQueryString(key), defaultValue);

        public static string GetFormString(string key, string defaultValue = "")
        {
            // A request without form content, or a form lacking the key, gives the default without
            // reading Request.Form, which throws for non-form content types.
            if (!Request.HasFormContentType || !Request.Form.ContainsKey(key)) return defaultValue;
            return Request.Form[key].ToString();
        }

        public static int GetFormInt(string key, int defaultValue = 0) => TypeHelper.StringToInt(GetFormString(key), defaultValue);

        public static long GetFormLong(string key, long defaultValue = 0) => TypeHelper.StringToLong(GetFormString(key), defaultValue);

        public static decimal GetFormDecimal(string key, decimal defaultValue = 0) => TypeHelper.StringToDecimal(GetFormString(key), defaultValue);

        public static DateTime GetFormDateTime(string key) => GetFormDateTime(key, DateTime.Now);

        public static DateTime GetFormDateTime(string key, DateTime defaultValue) => TypeHelper.StringToDateTime(GetFormString(key), defaultValue);

        public static string GetIP() => HttpContextAccessor.HttpContext.Connection.RemoteIpAddress?.MapToIPv4().ToString() ?? "127.0.0.1";

        public static string HtmlEncode(string s) => WebUtility.HtmlEncode(s ?? "");

        public static string GetOSName()
        {
            string agent = Request.Headers.UserAgent.ToString();
            // Order matters: Android agents also contain "Linux" and iPhone agents contain "Mac
            // OS", so those names are tested first.
            if (agent.Contains("Android")) return "Android";
            if (agent.Contains("iPhone") || agent.Contains("iPad")) return "iOS";
            if (agent.Contains("Windows")) return "Windows";
            if (agent.Contains("Mac OS")) return "Mac OS";
            if (agent.Contains("Linux")) return "Linux";
            return "Other";
        }

        public static string GetBrowserName()
        {
            string agent = Request.Headers.UserAgent.ToString();
            // Edge agents also contain "Chrome" and "Safari", and Chrome agents contain "Safari",
            // so the more specific names are tested first.
            if (agent.Contains("Edg/")) return "Edge";
            if (agent.Contains("Chrome")) return "Chrome";
            if (agent.Contains("Firefox")) return "Firefox";
            if (agent.Contains("Safari")) return "Safari";
            return "Other";
        }
    }
}
