using System.Net;
using Xunit;

namespace Ralvovo.Web.Tests
{
    /// <summary>
    /// The public site: account pages, home pages, courses and site content.
    /// </summary>
    public class SiteTests
    {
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
            Assert.Contains("你已经是本系统的注册用户", await client.GetStringAsync("/Account/Register"));

            var logout = await client.GetAsync("/Account/Logout");
            Assert.Equal("/", logout.Headers.Location.ToString());
            Assert.Contains("name=\"confirmPwd\"", await client.GetStringAsync("/Account/Register"));
        }

        [Fact]
        public async Task Ajax_registration_reports_success_and_the_account_exists()
        {
            var reply = await TestSite.NewClient().PostJson("/Account/RegisterByMoblie", ("regtype", "3"), ("accountName", "siteuser2"), ("password", "pass1234"), ("confirmPwd", "pass1234"));
            Assert.Equal("注册成功", (string)reply["msg"]);
            Assert.NotNull(Services.Sys_Users.GetByName("siteuser2"));
        }

        [Fact]
        public async Task Wrong_password_is_counted_until_the_ip_is_locked()
        {
            var client = TestSite.NewClient();
            client.DefaultRequestHeaders.Add("X-Test-IP", "10.0.12.1");
            for (int i = 0; i < 5; i++)
                Assert.Equal("密码不正确", (string)(await client.PostJson("/Account/Login", ("accountName", "admin"), ("password", "wrong-pass")))["msg"]);
            Assert.Contains("您已经输入错误5次密码", await client.GetStringAsync("/Account/Login"));
        }

        [Fact]
        public async Task Login_and_register_refuse_a_harmless_mistake()
        {
            var login = await TestSite.NewClient().PostJson("/Account/Login", ("accountName", ""), ("password", "pass1234"));
            Assert.Equal(100002, (int)login["statusCode"]);
            Assert.Equal("账户名不能为空", (string)login["msg"]);

            var reg = await TestSite.NewClient().PostJson("/Account/Register", ("accountName", "siteuser3"), ("password", "pass1234"), ("confirmPwd", "pass9999"));
            Assert.Equal(100002043, (int)reg["statusCode"]);
            Assert.Equal("两次输入的密码不一样", (string)reg["msg"]);
        }
    }
}
