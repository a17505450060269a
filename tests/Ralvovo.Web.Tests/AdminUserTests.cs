/*
 * Tests the admin user-management pages under /admin/user/ through a signed-in admin client. Each
 * test seeds its rows directly through the DbHelper alias, then checks the JSON reply and the
 * database rows and files the call leaves behind. The areas covered are verification review,
 * personal and company verification records, and member withdrawals, including balance debits,
 * balance-log rows, transfer images and deletion rules. Each test uses its own member uid (5201 to
 * 5208) and row ids built from it, so one test's queries do not match another test's rows.
 * Endpoints that take a file go through PostForm; the rest use the PostJson client helper.
 */
using Newtonsoft.Json.Linq;
using Ralvovo.Services;
using Xunit;
using Db = Ralvovo.Factory.DbHelper;

namespace Ralvovo.Web.Tests
{
    public class AdminUserTests
    {
        /// <summary>
        /// Every URL below is this prefix plus an action name, such as User + "user_withdrawAdd".
        /// </summary>
        private const string User = "/admin/user/";

        /// <summary>
        /// An AJAX multipart POST, with a small image (named fileName) under fileField when given.
        /// </summary>
        private static async Task<JObject> PostForm(HttpClient client, string url, IEnumerable<(string key, string value)> fields, string fileField = null, string fileName = "x.png")
        {
            // Parts are added in the order given, and repeated keys are kept as separate parts, so
            // callers control exactly what the form holds.
            var content = new MultipartFormDataContent();
            foreach (var (k, v) in fields) content.Add(new StringContent(v), k);
            // The file part is always the same fixed eight bytes; only the field name and file
            // name change. The company test passes "x.txt" here to get a refused upload.
            if (fileField != null) content.Add(new ByteArrayContent(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }), fileField, fileName);
            var request = new HttpRequestMessage(HttpMethod.Post, url) { Content = content };
            // The reply is parsed with JObject.Parse, so a page that answers with non-JSON markup
            // would make the helper throw rather than return.
            request.Headers.Add("X-Requested-With", "XMLHttpRequest");
            return JObject.Parse(await (await client.SendAsync(request)).Content.ReadAsStringAsync());
        }

        /// <summary>
        /// Builds the full field set that user_withdrawAdd takes. Uid carries the member's account
        /// name, not a number, and the add endpoint resolves it, which is why "nobody-5207" is
        /// refused. Both times use the yyyy-MM-ddTHH:mm form, the same as a datetime-local input.
        /// State 3 is the value the transfer tests use to make a debit happen.
        /// </summary>
        private static (string, string)[] Withdrawal(string account, int state, string money) => new[]
        {
            ("Uid", account), ("Type", "0"), ("Companyname", "工商银行"), ("Outletsname", "北京分行"), ("Username", "李四"), ("Mobile", "13900000000"),
            ("Cardnumber", "6222000000000001"), ("Applytime", DateTime.Now.ToString("yyyy-MM-ddTHH:mm")), ("State", state.ToString()), ("Transfertype", "0"),
            ("Transfercode", "T1"), ("Transfertime", DateTime.Now.ToString("yyyy-MM-ddTHH:mm")), ("Remark", "转账"), ("Sort", "0"), ("Money", money)
        };

        /// <summary>
        /// The mobile is "139" plus the uid padded to eight digits, so 5202 becomes 13900005202.
        /// Each member therefore gets a distinct mobile and email.
        /// </summary>
        private static void AddMember(long uid, string name, decimal money) =>
            Db.Execute("insert into sys_users(uid,username,mobile,email,money) values(@p0,@p1,@p2,@p3,@p4)", uid, name, "139" + uid.ToString("D8"), name + "@example.com", money);

        /// <summary>
        /// Seeds a pending request (state 0, authentype 0) and its personal detail row under the
        /// same authen id 52011. It then follows that request through the list, the info page and
        /// the approval.
        /// </summary>
        [Fact]
        public async Task Personal_verification_is_listed_shown_and_approved_with_its_record()
        {
            var client = await TestSite.AdminClient();
            AddMember(5201, "authself1", 0);
            Db.Execute("insert into user_authen(id,user_id,authentype,requesttime,state) values(52011,5201,0,@p0,0)", DateTime.Now);
            Db.Execute("insert into user_authself(authen_id,user_id,realname,idcard) values(52011,5201,'张三','110101199001011234')");

            // The state and keyword filters narrow the list to the one seeded request, so
            // Assert.Single fails if filtering lets other rows through.
            var list = await client.PostJson(User + "user_authenList", ("pageAction", "getpage"), ("state", "0"), ("keyword", "authself1"));
            Assert.Equal("PersonalAuthen", (string)Assert.Single((JArray)list["data"])["authentypeName"]);
            Assert.Contains("张三", await client.GetStringAsync(User + "user_authenInfo?id=52011"));

            var reply = await client.PostJson(User + "user_authen", ("id", "52011"), ("state", "1"), ("auditexplan", "资料齐全"));
            Assert.Equal(100000, (int)reply["statusCode"]);
            // The query also requires audituid=1, so approval must record the reviewing admin's id
            // as well as the new state.
            Assert.Equal(1L, Db.Scalar("select state from user_authen where id=52011 and audituid=1"));
            // Approving the request also sets ischeck on the matching detail row, found through
            // authen_id.
            Assert.Equal(1L, Db.Scalar("select ischeck from user_authself where authen_id=52011"));
        }

        [Fact]
        public async Task Review_needs_a_state_and_an_existing_request()
        {
            var client = await TestSite.AdminClient();
            // A state of 0 is refused as an empty parameter even when the id is valid. The check
            // on the state comes before the lookup, which is what the next call's missing id
            // reaches.
            Assert.Equal("参数为空", (string)(await client.PostJson(User + "user_authen", ("id", "52011"), ("state", "0")))["msg"]);
            Assert.Equal("认证项目不存在", (string)(await client.PostJson(User + "user_authen", ("id", "99999"), ("state", "1")))["msg"]);
            // The info page for a missing id renders a not-found message instead of failing.
            Assert.Contains("审核不存在", await client.GetStringAsync(User + "user_authenInfo?id=99999"));
        }

        [Fact]
        public async Task Personal_record_is_listed_and_deleted()
        {
            var client = await TestSite.AdminClient();
            AddMember(5206, "authself2", 0);
            Db.Execute("insert into user_authself(authen_id,user_id,realname) values(52061,5206,'王五')");
            Assert.Contains("王五", await client.GetStringAsync(User + "user_authselfList"));
            // With no id, the edit page shows the record-not-found text.
            Assert.Contains("用户认证信息不存在", await client.GetStringAsync(User + "user_authselfEdit"));

            // The record's id is assigned by the database, so it is read back by user_id before
            // the delete.
            long id = (long)Db.Scalar("select id from user_authself where user_id=5206");
            Assert.Equal("删除成功", (string)(await client.PostJson(User + "user_authselfDel?id=" + id))["msg"]);
            Assert.Null(User_Authself.GetByUid(5206));
        }

        [Fact]
        public async Task Transferred_withdrawal_lowers_the_balance_and_logs_the_balance_left()
        {
            var client = await TestSite.AdminClient();
            AddMember(5202, "withdraw1", 500);
            // State 3 with 120.5 on a balance of 500 should debit at once: 500 − 120.5 = 379.5.
            var reply = await client.PostJson(User + "user_withdrawAdd", Withdrawal("withdraw1", 3, "120.5"));
            Assert.Equal("添加成功", (string)reply["msg"]);

            Assert.Equal(379.5m, Sys_Users.GetByUid(5202).money);
            // Single() also checks that the add wrote exactly one balance-log row.
            var log = Db.Query("select * from sys_users_balancelog where uid=5202").Rows.Cast<System.Data.DataRow>().Single();
            // The log stores the debit as a negative amount, the balance after it, and a remark
            // that ends with that balance.
            Assert.Equal(-120.5m, (decimal)log["money"]);
            Assert.Equal(379.5m, (decimal)log["balance"]);
            Assert.Equal("提现转账。账户余额：￥379.5", (string)log["remark"]);
            Assert.Contains("withdraw1", await client.GetStringAsync(User + "user_withdrawList"));
        }

        [Fact]
        public async Task Unknown_account_and_too_large_an_amount_are_refused()
        {
            var client = await TestSite.AdminClient();
            AddMember(5207, "withdraw5", 10);
            Assert.Equal("用户不存在", (string)(await client.PostJson(User + "user_withdrawAdd", Withdrawal("nobody-5207", 3, "1")))["msg"]);
            Assert.Equal("金额不够", (string)(await client.PostJson(User + "user_withdrawAdd", Withdrawal("withdraw5", 3, "11")))["msg"]);
            // Neither refused request left a withdrawal row behind.
            Assert.Equal(0L, Db.Scalar("select count(*) from user_withdraw where uid=5207"));
        }

        [Fact]
        public async Task Edit_to_transferred_saves_the_image_and_debits_once()
        {
            var client = await TestSite.AdminClient();
            AddMember(5203, "withdraw2", 200);
            // Seeds a pending (state 0) withdrawal of 50 against a balance of 200, so that editing
            // it to transferred causes the debit.
            Db.Execute("insert into user_withdraw(id,uid,money,state,applytime) values(52031,5203,50,0,@p0)", DateTime.Now);
            Assert.Contains("【用户名：withdraw2】", await client.GetStringAsync(User + "user_withdrawEdit?id=52031"));

            // The edit form drops Uid and appends Id as the last field, so fields[^1] can later
            // swap the id.
            var fields = Withdrawal("", 3, "50").Where(f => f.Item1 != "Uid").Append(("Id", "52031")).ToList();
            Assert.Equal("编辑成功", (string)(await PostForm(client, User + "user_withdrawEdit", fields, "transferimgFile"))["msg"]);
            var saved = User_Withdraw.GetById(52031);
            Assert.StartsWith("/upload/user/withdraw/", saved.transferimg);
            Assert.True(File.Exists(Core.FileHelper.GetMapPath(saved.transferimg)));
            // 200 − 50 = 150, and the log row records the same balance.
            Assert.Equal(150m, Sys_Users.GetByUid(5203).money);
            Assert.Equal(150m, Convert.ToDecimal(Db.Scalar("select balance from sys_users_balancelog where uid=5203")));

            // The same transferred state posted again is refused, and the balance stays at 150, so
            // the edit debits only once.
            Assert.Equal("不能重复操作", (string)(await PostForm(client, User + "user_withdrawEdit", fields))["msg"]);
            Assert.Equal(150m, Sys_Users.GetByUid(5203).money);
            // Id was appended last, so replacing the last entry targets a missing record.
            fields[^1] = ("Id", "99999");
            Assert.Equal("信息不存在", (string)(await PostForm(client, User + "user_withdrawEdit", fields))["msg"]);
            File.Delete(Core.FileHelper.GetMapPath(saved.transferimg));
        }

        [Fact]
        public async Task Only_withdrawals_older_than_100_days_are_deleted_with_their_image()
        {
            var client = await TestSite.AdminClient();
            // The image is written under the mapped web path. Row 52041 is dated 200 days back and
            // points to it; row 52042 is dated now and has no image.
            string image = "/upload/user/withdraw/test-52041.png";
            Directory.CreateDirectory(Path.GetDirectoryName(Core.FileHelper.GetMapPath(image)));
            File.WriteAllText(Core.FileHelper.GetMapPath(image), "x");
            Db.Execute("insert into user_withdraw(id,uid,money,state,applytime,transferimg) values(52041,5204,5,0,@p0,@p1),(52042,5204,5,0,@p2,'')", DateTime.Now.AddDays(-200), image, DateTime.Now);

            // The recent row is refused with 100002 and stays in place.
            Assert.Equal(100002, (int)(await client.PostJson(User + "user_withdrawDel?id=52042"))["statusCode"]);
            Assert.Equal("信息不存在", (string)(await client.PostJson(User + "user_withdrawDel?id=99999"))["msg"]);
            var reply = await client.PostJson(User + "user_withdrawDel?id=52041");
            Assert.Equal("删除成功", (string)reply["msg"]);
            Assert.Null(User_Withdraw.GetById(52041));
            // Deleting the old row also removed its image from disk.
            Assert.False(File.Exists(Core.FileHelper.GetMapPath(image)));
        }

        [Fact]
        public async Task Void_marks_the_withdrawal_and_logs_it_and_failures_say_so()
        {
            var client = await TestSite.AdminClient();
            // Both rows reuse the same @p0 time; one is voided by query string and the other by
            // form field.
            Db.Execute("insert into user_withdraw(id,uid,money,state,applytime) values(52051,5205,5,0,@p0),(52052,5205,5,0,@p0)", DateTime.Now);

            Assert.Equal("设置成功", (string)(await client.PostJson(User + "user_withdrawInvalid?id=52051"))["msg"]);
            Assert.Equal(1, User_Withdraw.GetById(52051).isinvalid);
            // Voiding writes exactly one admin operation log whose description ends with the
            // record id.
            Assert.Equal(1L, Db.Scalar("select count(*) from sys_adminoperatelogs where description='用户提现-作废ID为:52051'"));
            Assert.Equal(100000, (int)(await client.PostJson(User + "UserWithdrawToVoid", ("id", "52052")))["statusCode"]);
            Assert.Equal(1, User_Withdraw.GetById(52052).isinvalid);

            // Both void routes answer 100002 for a missing id.
            Assert.Equal(100002, (int)(await client.PostJson(User + "user_withdrawInvalid?id=99999"))["statusCode"]);
            Assert.Equal(100002, (int)(await client.PostJson(User + "UserWithdrawToVoid", ("id", "99999")))["statusCode"]);
        }

        [Fact]
        public async Task Company_record_is_added_with_its_logo_edited_shown_and_deleted()
        {
            var client = await TestSite.AdminClient();
            AddMember(5208, "company1", 0);
            // County_Id 110101 is what the edit page later turns into a county name. The long
            // Introduce value is 150 characters.
            var fields = new List<(string, string)> { ("User_id", "5208"), ("Name", "测试公司"), ("Enterprisename", "测试有限公司"), ("Tell", "010-1"), ("Adress", "北京"), ("Licensenumber", "L1"),
                ("Fax", "010-2"), ("Legalperson", "赵六"), ("Legalpersonphone", "13900000001"), ("Introduce", new string('介', 150)), ("Pointx", "116.4"), ("Pointy", "39.9"), ("Sort", "0"),
                ("County_Id", "110101"), ("Mail", "c@example.com"), ("Service", "服务"), ("Contacttxt", "联系") };
            Assert.Equal("添加成功", (string)(await PostForm(client, User + "user_authcompanyAdd", fields, "logofile"))["msg"]);
            var added = User_AuthCompany.GetByUid(5208);
            Assert.StartsWith("/upload/user/company/", added.logo);
            // The add also creates the verification request, typed as a company request.
            Assert.Equal((int)Model.User_AuthenInfo.AuthenTypeMenu.CompanyAuthen, User_Authen.GetById((long)added.authen_id).authentype);
            Assert.Contains("测试有限公司", await client.GetStringAsync(User + "user_authcompanyList"));
            Assert.Contains("东城区", await client.GetStringAsync(User + "user_authcompanyEdit?id=" + added.authen_id));

            // The edit form replaces User_id with User_Id and adds Authen_id and the current Logo
            // path, so an edit without a new file keeps the saved logo.
            fields.RemoveAll(f => f.Item1 == "User_id" || f.Item1 == "Enterprisename");
            fields.AddRange(new[] { ("Authen_id", added.authen_id.ToString()), ("User_Id", "5208"), ("Logo", added.logo), ("Enterprisename", "改名有限公司") });
            Assert.Equal("编辑成功", (string)(await PostForm(client, User + "user_authcompanyEdit", fields))["msg"]);
            var edited = User_AuthCompany.GetByUid(5208);
            Assert.Equal("改名有限公司", edited.enterprisename);
            // Editing leaves regtime as it was at creation.
            Assert.Equal(added.regtime, edited.regtime);
            Assert.Contains("改名有限公司", await client.GetStringAsync(User + "user_authenInfo?id=" + added.authen_id));

            // A refused upload (not an image) keeps the old logo and licence photo files.
            string licence = "/upload/user/company/test-5208.png";
            // This file goes in the company upload folder, which exists once the logo has been
            // saved there.
            File.WriteAllText(Core.FileHelper.GetMapPath(licence), "x");
            fields.Add(("Licensephoto", licence));
            // The replies to these posts are not checked; only the files that remain afterwards
            // are.
            foreach (var file in new[] { "logofile", "Licensephotofile" })
                await PostForm(client, User + "user_authcompanyEdit", fields, file, "x.txt");
            Assert.True(File.Exists(Core.FileHelper.GetMapPath(added.logo)) && File.Exists(Core.FileHelper.GetMapPath(licence)));
            File.Delete(Core.FileHelper.GetMapPath(licence));

            Assert.Equal(100000, (int)(await client.PostJson(User + "user_authcompanyDel?id=" + added.authen_id))["statusCode"]);
            Assert.Null(User_AuthCompany.GetByUid(5208));
            File.Delete(Core.FileHelper.GetMapPath(added.logo));
        }
    }
}
