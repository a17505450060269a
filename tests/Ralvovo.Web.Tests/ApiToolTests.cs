/*
 * Calls Api/Tool, Api/UploadFile and Api/Doge as an HTTP client and checks both the replies and
 * their side effects. The calls are county lookup, the captcha that lets the admin login pass,
 * uploads served back under /upload/, merging of chunks, SMS sending, signing of the upload token,
 * and scan codes. Outside hosts are Listener instances on loopback ports. Tests that need them
 * assign new values to properties of the config objects that ConfigHelper returns, and put the old
 * values back in finally blocks.
 */
using System.Net;
using System.Net.Http.Headers;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Ralvovo.Core;
using Ralvovo.Model;
using Xunit;

namespace Ralvovo.Web.Tests
{
    /// <summary>
    /// Api/Tool, Api/UploadFile and Api/Doge as a client calls them; the outside hosts are listeners the tests start.
    /// </summary>
    public class ApiToolTests
    {
        [Fact]
        public async Task County_list_gives_the_counties_of_a_seeded_city()
        {
            var reply = JObject.Parse(await TestSite.NewClient().GetStringAsync("/api/tool/countylist?cityId=440300"));
            Assert.Equal("success", (string)reply["state"]);
            // The counties are compared as "id:name" strings in the order the reply gives them.
            Assert.Equal(new[] { "440304:福田区", "440305:南山区" }, reply["content"].Select(x => x["id"] + ":" + x["name"]));
        }

        [Fact]
        public async Task Captcha_is_a_png_whose_value_lets_the_admin_login_pass()
        {
            // The client's sid cookie is set by hand, so that the test can read the value stored under it.
            string sid = Guid.NewGuid().ToString("N");
            // Cookie handling is off so the test can pick the sid and then read the captcha value
            // stored under it.
            var client = TestSite.Factory.CreateClient(new Microsoft.AspNetCore.Mvc.Testing.WebApplicationFactoryClientOptions { HandleCookies = false });
            client.DefaultRequestHeaders.Add("Cookie", "ralvovo_sid=" + sid);
            client.DefaultRequestHeaders.Add("X-Test-IP", "127.0.14.1");
            var config = ConfigHelper.GetSystemConfigInfo();
            // Listing the login route in VerifyPages makes the login require a captcha. The old
            // value is put back in finally even when an assertion fails.
            string verifyPages = config.VerifyPages;
            config.VerifyPages = "admin/account/login";
            try
            {
                string code = await Captcha(client, sid);
                // A wrong code is refused, and the message sits in the first entry of content.
                var refused = await client.PostJson("/admin/account/login", ("accountName", "admin"), ("password", "admin123"), ("verifyCode", code + "x"));
                Assert.Equal("验证码不正确", (string)refused["content"][0]["msg"]);

                // A new captcha is fetched before the second attempt, so the code is not reused
                // across two logins.
                code = await Captcha(client, sid);
                // The code sent in upper case still passes, so the comparison ignores case.
                var reply = await client.PostJson("/admin/account/login", ("accountName", "admin"), ("password", "admin123"), ("verifyCode", code.ToUpper()));
                Assert.Equal("success", (string)reply["state"]);
            }
            finally
            {
                config.VerifyPages = verifyPages;
            }
        }

        // Fetches the image as the login page does; the value is read from the session store under the sid.
        private static async Task<string> Captcha(HttpClient client, string sid)
        {
            var response = await client.GetAsync("/api/tool/verifyimage");
            Assert.Equal("image/png", response.Content.Headers.ContentType.MediaType);
            // Besides the content type, the first four bytes of the body must match a fixed
            // signature.
            Assert.Equal(new byte[] { 0x89, 0x50, 0x4E, 0x47 }, (await response.Content.ReadAsByteArrayAsync()).Take(4));
            // The value comes from the session store under the hand-set sid and must be four
            // characters long.
            string code = Sessions.GetValueString(sid, "verifyImageValue");
            Assert.Equal(4, code.Length);
            return code;
        }

        [Fact]
        public async Task Upload_lands_under_upload_and_is_served_back()
        {
            var client = TestSite.NewClient();
            var form = new MultipartFormDataContent { { new ByteArrayContent(Encoding.UTF8.GetBytes("upload-14")), "files", "note.txt" } };
            var reply = JObject.Parse(await (await client.PostAsync("/api/tool/receiveupload", form)).Content.ReadAsStringAsync());
            Assert.Equal(100000, (int)reply["statusCode"]);
            string path = (string)reply["imgspath"][0]["path"];
            // The saved name is a number plus the original extension, inside /upload/temp/.
            Assert.Matches("^/upload/temp/\\d+\\.txt$", path);
            Assert.True(File.Exists(FileHelper.GetMapPath(path)));
            Assert.Equal("upload-14", await client.GetStringAsync(path));

            // The editor upload keeps a given folder inside /upload/.
            var escaped = await client.PostAsync("/api/tool/editorupload?folder=../outside23", new MultipartFormDataContent { { new ByteArrayContent(Encoding.UTF8.GetBytes("x")), "upfile", "note.txt" } });
            // A folder that climbs out with "../" is refused with 100002, and no directory is
            // created outside /upload/.
            Assert.Equal(100002, (int)JObject.Parse(await escaped.Content.ReadAsStringAsync())["statusCode"]);
            Assert.False(Directory.Exists(FileHelper.GetMapPath("/outside23")));
            var kept = await client.PostAsync("/api/tool/editorupload?folder=news23", new MultipartFormDataContent { { new ByteArrayContent(Encoding.UTF8.GetBytes("x")), "upfile", "note.txt" } });
            Assert.StartsWith("/upload/news23/", (string)JObject.Parse(await kept.Content.ReadAsStringAsync())["url"]);
        }

        [Fact]
        public async Task Empty_upload_answers_please_choose_a_file()
        {
            // The form has a text part but no file part, which gets the choose-a-file reply.
            var form = new MultipartFormDataContent { { new StringContent("x"), "note" } };
            var reply = JObject.Parse(await (await TestSite.NewClient().PostAsync("/api/tool/receiveupload", form)).Content.ReadAsStringAsync());
            Assert.Equal(101001, (int)reply["statusCode"]);
            Assert.Equal("请选择文件", (string)reply["msg"]);
        }

        [Fact]
        public async Task Chunks_are_merged_into_the_whole_file()
        {
            var client = TestSite.NewClient();
            // whole is "part0;part1;...part10;", the eleven slices joined in index order.
            string guid = Guid.NewGuid().ToString("N"), whole = string.Concat(Enumerable.Range(0, 11).Select(i => "part" + i + ";"));
            // Eleven slices mean index 10 is present, so the expected text only matches if the
            // merge joins chunks in numeric order 0 to 10.
            for (int i = 0; i < 11; i++)
            {
                // A browser sends a slice as "blob": a name without an extension.
                var form = new MultipartFormDataContent { { new StringContent(guid), "guid" }, { new StringContent(i.ToString()), "chunk" }, { new ByteArrayContent(Encoding.UTF8.GetBytes("part" + i + ";")), "file", "blob" } };
                var saved = JObject.Parse(await (await client.PostAsync("/api/uploadfile/filesave", form)).Content.ReadAsStringAsync());
                // Each call saves exactly one chunk.
                Assert.Equal(1, (int)saved["filenumber"]);
            }
            var merged = await client.PostJson("/api/uploadfile/filemerge", ("guid", guid), ("fileName", guid + ".txt"));
            // The merge's msg becomes the assertion message if success is false.
            Assert.True((bool)merged["success"], (string)merged["msg"]);
            Assert.Equal(whole, await client.GetStringAsync("/upload/temp/" + guid + ".txt"));
            // After merging, the temp folder named by the guid is gone.
            Assert.False(Directory.Exists(FileHelper.GetMapPath("/upload/temp/" + guid)));
        }

        [Fact]
        public async Task Sms_code_reaches_the_gateway_and_is_then_effective()
        {
            var client = TestSite.NewClient();
            var sms = ConfigHelper.XmlConfigGet<SmsConfigInfo>(ConfigHelper.sms);
            var (url, user, password) = (sms.Url, sms.UserName, sms.Password);
            using var gateway = new Listener("{\"code\":0,\"msg\":\"ok\"}");
            (sms.Url, sms.UserName, sms.Password) = (gateway.Url + "sms", "test-user", "test-pass");
            try
            {
                // The server replaces {code} in sendtxt with the code it generates.
                var reply = await client.PostJson("/api/tool/sendsms", ("mobile", "13900001414"), ("sendtxt", "验证码{code}，十分钟内有效"));
                Assert.Equal(100000, (int)reply["statusCode"]);
                // Exactly one gateway request was made, and it was sent as a urlencoded form.
                var form = gateway.Requests.Single().Form;
                Assert.Equal(("test-user", "test-pass", "13900001414"), (form["username"], form["password"], form["mobile"]));
                // The regex takes out the six-digit code that was put in place of {code}.
                string code = Regex.Match(form["content"], @"^验证码(\d{6})，十分钟内有效$").Groups[1].Value;

                // The wrong code is "000000" unless that happens to be the real code, in which
                // case "111111" is used, so it always differs from the real one.
                Assert.False(Ralvovo.Services.Sys_Verificode.IsVerificodeEffective("13900001414", code == "000000" ? "111111" : "000000", 1001));
                Assert.True(Ralvovo.Services.Sys_Verificode.IsVerificodeEffective("13900001414", code, 1001));
            }
            finally
            {
                (sms.Url, sms.UserName, sms.Password) = (url, user, password);
            }
        }

        [Fact]
        public async Task Doge_upload_token_is_signed_and_answers_what_the_api_returned()
        {
            var client = TestSite.NewClient();
            var doge = ConfigHelper.XmlConfigGet<DogecloudConfigInfo>("dogecloud");
            var (apiUrl, ak, sk) = (doge.ApiUrl, doge.AccessKey, doge.SecretKey);
            // The canned answer nests the token under data, and the endpoint wraps the whole
            // answer under its own data key.
            using var api = new Listener("{\"code\":200,\"msg\":\"success\",\"data\":{\"token\":\"t-14\"}}");
            (doge.ApiUrl, doge.AccessKey, doge.SecretKey) = (api.Url, "ak14", "sk14");
            try
            {
                var reply = JObject.Parse(await client.GetStringAsync("/api/doge/getuploadtoken?filename=clip.mp4&videotitle=v14"));
                Assert.Equal("t-14", (string)reply["data"]["data"]["token"]);
                Assert.EndsWith(".mp4", (string)reply["filenamenew"]);
                var request = api.Requests.Single();
                // The signed text is the full request URL, including the listener's base and the
                // query.
                string signed = api.Url + "auth/upload.json?filename=" + reply["filenamenew"] + "&vn=v14";
                Assert.Equal("/auth/upload.json?filename=" + reply["filenamenew"] + "&vn=v14", request.RawUrl);
                // The header must be "TOKEN", the access key, ':' and the HMAC-SHA1 of that URL
                // with the secret key.
                Assert.Equal("TOKEN ak14:" + Dogecloud.HMACSHA1Text(signed, "sk14"), request.Authorization);
            }
            finally
            {
                (doge.ApiUrl, doge.AccessKey, doge.SecretKey) = (apiUrl, ak, sk);
            }
        }

        [Fact]
        public async Task Scan_code_of_type_1001_answers_instead_of_failing()
        {
            var client = await TestSite.AdminClient();
            // Code type 1001 gets an answer with status 100001; an unknown type gets a not-exist
            // message.
            var reply = await client.PostJson("/api/tool/scancode", ("jsonvalue", "{\"codeType\":1001}"));
            Assert.Equal(100001, (int)reply["statusCode"]);
            var unknown = await client.PostJson("/api/tool/scancode", ("jsonvalue", "{\"codeType\":7}"));
            Assert.Equal("扫码类型不存在", (string)unknown["msg"]);
        }

        /// <summary>
        /// An outside host played by the test: records each request and answers the given JSON.
        /// </summary>
        private sealed class Listener : IDisposable
        {
            /// <summary>
            /// Requests is filled from the background loop and read by the test thread, which is
            /// why additions are made under a lock.
            /// </summary>
            private readonly HttpListener _listener = new HttpListener();
            public string Url { get; }
            public List<(string RawUrl, string Authorization, Dictionary<string, string> Form)> Requests { get; } = new();

            public Listener(string answer)
            {
                // Binding to port 0 lets the system choose a free port, and the probe is stopped
                // so the HttpListener can take it.
                var probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
                probe.Stop();
                _listener.Prefixes.Add(Url);
                _listener.Start();
                _ = Task.Run(async () =>
                {
                    // Serves requests one at a time until Close stops listening.
                    while (_listener.IsListening)
                    {
                        HttpListenerContext context;
                        // GetContextAsync throws once Dispose closes the listener, which ends the
                        // loop.
                        try { context = await _listener.GetContextAsync(); } catch (Exception) { return; }
                        string body = await new StreamReader(context.Request.InputStream).ReadToEndAsync();
                        // Splits the body as urlencoded pairs at the first '=' only. A key with no
                        // '=' maps to an empty string, and a repeated key makes ToDictionary
                        // throw, which ends the loop.
                        var form = body.Split('&', StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split('=', 2))
                            .ToDictionary(p => WebUtility.UrlDecode(p[0]), p => WebUtility.UrlDecode(p.Length > 1 ? p[1] : ""));
                        lock (Requests) Requests.Add((context.Request.RawUrl, context.Request.Headers["Authorization"], form));
                        byte[] bytes = Encoding.UTF8.GetBytes(answer);
                        context.Response.ContentType = "application/json";
                        // Every request gets the same JSON answer, whatever its path.
                        await context.Response.OutputStream.WriteAsync(bytes);
                        context.Response.Close();
                    }
                });
            }

            /// <summary>
            /// Closing the listener ends the background loop through the exception in
            /// GetContextAsync.
            /// </summary>
            public void Dispose() => _listener.Close();
        }
    }
}
