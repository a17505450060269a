/*
 * Drives the public site over HTTP, covering account pages, sign-up, login, password recovery,
 * courses, comments, the guestbook and site content pages. Where a test needs rows the admin
 * screens do not make, it writes them with Factory.DbHelper under ids chosen for that test. It
 * reads results back from JSON replies, page text or the database. Mail and SMS delivery are
 * caught by a small local SMTP loop and an HttpListener. For each of these, the test points the
 * site's config at a loopback port and sets the old value back afterwards.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Ralvovo.Web.Tests
{
    /// <summary>
    /// The public site: account pages, home pages, courses and site content.
    /// </summary>
    public class SiteTests
    {
        /// <summary>
        /// Registers a user name with a fixed password and logs in on the same client. The returned
        /// client then makes later requests as that user, and the name must not have been
        /// registered before.
        /// </summary>
        private static async Task<HttpClient> RegisterAndLogin(string name)
        {
            var client = TestSite.NewClient();
            var reg = await client.PostJson("/Account/Register", ("accountName", name), ("password", "pass1234"), ("confirmPwd", "pass1234"));
            Assert.Equal("注册成功", (string)reg["msg"]);
            var login = await client.PostJson("/Account/Login", ("accountName", name), ("password", "pass1234"));
            Assert.Equal(100000, (int)login["statusCode"]);
            return client;
        }

        [Fact]
        public async Task Register_by_username_then_log_in_and_out()
        {
            Assert.Contains("name=\"accountName\"", await TestSite.NewClient().GetStringAsync("/Account/Register"));
            var client = await RegisterAndLogin("siteuser1");
            // Once logged in, the register page shows a notice that the visitor is already
            // registered, in place of the form.
            Assert.Contains("你已经是本系统的注册用户", await client.GetStringAsync("/Account/Register"));

            var logout = await client.GetAsync("/Account/Logout");
            // Logout answers with a redirect whose Location header is the site root.
            Assert.Equal("/", logout.Headers.Location.ToString());
            // After logout the same client sees the registration form again, so the login state is
            // gone.
            Assert.Contains("name=\"confirmPwd\"", await client.GetStringAsync("/Account/Register"));
        }

        [Fact]
        public async Task Ajax_registration_reports_success_and_the_account_exists()
        {
            // Regtype 3 with a plain account name succeeds, and the new user can be found by name
            // through Sys_Users.
            var reply = await TestSite.NewClient().PostJson("/Account/RegisterByMoblie", ("regtype", "3"), ("accountName", "siteuser2"), ("password", "pass1234"), ("confirmPwd", "pass1234"));
            Assert.Equal("注册成功", (string)reply["msg"]);
            Assert.NotNull(Services.Sys_Users.GetByName("siteuser2"));
            // A type outside 0-3, or email while the shop's RegType allows user names only, registers nobody.
            foreach (var (type, url) in new[] { ("4", "/Account/RegisterByMail"), ("1", "/Account/RegisterByMoblie") })
                Assert.Equal("系统目前已经关闭此注册方式!", (string)(await TestSite.NewClient().PostJson(url, ("regtype", type), ("accountName", "siteuser2"), ("email", "siteuser2@example.com"), ("password", "pass1234"), ("confirmPwd", "pass1234")))["msg"]);
        }

        [Fact]
        public async Task Wrong_password_is_counted_until_the_ip_is_locked()
        {
            var client = TestSite.NewClient();
            // Each request from this client carries a fixed X-Test-IP header value, and the lock
            // checked here is tied to that value.
            client.DefaultRequestHeaders.Add("X-Test-IP", "10.0.12.1");
            // Each of the five wrong attempts still gets the wrong-password message. The notice
            // about five wrong passwords is looked for only afterwards, on the login page.
            for (int i = 0; i < 5; i++)
                Assert.Equal("密码不正确", (string)(await client.PostJson("/Account/Login", ("accountName", "admin"), ("password", "wrong-pass")))["msg"]);
            Assert.Contains("您已经输入错误5次密码", await client.GetStringAsync("/Account/Login"));
        }

        [Fact]
        public async Task Login_and_register_refuse_a_harmless_mistake()
        {
            // An empty account name fails with statusCode 100002 and its own message.
            var login = await TestSite.NewClient().PostJson("/Account/Login", ("accountName", ""), ("password", "pass1234"));
            Assert.Equal(100002, (int)login["statusCode"]);
            Assert.Equal("账户名不能为空", (string)login["msg"]);

            var reg = await TestSite.NewClient().PostJson("/Account/Register", ("accountName", "siteuser3"), ("password", "pass1234"), ("confirmPwd", "pass9999"));
            // Mismatched passwords give their own statusCode, 100002043, which differs from the
            // empty-name code above.
            Assert.Equal(100002043, (int)reg["statusCode"]);
            Assert.Equal("两次输入的密码不一样", (string)reg["msg"]);
        }

        /// <summary>
        /// A one-mail SMTP server on the listener: answers every command and returns the message text.
        /// </summary>
        private static async Task<string> CatchOneMail(TcpListener listener)
        {
            // Accepts one connection and keeps the stream open until the client sends QUIT or
            // closes it.
            using var client = await listener.AcceptTcpClientAsync();
            using var stream = client.GetStream();
            var reader = new StreamReader(stream);
            // SMTP lines end in CRLF, and AutoFlush sends each reply as soon as it is written, so
            // the client never waits on buffered replies.
            var writer = new StreamWriter(stream) { AutoFlush = true, NewLine = "\r\n" };
            // The server greets first, before the client sends anything.
            await writer.WriteLineAsync("220 test");
            var data = new StringBuilder();
            bool inData = false;
            string line;
            while ((line = await reader.ReadLineAsync()) != null)
            {
                // Inside DATA, a line holding only "." ends the message. Any other line there is
                // kept as message text.
                if (inData && line == ".") { inData = false; await writer.WriteLineAsync("250 ok"); }
                else if (inData) data.AppendLine(line);
                else if (line.StartsWith("DATA")) { inData = true; await writer.WriteLineAsync("354 go"); }
                else if (line.StartsWith("QUIT")) { await writer.WriteLineAsync("221 bye"); break; }
                else await writer.WriteLineAsync("250 ok");
            }
            string text = data.ToString();
            // The first blank line splits the mail headers from the body.
            int body = text.IndexOf("\n\n");
            // If the text mentions base64, the part after the blank line is decoded as UTF-8.
            // Otherwise the raw text, headers included, is returned.
            return text.Contains("base64") ? Encoding.UTF8.GetString(Convert.FromBase64String(text.Substring(body).Trim())) : text;
        }

        [Fact]
        public async Task Password_is_recovered_by_mail_and_the_link_works_once()
        {
            var client = TestSite.NewClient();
            // The user is inserted directly, with a password hash made by CreateUserPassword from
            // a known password and salt, so the old password is a real one.
            Factory.DbHelper.Execute("insert into sys_users(uid,username,email,password,salt,userrid) values(1201,'findpwd1','findpwd1@example.com',@p0,'s',3)", Services.Sys_Users.CreateUserPassword("oldpass1", "s"));
            var found = await client.PostJson("/Account/FindPwd", ("accountName", "findpwd1"));
            // FindPwd answers with the URL of the page where the user picks a recovery method, and
            // that URL holds the uid.
            Assert.Equal("/Account/SelectFindPwdType?uid=1201", (string)found["content"]);
            Assert.Contains("通过邮箱找回", await client.GetStringAsync((string)found["content"]));

            // Port 0 lets the system pick a free loopback port for the fake mail server.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var email = Core.ConfigHelper.GetEmailConfigInfo();
            int port = email.Port;
            // The port on the returned mail config is changed so the site's mail goes to the
            // listener. The old port is kept so it can be set back.
            email.Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            // CatchOneMail starts before the send request, so a connection is already being waited
            // for when the site connects.
            var mail = CatchOneMail(listener);
            Assert.Equal("success", (string)(await client.PostJson("/Account/SendFindPwdEmail?uid=1201"))["state"]);
            // The reset link is cut out of the caught mail text, from its path up to the first
            // whitespace.
            string link = Regex.Match(await mail, @"/Account/ResetPwd\?v=\S+").Value;
            listener.Stop();
            email.Port = port;

            Assert.Contains("name=\"confirmPwd\"", await client.GetStringAsync(link));
            Assert.Equal("success", (string)(await client.PostJson(link, ("password", "newpass1"), ("confirmPwd", "newpass1")))["state"]);
            Assert.Equal(100000, (int)(await client.PostJson("/Account/Login", ("accountName", "findpwd1"), ("password", "newpass1")))["statusCode"]);
            // A fresh client opening the same link after a successful reset gets the
            // invalid-or-expired message, so each link works once.
            Assert.Contains("链接无效或已过期", await TestSite.NewClient().GetStringAsync(link));
        }

        [Fact]
        public async Task Course_added_by_admin_is_listed_and_its_study_page_opens()
        {
            var admin = await TestSite.AdminClient();
            // Post is used here, not PostJson, so the reply is not parsed. The course id is then
            // read from the table by its name.
            await admin.Post("/admin/school/school_courseAdd", ("sn", "PS12"), ("name", "公开课12"), ("industrys", "制造业"));
            long courseId = Convert.ToInt64(Factory.DbHelper.Scalar("select id from school_course where name='公开课12'"));
            await admin.Post("/admin/school/school_coursesectionAdd", ("courseid", courseId.ToString()), ("chapterid", "1201"), ("name", "第一节12"));

            var visitor = TestSite.NewClient();
            Assert.Contains("公开课12", await visitor.GetStringAsync("/School/CourseList?keyword=" + Uri.EscapeDataString("课12")));
            // With buystate=2 in the query, the same keyword no longer lists the course.
            Assert.DoesNotContain("公开课12", await visitor.GetStringAsync("/School/CourseList?buystate=2&keyword=" + Uri.EscapeDataString("课12")));
            Assert.Contains("第一节12", await visitor.GetStringAsync("/School/CourseInfo/" + courseId));
            // The single CourseInfo visit above leaves viewtimes at 1 on the section. Scalar
            // returns it as a long, hence 1L.
            Assert.Equal(1L, Factory.DbHelper.Scalar("select viewtimes from school_coursesection where courseid=@p0", courseId));
            Assert.Contains("公开课12", await visitor.GetStringAsync("/"));
        }

        [Fact]
        public async Task Comment_is_posted_when_signed_in_and_refused_when_not()
        {
            // Without a login, the comment post is refused with the please-log-in message.
            var refused = await TestSite.NewClient().PostJson("/School/CourseInfo/5", ("pageAction", "subcomment"), ("courseid", "5"), ("chapterid", "1207"), ("contents", "好课"));
            Assert.Equal("请先登录", (string)refused["msg"]);

            var client = await RegisterAndLogin("siteuser4");
            var posted = await client.PostJson("/School/CourseInfo/5", ("pageAction", "subcomment"), ("courseid", "5"), ("chapterid", "1207"), ("contents", "好课12"));
            Assert.Equal("评论成功", (string)posted["msg"]);
            // The comment page for chapter 1207 is read by a client that is not logged in, and it
            // holds exactly the one comment just posted.
            var page = await TestSite.NewClient().PostJson("/School/CourseInfo/5?pageIndex=1", ("pageAction", "getcommentpage"), ("chapterid", "1207"));
            Assert.Equal(1, (int)page["count"]);
            Assert.Equal("好课12", (string)page["data"][0]["contents"]);
            // The nickname returned with the posted comment equals the one shown in the listing.
            Assert.Equal((string)posted["data"]["nickname"], (string)page["data"][0]["nickname"]);
        }

        [Fact]
        public async Task Guestbook_message_is_stored()
        {
            var client = TestSite.NewClient();
            Assert.Contains("name=\"contents\"", await client.GetStringAsync("/Site/Message"));
            var reply = await client.PostJson("/Site/Message", ("title", "留言12"), ("userName", "访客"), ("email", "v@example.com"), ("phone", "13900001212"), ("contents", "你好"));
            Assert.Equal(100000, (int)reply["statusCode"]);
            // A new guestbook message is stored with islook 0.
            Assert.Equal("你好", Factory.DbHelper.Scalar("select contents from site_message where title='留言12' and islook=0"));
        }

        [Fact]
        public async Task Site_content_lists_page_by_their_type_and_open_their_articles()
        {
            var client = TestSite.NewClient();
            // Nine news rows of type 1209 get ids 120901 to 120909. They all share one AddTime.
            for (int i = 1; i <= 9; i++)
                Factory.DbHelper.Execute("insert into site_news(NewsId,NewsTypeId,IsShow,AddTime,Title,Body) values(@p0,1209,1,'2026-01-01 00:00:00',@p1,'正文12')", 120900 + i, "新闻12-" + i);
            string list = await client.GetStringAsync("/Site/NewList?type=1209");
            // The first page shows eight of the nine titles, so the list pages at eight per page
            // and a link to page 2 appears.
            Assert.Equal(8, Regex.Matches(list, "新闻12-").Count);
            // The page-2 link is matched in its HTML-encoded form, with &amp; between the
            // parameters.
            Assert.Contains("/Site/NewList?type=1209&amp;page=2", list);
            // Item 1 is on the second page. The trailing "<" makes the match end where the title
            // text ends.
            Assert.Contains("新闻12-1<", await client.GetStringAsync("/Site/NewList?type=1209&page=2"));
            Assert.Contains("正文12", await client.GetStringAsync("/Site/NewInfo/120901"));

            Factory.DbHelper.Execute("insert into site_download(name,islock,type_id) values('开放下载12',0,1212),('锁定下载12',1,1212)");
            string downloads = await client.GetStringAsync("/Site/DownloadList?type=1212");
            Assert.Contains("开放下载12", downloads);
            // Downloads with islock 1 are left out of the list.
            Assert.DoesNotContain("锁定下载12", downloads);

            Factory.DbHelper.Execute("insert into site_info(id,code,title,description,levelcode) values(1212,'1212','支持12','说明12',2)");
            // InfoList, Info and InfoGet reach the same site_info row, by code or by id.
            Assert.Contains("/Site/Info/1212", await client.GetStringAsync("/Site/InfoList?code=1212"));
            Assert.Contains("说明12", await client.GetStringAsync("/Site/Info/1212"));
            Assert.Contains("说明12", await client.GetStringAsync("/Site/InfoGet?code=1212"));
        }

        [Fact]
        public async Task Find_password_and_login_check_the_captcha_the_image_stored()
        {
            var config = Core.ConfigHelper.GetSystemConfigInfo();
            string pages = config.VerifyPages;
            // Requires the captcha on the find-password and login pages for this test only. The
            // old value is set back in finally.
            config.VerifyPages = "account/findpwd,account/login";
            try
            {
                // Cookies are switched off and a fixed session cookie is sent by hand, so the
                // session key is known and its stored captcha can be read directly.
                var client = TestSite.Factory.CreateClient(new Microsoft.AspNetCore.Mvc.Testing.WebApplicationFactoryClientOptions { HandleCookies = false });
                client.DefaultRequestHeaders.Add("Cookie", "ralvovo_sid=captcha12");
                await client.GetAsync("/api/tool/verifyimage");
                // Loading the verify image stores the captcha under that session key, and the test
                // reads the expected code from there.
                string code = Core.Sessions.GetValueString("captcha12", "verifyImageValue");
                var wrong = await client.PostJson("/Account/FindPwd", ("accountName", "admin"), ("verifyCode", code + "x"));
                // A FindPwd failure puts its messages in an array under content.
                Assert.Equal("验证码不正确", (string)wrong["content"][0]["msg"]);
                // The upper-cased code is accepted on both pages, so the check ignores case.
                Assert.Equal("success", (string)(await client.PostJson("/Account/FindPwd", ("accountName", "admin"), ("verifyCode", code.ToUpper())))["state"]);
                Assert.Equal("验证码不正确", (string)(await client.PostJson("/Account/Login", ("accountName", "admin"), ("password", "admin123"), ("verifyCode", code + "x")))["msg"]);
                Assert.Equal(100000, (int)(await client.PostJson("/Account/Login", ("accountName", "admin"), ("password", "admin123"), ("verifyCode", code.ToUpper())))["statusCode"]);
            }
            finally
            {
                config.VerifyPages = pages;
            }
        }

        [Fact]
        public async Task Mobile_code_sent_for_one_account_opens_only_its_reset_page()
        {
            var client = TestSite.NewClient();
            Factory.DbHelper.Execute("insert into sys_users(uid,username,mobile,password,salt,userrid) values(1202,'findpwd2','13700001202','x','s',3),(1203,'findpwd3','13700001203','x','s',3)");
            // A TcpListener on port 0 gets a free port and is stopped at once, so the HttpListener
            // can bind the same port as a fake SMS gateway.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            using var gateway = new HttpListener();
            gateway.Prefixes.Add("http://127.0.0.1:" + port + "/");
            gateway.Start();
            // The SMS URL is pointed at the gateway and set back in finally.
            var sms = Core.ConfigHelper.XmlConfigGet<Model.SmsConfigInfo>(Core.ConfigHelper.sms);
            string url = sms.Url;
            sms.Url = "http://127.0.0.1:" + port + "/sms";
            try
            {
                // The send is started but not awaited, so the test can serve the gateway request
                // the site makes while the call is still running.
                var sent = client.PostJson("/Account/SendFindPwdMobile?uid=1202");
                var context = await gateway.GetContextAsync();
                string body = WebUtility.UrlDecode(await new StreamReader(context.Request.InputStream).ReadToEndAsync());
                // The gateway answers with a JSON body holding code 0, and only then does the
                // awaited send return its state.
                await context.Response.OutputStream.WriteAsync(Encoding.UTF8.GetBytes("{\"code\":0}"));
                context.Response.Close();
                Assert.Equal("success", (string)(await sent)["state"]);
                Assert.Contains("mobile=13700001202", body);
                // The six-digit code is the first run of six digits after content= in the
                // URL-decoded form body.
                string code = Regex.Match(body, @"content=\D*(\d{6})").Groups[1].Value;

                // The code sent for uid 1202 is refused for uid 1203, so each code works only for
                // the account it was sent to.
                Assert.Equal("wrongmobilecode", (string)(await client.PostJson("/Account/VerifyFindPwdMobile?uid=1203", ("mobileCode", code)))["state"]);
                var verified = await client.PostJson("/Account/VerifyFindPwdMobile?uid=1202", ("mobileCode", code));
                Assert.Contains("name=\"confirmPwd\"", await client.GetStringAsync((string)verified["content"]));
            }
            finally
            {
                sms.Url = url;
            }
        }
    }
}
