/*
 * Drives the admin sign-in through clients from TestSite: anonymous redirects, empty fields, wrong
 * passwords up to the lock, bans, members without rights, the shell with its sign-out and the
 * online counts of the run info page. Tests that add members write fixed uids (900, 901) straight
 * into sys_users.
 */
using System.Net;
using Xunit;

namespace Ralvovo.Web.Tests
{
    public class AdminAccountTests
    {
        [Fact]
        public async Task Anonymous_admin_page_redirects_to_login()
        {
            var response = await TestSite.NewClient().GetAsync("/admin/home/index");
            Assert.Equal(HttpStatusCode.Redirect, response.StatusCode);
            // returnUrl carries the requested path escaped, with %2F for each slash.
            Assert.Equal("/admin/account/login?returnUrl=%2Fadmin%2Fhome%2Findex", response.Headers.Location.ToString());
            var login = await TestSite.NewClient().GetStringAsync("/admin/account/login");
            Assert.Contains("name=\"accountName\"", login);
        }

        [Fact]
        public async Task Wrong_password_lists_the_error_and_counts_until_the_ip_is_locked()
        {
            var client = TestSite.NewClient();
            client.DefaultRequestHeaders.Add("X-Test-IP", "10.0.0.7");
            for (int i = 0; i < 5; i++)
            {
                var reply = await client.PostJson("/admin/account/login", ("accountName", "admin"), ("password", "wrong-pass"));
                Assert.Equal("error", (string)reply["state"]);
                Assert.Equal("密码不正确", (string)reply["content"][0]["msg"]);
            }
            // After the five failures, the same client's login page shows the notice of five wrong
            // passwords.
            var locked = await client.GetStringAsync("/admin/account/login");
            Assert.Contains("您已经输入错误5次密码", locked);
        }

        [Fact]
        public async Task Empty_fields_are_each_refused()
        {
            var reply = await TestSite.NewClient().PostJson("/admin/account/login", ("accountName", ""), ("password", ""));
            // One entry per empty field, accountName before password.
            Assert.Equal(new[] { "accountName", "password" }, reply["content"].Select(x => (string)x["key"]));

            // Login by email and mobile only: a plain user name matches no lookup and is refused.
            var config = Core.ConfigHelper.GetSystemConfigInfo();
            // The config object is shared, so the finally puts LoginType back even if the post
            // throws.
            string loginType = config.LoginType;
            config.LoginType = "23";
            try { reply = await TestSite.NewClient().PostJson("/admin/account/login", ("accountName", "admin"), ("password", "admin123")); }
            finally { config.LoginType = loginType; }
            Assert.Equal("账户名不存在", (string)reply["content"][0]["msg"]);
        }

        [Fact]
        public async Task Admin_signs_in_sees_the_shell_and_signs_out()
        {
            var client = await TestSite.AdminClient();
            var shell = await client.GetStringAsync("/admin");
            Assert.Contains("运行信息", shell);
            Assert.Contains("/admin/home/shopruninfo", shell);

            var logout = await client.GetAsync("/admin/account/logout");
            // Sign-out redirects to the login page, compared lower-case, and /admin then redirects
            // again.
            Assert.Equal("/admin/account/login", logout.Headers.Location.ToString().ToLower());
            Assert.Equal(HttpStatusCode.Redirect, (await client.GetAsync("/admin")).StatusCode);
        }

        [Fact]
        public async Task Run_info_counts_the_online_visitors()
        {
            // An anonymous visit first, so at least one visitor is online besides the signed-in
            // admin.
            await TestSite.NewClient().GetAsync("/admin/account/login");
            var client = await TestSite.AdminClient();
            var page = await client.GetStringAsync("/admin/home/shopruninfo");
            var counts = System.Text.RegularExpressions.Regex.Matches(page, @"<th>在线(人数|会员|游客)</th><td>(\d+)</td>").Select(m => int.Parse(m.Groups[2].Value)).ToArray();
            Assert.Equal(3, counts.Length);
            Assert.True(counts[1] >= 1 && counts[2] >= 1);
            // The total is members plus visitors: 1 member and 2 visitors must read 3.
            Assert.Equal(counts[0], counts[1] + counts[2]);
        }

        [Fact]
        public async Task Banned_member_is_refused_until_the_ban_ends()
        {
            // Uid 900 with userrid 1 is banned until a day from now; its password is made with
            // CreateUserPassword and salt s.
            Factory.DbHelper.Execute("insert into sys_users(uid,username,password,salt,userrid,admingid,liftbantime) values(900,'banned1',@p0,'s',1,0,@p1)",
                Services.Sys_Users.CreateUserPassword("secret1", "s"), DateTime.Now.AddDays(1));
            var refused = await TestSite.NewClient().PostJson("/admin/account/login", ("accountName", "banned1"), ("password", "secret1"));
            Assert.Equal("您的账号当前被锁定,不能访问", (string)refused["content"][0]["msg"]);

            // Moving liftbantime a day back ends the ban, and the same login then succeeds.
            Factory.DbHelper.Execute("update sys_users set liftbantime=@p0 where uid=900", DateTime.Now.AddDays(-1));
            var passed = await TestSite.NewClient().PostJson("/admin/account/login", ("accountName", "banned1"), ("password", "secret1"));
            Assert.Equal("success", (string)passed["state"]);
            // The login after the ban leaves the member's userrid no longer 1.
            Assert.NotEqual(1, Services.Sys_Users.GetByUid(900).userrid);
        }

        [Fact]
        public async Task Member_without_rights_is_refused_admin_pages()
        {
            // admingid 0; the reply to the sign-in isn't checked, only that /admin/home/main then
            // answers with the no-rights text.
            Factory.DbHelper.Execute("insert into sys_users(uid,username,password,salt,admingid) values(901,'member1',@p0,'s',0)", Services.Sys_Users.CreateUserPassword("secret1", "s"));
            var client = TestSite.NewClient();
            await client.PostJson("/admin/account/login", ("accountName", "member1"), ("password", "secret1"));
            Assert.Contains("没有权限", await client.GetStringAsync("/admin/home/main"));
        }
    }
}
