using System.Net.Http;

namespace Ralvovo.Core
{
    /// <summary>
    /// Calls to outside hosts; the reply body as text, "" when the host could not be reached.
    /// </summary>
    public static class NetHelper
    {
        private static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };

        /// <summary>
        /// GET url (with "?data" when data is given), sending authorization as the Authorization header when given.
        /// </summary>
        public static string HttpGet(string url, string data, string authorization)
        {
            var request = new HttpRequestMessage(HttpMethod.Get, string.IsNullOrEmpty(data) ? url : url + (url.Contains('?') ? "&" : "?") + data);
            if (!string.IsNullOrEmpty(authorization)) request.Headers.TryAddWithoutValidation("Authorization", authorization);
            return Send(request);
        }

        /// <summary>
        /// POST the fields as a form to url.
        /// </summary>
        public static string HttpPost(string url, IDictionary<string, string> form)
        {
            return Send(new HttpRequestMessage(HttpMethod.Post, url) { Content = new FormUrlEncodedContent(form) });
        }

        private static string Send(HttpRequestMessage request)
        {
            try
            {
                using var response = Client.Send(request);
                using var reader = new StreamReader(response.Content.ReadAsStream());
                return reader.ReadToEnd();
            }
            catch (Exception ex) when (ex is HttpRequestException || ex is TaskCanceledException || ex is InvalidOperationException || ex is UriFormatException)
            {
                return "";
            }
        }
    }
}
