using System.Net;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.AspNetCore.Hosting.Server;
using Newtonsoft.Json.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ralvovo.Web.Tests
{
    /// <summary>
    /// The one site all tests run against: a fresh database file and a copy of the config files in a temp folder.
    /// A request may name its client IP in the X-Test-IP header.
    /// </summary>
    public class SiteFactory : WebApplicationFactory<Program>
    {
        public string Dir { get; } = Path.Combine(Path.GetTempPath(), "ralvovo-test-" + Guid.NewGuid().ToString("N"));

        protected override void ConfigureWebHost(IWebHostBuilder builder)
        {
            string config = Path.Combine(Dir, "config");
            Directory.CreateDirectory(config);
            foreach (var file in Directory.GetFiles(Path.Combine(FindSrc(), "App_Data", "config")))
                File.Copy(file, Path.Combine(config, Path.GetFileName(file)));
            builder.UseSetting("ConnectionStrings:Default", "Data Source=" + Path.Combine(Dir, "test.db"));
            builder.UseSetting("ConfigDir", config);
            builder.ConfigureServices(services => services.AddSingleton<IStartupFilter, TestIpFilter>());
        }

        public static string FindSrc()
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!Directory.Exists(Path.Combine(dir.FullName, "src", "App_Data"))) dir = dir.Parent;
            return Path.Combine(dir.FullName, "src");
        }

        private class TestIpFilter : IStartupFilter
        {
            public Action<IApplicationBuilder> Configure(Action<IApplicationBuilder> next) => app =>
            {
                app.Use((context, nextMiddleware) =>
                {
                    var ip = context.Request.Headers["X-Test-IP"].ToString();
                    context.Connection.RemoteIpAddress = IPAddress.Parse(ip == "" ? "127.0.0.1" : ip);
                    return nextMiddleware(context);
                });
                next(app);
            };
        }
    }

    public static class TestSite
    {
        public static readonly SiteFactory Factory = new SiteFactory();

        public static HttpClient NewClient() => Factory.CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false, HandleCookies = true });

        public static async Task<string> Post(this HttpClient client, string url, params (string key, string value)[] form)
        {
            var request = new HttpRequestMessage(HttpMethod.Post, url) { Content = new FormUrlEncodedContent(form.Select(f => new KeyValuePair<string, string>(f.key, f.value))) };
            request.Headers.Add("X-Requested-With", "XMLHttpRequest");
            var response = await client.SendAsync(request);
            return await response.Content.ReadAsStringAsync();
        }

        public static async Task<JObject> PostJson(this HttpClient client, string url, params (string key, string value)[] form) => JObject.Parse(await client.Post(url, form));

        /// <summary>
        /// A client signed in through the admin login page as the seeded super administrator; without the
        /// anti-forgery token it posts as a page of another site would.
        /// </summary>
        public static async Task<HttpClient> AdminClient(bool antiforgery = true)
        {
            var client = NewClient();
            var reply = await client.PostJson("/admin/account/login", ("accountName", "admin"), ("password", "admin123"));
            Assert.Equal("success", (string)reply["state"]);
            return antiforgery ? await client.WithAntiforgery() : client;
        }

        /// <summary>
        /// Sends the anti-forgery token of the admin layout with every request, as admin.js does.
        /// </summary>
        public static async Task<HttpClient> WithAntiforgery(this HttpClient client)
        {
            var page = await client.GetStringAsync("/admin/home/index");
            client.DefaultRequestHeaders.Add("RequestVerificationToken", System.Text.RegularExpressions.Regex.Match(page, "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]+)\"").Groups[1].Value);
            return client;
        }
    }
}
