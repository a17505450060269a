/*
 * Tests the member-facing Api/Site and Api/User endpoints as HTTP clients. The clients sign in
 * through the admin login form, and the tests check the JSON replies and, through DbScalar, the
 * rows left in the SQLite test database. The cases cover refusals without sign-in, signing in with
 * a bearer token made from a session id, favourites, messages, bank accounts and withdrawals,
 * password change, profile and mobile binding, photo files, addresses, and the news, browsing,
 * activity and feedback calls. The default member is uid 600, which is why the queries filter on
 * uid=600. The password test uses apimember2, so changing that password does not break the other
 * tests' logins.
 */
using Microsoft.Data.Sqlite;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Ralvovo.Web.Tests
{
    /// <summary>
    /// Api/Site and Api/User as an HTTP client signed in as a seeded member (apimember, balance 100; apimember2).
    /// </summary>
    public class ApiSiteUserTests
    {
        // The login cookie is the same for every member; the admin login page sets it.
        private static async Task<HttpClient> Member(string name = "apimember", string password = "Member123")
        {
            // Each call gets a new client, and the sign-in cookie the login sets is kept by that
            // client for later requests.
            var client = TestSite.NewClient();
            var reply = await client.PostJson("/admin/account/login", ("accountName", name), ("password", password));
            // A failed login stops the test here instead of letting later calls run unsigned-in.
            Assert.Equal("success", (string)reply["state"]);
            return client;
        }

        private static object DbScalar(string sql)
        {
            // Opens a new connection on test.db in the factory's folder for each call. It also
            // runs the insert further down, where ExecuteScalar just returns no value.
            using var conn = new SqliteConnection("Data Source=" + Path.Combine(TestSite.Factory.Dir, "test.db"));
            conn.Open();
            using var cmd = conn.CreateCommand();
            cmd.CommandText = sql;
            return cmd.ExecuteScalar();
        }

        [Fact]
        public async Task Calls_without_sign_in_answer_not_signed_in()
        {
            var client = TestSite.NewClient();
            // Most Api calls answer 100004 when no one is signed in, while BankCreate answers with
            // a "not login" message instead.
            Assert.Equal(100004, (int)(await client.PostJson("/api/site/NewFavoriteMyNumberPage"))["statusCode"]);
            Assert.Equal(100004, (int)(await client.PostJson("/api/user/UserMsgSendMsg", ("title", "t"), ("contents", "c")))["statusCode"]);
            Assert.Equal("not login", (string)(await client.PostJson("/api/user/BankCreate"))["msg"]);
            Assert.Equal(100004, (int)(await client.PostJson("/api/user/UserAuthself", ("realname", "张三")))["statusCode"]);
            Assert.Equal(100004, (int)(await client.PostJson("/api/user/UserAuthcompany", ("name", "公司")))["statusCode"]);
        }

        [Fact]
        public async Task A_token_for_a_signed_in_session_signs_in_a_client_without_cookies()
        {
            // Cookie handling is off so that the raw Set-Cookie headers can be read and then sent
            // back by hand.
            var browser = TestSite.Factory.CreateClient(new Microsoft.AspNetCore.Mvc.Testing.WebApplicationFactoryClientOptions { HandleCookies = false });
            var login = new HttpRequestMessage(HttpMethod.Post, "/admin/account/login") { Content = new FormUrlEncodedContent(new Dictionary<string, string> { ["accountName"] = "apimember", ["password"] = "Member123" }) };
            // Each Set-Cookie value is cut at its first ';', which keeps only the name=value pair.
            var cookies = (await browser.SendAsync(login)).Headers.GetValues("Set-Cookie").Select(c => c.Split(';')[0]).ToList();
            // Substring(12) removes the twelve characters of "ralvovo_sid=", which leaves only the
            // session id.
            string sid = cookies.Single(c => c.StartsWith("ralvovo_sid=")).Substring(12);
            var signedIn = new HttpRequestMessage(HttpMethod.Post, "/api/tool/GetToken") { Content = new FormUrlEncodedContent(new Dictionary<string, string> { ["uid"] = "600", ["sid"] = sid }) };
            // The client does not keep cookies, so the login cookies are attached to this request
            // by hand, which makes GetToken see a signed-in session.
            signedIn.Headers.Add("Cookie", string.Join("; ", cookies));
            // The response body is used as the token as it stands.
            string token = await (await browser.SendAsync(signedIn)).Content.ReadAsStringAsync();

            var app = TestSite.NewClient();
            app.DefaultRequestHeaders.TryAddWithoutValidation("Authorization", "Bearer " + token);
            Assert.Equal("apimember", (string)(await app.PostJson("/api/user/UsersGetMyInfo"))["item"]["username"]);
            // A token for another uid on this session signs in nobody.
            var other = TestSite.NewClient();
            // This client has no cookies. It asks for a token for uid 1 on the same sid and puts
            // the reply into the Authorization header as it comes back.
            other.DefaultRequestHeaders.TryAddWithoutValidation("Authorization", await other.Post("/api/tool/GetToken", ("uid", "1"), ("sid", sid)));
            Assert.Equal(100004, (int)(await other.PostJson("/api/user/UsersGetMyInfo"))["statusCode"]);
        }

        [Fact]
        public async Task Member_adds_lists_and_deletes_a_favourite()
        {
            var member = await Member();
            Assert.Equal("收藏成功", (string)(await member.PostJson("/api/site/NewFavoriteAdd", ("newsid", "600")))["msg"]);
            // A second add of the same news id answers "already added", and followcount stays at
            // 1.
            Assert.Equal("已收藏", (string)(await member.PostJson("/api/site/NewFavoriteAdd", ("newsid", "600")))["msg"]);
            Assert.Equal(1L, DbScalar("select followcount from site_news where NewsId=600"));

            var page = await member.PostJson("/api/site/NewFavoriteMyNumberPage");
            Assert.Equal(1, (int)page["all_count"]);
            Assert.Equal("接口测试新闻", (string)page["datalist"][0]["Title"]);
            // NewFavoriteMyList returns the news id as new_id, while the number page returns the
            // article itself.
            Assert.Equal(600, (int)(await member.PostJson("/api/site/NewFavoriteMyList"))["datalist"][0]["new_id"]);

            Assert.Equal("删除收藏", (string)(await member.PostJson("/api/site/NewFavoriteDel", ("newsid", "600")))["msg"]);
            Assert.Equal(0, (int)(await member.PostJson("/api/site/NewFavoriteMyNumberPage"))["all_count"]);
        }

        [Fact]
        public async Task Member_sends_a_message_the_receiver_reads_and_only_the_receiver_deletes()
        {
            var member = await Member();
            // Receiver uid 1 is the account the admin client signs in as, so that client reads
            // this message as its inbox.
            var sent = await member.PostJson("/api/user/UserMsgSendMsg", ("title", "你好管理员"), ("contents", "消息正文"), ("receiveuid", "1"));
            Assert.Equal("发送成功", (string)sent["msg"]);
            string id = (string)sent["id"];

            var admin = await TestSite.AdminClient();
            var inbox = await admin.PostJson("/api/user/UserMsgGetMyNumberPage", ("receiveisread", "0"));
            Assert.Contains(id, inbox["item"].Select(m => (string)m["id"]));
            Assert.Equal("你好管理员", (string)(await admin.PostJson("/api/user/UserMsgGetMyInfo", ("id", id)))["title"]);
            Assert.Equal("更新成功", (string)(await admin.PostJson("/api/user/UserMsgSetMyInfoRead", ("id", id)))["msg"]);
            // After it is marked read, the message no longer appears under receiveisread=0.
            Assert.DoesNotContain(id, (await admin.PostJson("/api/user/UserMsgGetMyNumberPage", ("receiveisread", "0")))["item"].Select(m => (string)m["id"]));

            // The sender cannot delete the message; only the receiver's delete succeeds.
            Assert.Equal("删除失败", (string)(await member.PostJson("/api/user/UserMsgDelMyInfo", ("id", id)))["msg"]);
            Assert.Equal("删除成功", (string)(await admin.PostJson("/api/user/UserMsgDelMyInfo", ("id", id)))["msg"]);
            Assert.Equal("不存在或已删除", (string)(await admin.PostJson("/api/user/UserMsgGetMyInfo", ("id", id)))["msg"]);
        }

        [Fact]
        public async Task Member_adds_a_bank_account_and_requests_withdrawals_the_balance_allows()
        {
            var member = await Member();
            Assert.Equal("请填写完整", (string)(await member.PostJson("/api/user/BankCreate", ("username", "接口会员")))["msg"]);
            var bank = await member.PostJson("/api/user/BankCreate", ("username", "接口会员"), ("bankname", "招商银行"), ("bankcode", "6225000000000600"), ("mobile", "13900000600"), ("isdefault", "1"));
            Assert.Equal("添加成功", (string)bank["msg"]);
            string bankid = DbScalar("select id from user_bank where uid=600 and bankcode='6225000000000600'").ToString();

            // 150 is more than the balance of 100, so it is refused before the bank id matters.
            Assert.Equal("账户余额不足", (string)(await member.PostJson("/api/user/UserWithdraw", ("money", "150"), ("userbankid", bankid)))["msg"]);
            // Bank id 999 is not one of this member's accounts.
            Assert.Equal("收款账户错误", (string)(await member.PostJson("/api/user/UserWithdraw", ("money", "10"), ("userbankid", "999")))["msg"]);
            Assert.Equal("新增成功", (string)(await member.PostJson("/api/user/UserWithdraw", ("money", "50.5"), ("userbankid", bankid)))["msg"]);
            Assert.Equal(50.5, Convert.ToDouble(DbScalar("select money from user_withdraw where uid=600 and userbankid=" + bankid)));
            // The withdrawal copies the bank account's bankname into its companyname column.
            Assert.Equal("招商银行", DbScalar("select companyname from user_withdraw where uid=600 and userbankid=" + bankid));

            string withdraw = DbScalar("select id from user_withdraw where uid=600 and userbankid=" + bankid).ToString();
            // The withdrawal is deleted before the bank account it refers to.
            Assert.Equal("删除成功", (string)(await member.PostJson("/api/user/UserWithdrawDel", ("id", withdraw)))["msg"]);
            Assert.Equal("删除成功", (string)(await member.PostJson("/api/user/BankDelById", ("id", bankid)))["msg"]);
        }

        [Fact]
        public async Task Password_change_keeps_the_password_as_typed()
        {
            var member = await Member("apimember2");
            // The old password typed in lower case is refused with 105, so the check is
            // case-sensitive.
            Assert.Equal(105, (int)(await member.PostJson("/api/user/UsersEditMyPass", ("oldpass", "member123"), ("newpass", "NewPass99"), ("passconfirm", "NewPass99")))["statusCode"]);
            Assert.Equal(100000, (int)(await member.PostJson("/api/user/UsersEditMyPass", ("oldpass", "Member123"), ("newpass", "NewPass99"), ("passconfirm", "NewPass99")))["statusCode"]);
            await Member("apimember2", "NewPass99");
            // The new password in lower case fails too, so it is stored exactly as typed.
            var wrong = await TestSite.NewClient().PostJson("/admin/account/login", ("accountName", "apimember2"), ("password", "newpass99"));
            Assert.Equal("error", (string)wrong["state"]);
        }

        [Fact]
        public async Task Member_updates_the_profile_binds_a_mobile_and_keeps_one_default_address()
        {
            var member = await Member();
            Assert.Equal(100000, (int)(await member.PostJson("/api/user/UsersUpMyInfo", ("nickname", "新昵称"), ("realname", "王五")))["statusCode"]);
            var me = (await member.PostJson("/api/user/UsersGetMyInfo"))["item"];
            Assert.Equal("新昵称", (string)me["nickname"]);
            Assert.Equal("王五", (string)me["realname"]);
            // The profile reply carries password as an explicit null.
            Assert.Equal(JTokenType.Null, me["password"].Type);

            // The SMS code as Api/Tool/SendSms records it (that path has its own test).
            DbScalar("insert into sys_verificode(number,createtime,sendadress,numbercode,issend,verifitype) values(600,datetime('now','localtime'),'13911110600','246810',1,1001)");
            // A mobile other than the one in the code row answers 103; a wrong code for the right
            // mobile answers 100007.
            Assert.Equal(103, (int)(await member.PostJson("/api/user/UsersBindMyMobile", ("mobile", "13800000000"), ("smscode", "246810")))["statusCode"]);
            Assert.Equal(100007, (int)(await member.PostJson("/api/user/UsersBindMyMobile", ("mobile", "13911110600"), ("smscode", "000000")))["statusCode"]);
            Assert.Equal(100000, (int)(await member.PostJson("/api/user/UsersBindMyMobile", ("mobile", "13911110600"), ("smscode", "246810")))["statusCode"]);
            Assert.Equal("13911110600", (string)(await member.PostJson("/api/user/UsersGetMyInfo"))["item"]["mobile"]);

            // A new photo replaces the member's own old one; another file posted as the old one stays,
            // and so does a site file outside /upload/ that the member first saved as their photo.
            string own = "/upload/temp/auth600.txt", other = "/upload/temp/other600.txt", site = "/site600.txt";
            Directory.CreateDirectory(Core.FileHelper.GetMapPath("/upload/temp/"));
            File.WriteAllText(Core.FileHelper.GetMapPath(own), "own");
            File.WriteAllText(Core.FileHelper.GetMapPath(other), "other");
            File.WriteAllText(Core.FileHelper.GetMapPath(site), "site");
            // Each pair is (avatar, avatar_new). Pair 1 sets own as the photo. Pair 2 claims other
            // as the old photo, and other survives. Pair 3 replaces own with site, and own is
            // deleted. Pair 4 replaces site, which is outside /upload/, and site is kept.
            foreach (var (old, photo) in new[] { ("", own), (other, own), (own, site), (site, "/upload/temp/x600.jpg") })
                Assert.Equal(100000, (int)(await member.PostJson("/api/user/UserAuthself", ("realname", "赵六"), ("avatar", old), ("avatar_new", photo)))["statusCode"]);
            Assert.True(File.Exists(Core.FileHelper.GetMapPath(other)));
            Assert.False(File.Exists(Core.FileHelper.GetMapPath(own)));
            Assert.True(File.Exists(Core.FileHelper.GetMapPath(site)));
            File.Delete(Core.FileHelper.GetMapPath(site));

            // Both addresses are posted with isdefault 1, so the second one must clear the first
            // one's default.
            foreach (var name in new[] { "家", "公司" })
                Assert.Equal(100000, (int)(await member.PostJson("/api/user/UserShipaddressesAddMy", ("regionid", "440305"), ("isdefault", "1"), ("alias", name), ("mobile", "13900000600"), ("address", "南山区" + name)))["statusCode"]);
            var all = (await member.PostJson("/api/user/UserShipaddressesGetMyAll"))["item"];
            // Only the address added last is still the default.
            Assert.Equal(new[] { "公司" }, all.Where(a => (int)a["isdefault"] == 1).Select(a => (string)a["alias"]));
            // A short mobile with no default flag is refused with 103 and adds nothing.
            Assert.Equal(103, (int)(await member.PostJson("/api/user/UserShipaddressesAddMy", ("regionid", "440305"), ("mobile", "123"), ("address", "x")))["statusCode"]);
            // Deletes every address listed, which also removes the ones added above.
            foreach (var a in all)
                Assert.Equal("sucesss", (string)(await member.PostJson("/api/user/UserShipaddressesDelMyById", ("id", (string)a["id"])))["msg"]);
        }

        [Fact]
        public async Task News_pages_adverts_history_activity_and_feedback()
        {
            var client = TestSite.NewClient();
            // The page for id 601 lists other articles, including 600, but leaves out 601 itself.
            var byId = await client.PostJson("/api/site/NewSolidPageById", ("pageObj", "601"));
            Assert.Contains(600, byId["datalist"].Select(n => (int)n["NewsId"]));
            Assert.DoesNotContain(601, byId["datalist"].Select(n => (int)n["NewsId"]));
            Assert.Equal("接口测试新闻", (string)(await client.PostJson("/api/site/NewInfo", ("newsid", "600")))["item"]["Title"]);
            Assert.Equal("文章不存在", (string)(await client.PostJson("/api/site/NewInfo", ("newsid", "987654")))["msg"]);
            Assert.Equal("接口广告", (string)(await client.PostJson("/api/site/AdvertList", ("adposid", "600")))["datalist"][0]["title"]);

            var member = await Member();
            // Two visits to the same article make one history entry with a count of 2.
            await member.PostJson("/api/site/NewBrowsingAdd", ("newsid", "601"));
            await member.PostJson("/api/site/NewBrowsingAdd", ("newsid", "601"));
            var history = await member.PostJson("/api/site/NewBrowsingMySlidePage", ("keyword", "新闻二"));
            Assert.Equal(2, (int)history["datalist"].Single()["count"]);

            Assert.Equal("成功", (string)(await member.PostJson("/api/site/NewActivityAdd", ("newsid", "601"), ("type", "1")))["msg"]);
            // A second activity of the same type on the same article fails, and reviews stays at
            // 1.
            Assert.Equal("失败", (string)(await member.PostJson("/api/site/NewActivityAdd", ("newsid", "601"), ("type", "1")))["msg"]);
            Assert.Equal(1L, DbScalar("select reviews from site_news where NewsId=601"));
            // The likes page lists the liked article (not the favourites), as valid JSON now that its data key is quoted.
            var likes = await member.PostJson("/api/site/NewLikePageList", ("pageIndex", "1"));
            Assert.Equal(101004, (int)likes["statusCode"]);
            Assert.Equal(601, (int)likes["data"].Single()["newsid"]);

            // A name of 31 characters is refused before the feedback is stored.
            Assert.Equal("姓名过长", (string)(await member.PostJson("/api/site/FeedBack", ("contents", "建议"), ("user_name", new string('名', 31))))["msg"]);
            Assert.Equal("成功", (string)(await member.PostJson("/api/site/FeedBack", ("contents", "建议"), ("title", "反馈"), ("phone", "13900000600")))["msg"]);
        }
    }
}
