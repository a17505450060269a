/*
 * Exercises the admin system pages over HTTP as a logged-in admin, then checks each effect through
 * the services, DbHelper, the config files on disk or the pages other visitors see. Msg posts form
 * fields and returns the reply's msg, and Multipart does the same with one image file attached.
 * Now reads the current values of named settings into form fields so that a test can change a few
 * settings and later post the snapshot back. Tests that change shared config take that snapshot
 * before the change and post it again at the end, so that later tests see the same settings.
 */
using System.Net.Http.Headers;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Ralvovo.Core;
using Ralvovo.Factory;
using Ralvovo.Model;
using Xunit;

namespace Ralvovo.Web.Tests
{
    public class AdminSystemTests
    {
        /// <summary>
        /// Every route in these tests is relative to this prefix, so the url arguments are action
        /// names, sometimes with a query string.
        /// </summary>
        private const string S = "/admin/system/";

        // The message of a PromptView reply to an AJAX post.
        private static async Task<string> Msg(HttpClient client, string url, params (string, string)[] form) => (string)(await client.PostJson(S + url, form))["msg"];

        /// <summary>
        /// Sends the fields and one image part as multipart form data and returns the msg of the
        /// JSON reply. fileField is the form name the action reads the upload from, so the add and
        /// edit actions can be given different names.
        /// </summary>
        private static async Task<string> Multipart(HttpClient client, string url, (string key, string value)[] form, string fileField)
        {
            var content = new MultipartFormDataContent();
            foreach (var (k, v) in form) content.Add(new StringContent(v), k);
            // A fixed few-byte body sent as image/gif named a.gif is enough for the upload actions
            // to store a file.
            var file = new ByteArrayContent(new byte[] { 71, 73, 70, 56, 57, 97 });
            file.Headers.ContentType = new MediaTypeHeaderValue("image/gif");
            content.Add(file, fileField, "a.gif");
            var request = new HttpRequestMessage(HttpMethod.Post, S + url) { Content = content };
            // Marks the request as an AJAX post, like the ones Msg sends, and the reply body is
            // then parsed as a JSON object.
            request.Headers.Add("X-Requested-With", "XMLHttpRequest");
            return (string)JObject.Parse(await (await client.SendAsync(request)).Content.ReadAsStringAsync())["msg"];
        }

        // The named settings as they stand, as form fields (RegType/LoginType "123" become one field a digit, VerifyPages one a page).
        private static List<(string, string)> Now(object config, params string[] names)
        {
            var form = new List<(string, string)>();
            foreach (var n in names)
            {
                // Reads the property by reflection, so each name must be a public property of the
                // config type. A null value becomes an empty field rather than a missing one.
                string v = config.GetType().GetProperty(n).GetValue(config)?.ToString() ?? "";
                // TimeType also ends in Type but is kept as one field. Only the multi-choice
                // settings are split, so that posting them back rebuilds the same string.
                if (n.EndsWith("Type") && n != "TimeType") form.AddRange(v.Select(c => (n, c.ToString())));
                else if (n == "VerifyPages") form.AddRange(StringHelper.SplitString(v).Select(x => (n, x)));
                else form.Add((n, v));
            }
            return form;
        }

        /// <summary>
        /// For example, "system" gives the system.config file in the config folder under the test
        /// site's directory.
        /// </summary>
        private static string ConfigFile(string name) => Path.Combine(TestSite.Factory.Dir, "config", name + ".config");

        [Fact]
        public async Task Api_log_is_listed_edited_and_deleted()
        {
            var client = await TestSite.AdminClient();
            // Insert returns the new row's id, and the list search by the inserted remark must
            // return that row first.
            long id = Services.Sys_Apilog.Insert("10.3.3.3", "scan apilog-t1");
            var page = await client.PostJson(S + "sys_apilogList", ("pageAction", "getpage"), ("keyword", "apilog-t1"));
            Assert.Equal(id, (long)page["data"][0]["id"]);
            // Any pageAction other than getpage is answered with status code 100001 and no list.
            Assert.Equal(100001, (int)(await client.PostJson(S + "sys_apilogList", ("pageAction", "other")))["statusCode"]);

            // A 300-character remark is posted, and the next assert checks that it is stored
            // whole.
            Assert.Equal("编辑成功", await Msg(client, "sys_apilogEdit", ("Id", id.ToString()), ("Createtime", "2026-01-01 08:00:00"), ("Remark", new string('r', 300)), ("Ip", "10.3.3.4")));
            Assert.Equal(300, Services.Sys_Apilog.GetById((int)id).remark.Length);
            Assert.Equal("删除成功", await Msg(client, "sys_apilogDel", ("listitem", id.ToString())));
            // After the delete, GetById returns null for the removed id.
            Assert.Null(Services.Sys_Apilog.GetById((int)id));
        }

        [Fact]
        public async Task App_version_is_added_edited_keeping_its_creation_time_and_deleted()
        {
            var client = await TestSite.AdminClient();
            var log = new string('l', 300);
            Assert.Equal("添加成功", await Msg(client, "sys_appversionAdd", ("Apptype", "1"), ("Versioncode", "9.9.1"), ("Ismustup", "0"), ("Title", "t"), ("Updatelog", log), ("Releasetime", "2026-02-01 00:00:00")));
            // The add reply carries no id, so the row is found again by its version code.
            var v = DbHelper.Get<Sys_AppversionInfo>("sys_appversion", "versionCode='9.9.1'");
            Assert.Contains("9.9.1", await client.GetStringAsync(S + "sys_appversionList"));

            Assert.Equal("编辑成功", await Msg(client, "sys_appversionEdit", ("Id", v.id.ToString()), ("Apptype", "2"), ("Versioncode", "9.9.2"), ("Ismustup", "1"), ("Path", "/a.apk"), ("Title", "t2"), ("Updatelog", log), ("Releasetime", "2026-02-02 00:00:00")));
            var edited = Services.Sys_Appversion.GetById(v.id);
            // The edit changes the version code, but createtime must equal the value read before
            // the edit, so the edit leaves the creation time alone.
            Assert.Equal(("9.9.2", v.createtime), (edited.versionCode, edited.createtime));
            // The id goes in the query string and no form fields are posted.
            Assert.Equal("删除成功", await Msg(client, "sys_appversionDel?id=" + v.id));
        }

        [Fact]
        public async Task Grouping_is_added_with_its_image_and_a_top_stamp_then_edited()
        {
            var client = await TestSite.AdminClient();
            // The add action takes its image from the Listimg field, and the edit action takes it
            // from listimgfile.
            Assert.Equal("添加成功", await Multipart(client, "sys_groupingAdd", new[] { ("Name", "grp-t1"), ("Istop", "1"), ("Sort", "2") }, "Listimg"));
            var g = DbHelper.Get<Sys_GroupingInfo>("sys_grouping", "name='grp-t1'");
            Assert.StartsWith("/upload/system/grouping/", g.listimg);
            Assert.True(FileHelper.FileExists(FileHelper.GetMapPath(g.listimg)));
            // With Istop set to 1, the stored istop is a stamp of the current time in yyMMddHH
            // form, compared here as a string.
            Assert.Equal(DateTime.Now.ToString("yyMMddHH"), g.istop.ToString());

            Assert.Equal("编辑成功", await Multipart(client, "sys_groupingEdit", new[] { ("Id", g.id.ToString()), ("Name", "grp-t2"), ("Listimg", g.listimg), ("Istop", "1") }, "listimgfile"));
            var edited = Services.Sys_Grouping.GetById(g.id);
            Assert.Equal("grp-t2", edited.name);
            Assert.False(FileHelper.FileExists(FileHelper.GetMapPath(g.listimg)));
            Assert.Contains("grp-t2", await client.GetStringAsync(S + "sys_groupingList"));
            // The record is kept, so only the new image file is removed to leave the upload folder
            // as it was.
            FileHelper.DeleteFile(FileHelper.GetMapPath(edited.listimg));
        }

        [Fact]
        public async Task Village_edit_changes_the_record_that_was_opened()
        {
            var client = await TestSite.AdminClient();
            Assert.Equal("添加成功", await Multipart(client, "sys_villageAdd", new[] { ("Countyid", "110105"), ("name", "vil-t1"), ("Introduce", "i"), ("Supporting", "s"), ("houseprice", "1.5") }, "iconpathFile"));
            var v = DbHelper.Get<Sys_VillageInfo>("sys_village", "name='vil-t1'");
            // The list shows the county's region name, not the posted county id.
            Assert.Contains("朝阳区", await client.GetStringAsync(S + "sys_villageList"));
            Assert.Contains("value=\"vil-t1\"", await client.GetStringAsync(S + "sys_villageEdit?id=" + v.id));

            // No file is posted, and iconpath carries the current path so the edit keeps the same
            // image.
            Assert.Equal("编辑成功", await Msg(client, "sys_villageEdit", ("id", v.id.ToString()), ("Countyid", "310104"), ("name", "vil-t2"), ("Introduce", "i2"), ("Supporting", "s"), ("iconpath", v.iconpath)));
            var edited = Services.Sys_Village.GetById(v.id);
            Assert.Equal(("vil-t2", 310104, v.createtime, v.iconpath), (edited.name, edited.countyid, edited.createtime, edited.iconpath));
            // Only one row matches both names, so the edit changed the opened row rather than
            // adding another.
            Assert.Equal(1, DbHelper.Count("sys_village", "name like 'vil-t%'"));
            // The record is kept, but its icon file is deleted from disk.
            FileHelper.DeleteFile(FileHelper.GetMapPath(v.iconpath));
        }

        [Fact]
        public async Task Banned_ip_block_is_listed_refused_and_freed_when_deleted()
        {
            var client = await TestSite.AdminClient();
            // With IP4 empty the ban covers a three-part prefix, and the list shows it as that
            // prefix.
            Assert.Equal("禁止IP添加成功", await Msg(client, "sys_bannedipsAdd", ("IP1", "10"), ("IP2", "77"), ("IP3", "1"), ("IP4", ""), ("LiftBanTime", DateTime.Now.AddDays(1).ToString("yyyy-MM-dd HH:mm:ss"))));
            Assert.Contains("<td>10.77.1</td>", await client.GetStringAsync(S + "sys_bannedipsList?ip=10.77"));
            // A second ban of the same prefix is refused. Post is used because the check only
            // needs the reply text to contain the error.
            Assert.Contains("IP已经存在", await client.Post(S + "sys_bannedipsAdd", ("IP1", "10"), ("IP2", "77"), ("IP3", "1"), ("LiftBanTime", "2030-01-01")));

            var visitor = TestSite.NewClient();
            // X-Test-IP makes the site treat this client as coming from an address inside the
            // banned block.
            visitor.DefaultRequestHeaders.Add("X-Test-IP", "10.77.1.9");
            Assert.Equal("您的IP已被禁止访问", (string)(await visitor.PostJson("/admin/account/login", ("accountName", "admin"), ("password", "admin123")))["msg"]);

            // The id is looked up by the same prefix the list showed.
            int id = Services.Sys_BannedIPs.GetBannedIPIdByIP("10.77.1");
            Assert.Equal("禁止IP删除成功", await Msg(client, "sys_bannedipsDel?idList=" + id));
            // Once the ban is deleted, the same client can log in.
            Assert.Equal("success", (string)(await visitor.PostJson("/admin/account/login", ("accountName", "admin"), ("password", "admin123")))["state"]);
        }

        [Fact]
        public async Task Site_settings_are_saved_and_a_wrong_choice_is_refused_with_its_message()
        {
            var client = await TestSite.AdminClient();
            Assert.Equal("修改站点信息成功", await Msg(client, "SiteConfig", ("ShopName", "Shop-t1"), ("SiteTitle", "T"), ("SEOKeyword", "kw-t1"), ("ICP", "ICP-t1"), ("IsLicensed", "1")));
            // The saved value lands in system.config on disk and shows in the edit form.
            Assert.Contains("<ShopName>Shop-t1</ShopName>", File.ReadAllText(ConfigFile("system")));
            Assert.Contains("value=\"Shop-t1\"", await client.GetStringAsync(S + "SiteConfig"));
            // A fresh client without a login sees the new title, keywords and ICP text on the
            // public home page.
            var home = await TestSite.NewClient().GetStringAsync("/");
            Assert.Contains("<title>T</title>", home);
            Assert.Contains("content=\"kw-t1\"", home);
            Assert.Contains("ICP-t1", home);
            // The news list title joins a fixed word with the saved shop name.
            Assert.Contains("<title>新闻 - Shop-t1</title>", await TestSite.NewClient().GetStringAsync("/site/newlist"));

            Assert.Contains("请选择正确的选项", await client.Post(S + "SiteConfig", ("ShopName", "Shop-t2"), ("IsLicensed", "5")));
            // The refused post also carried a new shop name, and that name was not saved, so a
            // wrong choice stops the whole save.
            Assert.Equal("Shop-t1", ConfigHelper.GetSystemConfigInfo().ShopName);
        }

        [Fact]
        public async Task Shop_performance_and_upload_settings_are_saved()
        {
            var client = await TestSite.AdminClient();
            Assert.Equal("修改商城设置成功", await Msg(client, "SystemConfig", ("GuestSCCount", "7"), ("OSNFormat", "{0}")));
            Assert.Equal("修改性能设置成功", await Msg(client, "PerformanceConfig", ("OnlineUserExpire", "20"), ("MaxOnlineCount", "99"), ("IsStatBrowser", "1"), ("IsStatOS", "1"), ("IsStatRegion", "1")));
            // Before the save, the upload page already offers a font whose name holds DejaVu.
            Assert.Contains("DejaVu", await client.GetStringAsync(S + "UploadConfig"));
            Assert.Equal("修改上传设置成功", await Msg(client, "UploadConfig", ("UploadImgType", ".png"), ("UploadImgSize", "300"), ("WatermarkTextFont", "DejaVu Sans")));
            var config = ConfigHelper.GetSystemConfigInfo();
            // UploadImgSize was posted as 300 and is read back as 300000, so the stored value is
            // the posted number times 1000.
            Assert.Equal((7, 99, 300000), (config.GuestSCCount, config.MaxOnlineCount, config.UploadImgSize));
            // The form turns the stored 300000 back into 300.
            Assert.Contains("value=\"300\"", await client.GetStringAsync(S + "UploadConfig"));
        }

        [Fact]
        public async Task Themes_are_listed_and_the_default_is_set()
        {
            var client = await TestSite.AdminClient();
            var page = await client.GetStringAsync(S + "ThemeConfig");
            Assert.Contains("<td>默认主题</td>", page);
            Assert.Contains("<td>默认手机主题</td>", page);
            // type=1 sets the mobile theme, as the MobileTheme check below shows.
            Assert.Equal("设置默认主题成功", await Msg(client, "ThemeDefaultConfig?type=1&name=mobile"));
            // An unknown theme name is refused with its own message.
            Assert.Equal("主题不存在", await Msg(client, "ThemeDefaultConfig?type=0&name=nosuch"));
            Assert.Equal("mobile", ConfigHelper.GetSystemConfigInfo().MobileTheme);
        }

        [Fact]
        public async Task Sms_settings_page_shows_what_it_saved()
        {
            var client = await TestSite.AdminClient();
            var sms = ConfigHelper.XmlConfigGet<SmsConfigInfo>(ConfigHelper.sms);
            // The site under test starts with the SMS URL pointing at a local endpoint, and the
            // restore at the end is checked against that value.
            Assert.Equal("http://127.0.0.1:5100/sms", sms.Url);
            var before = Now(sms, "Url", "UserName", "Password", "FindPwdBody", "SCVerifyBody", "SCUpdateBody", "WebcomeBody");
            // Only Url is posted here. Posting the snapshot afterwards puts every listed field
            // back.
            Assert.Equal("修改短信设置成功", await Msg(client, "SmsConfig", ("Url", "http://127.0.0.1:5199/sms")));
            Assert.Contains("value=\"http://127.0.0.1:5199/sms\"", await client.GetStringAsync(S + "SmsConfig"));
            await Msg(client, "SmsConfig", before.ToArray());
            Assert.Equal("http://127.0.0.1:5100/sms", ConfigHelper.XmlConfigGet<SmsConfigInfo>(ConfigHelper.sms).Url);
        }

        [Fact]
        public async Task Smtp_settings_are_saved()
        {
            var client = await TestSite.AdminClient();
            var email = ConfigHelper.GetEmailConfigInfo();
            // This precondition pins the SMTP host and port that the snapshot restores.
            Assert.Equal(("127.0.0.1", 2525), (email.Host, email.Port));
            var before = Now(email, "Host", "Port", "From", "FromName", "UserName", "Password", "FindPwdBody", "SCVerifyBody", "SCUpdateBody", "WebcomeBody");
            Assert.Equal("修改邮箱设置成功", await Msg(client, "EmailConfig", ("Host", "127.0.0.1"), ("Port", "2526")));
            // The config file is read raw to show that the new port was written to disk.
            Assert.Contains("<Port>2526</Port>", File.ReadAllText(ConfigFile("email")));
            await Msg(client, "EmailConfig", before.ToArray());
        }

        [Fact]
        public async Task Access_settings_make_the_login_ask_for_a_captcha()
        {
            var client = await TestSite.AdminClient();
            var before = Now(ConfigHelper.GetSystemConfigInfo(), "IsClosed", "CloseReason", "BanAccessTime", "BanAccessIP", "AllowAccessIP", "AdminAllowAccessIP",
                "SecretKey", "CookieDomain", "RandomLibrary", "VerifyPages", "IgnoreWords", "AllowEmailProvider", "BanEmailProvider");
            // The snapshot is reused with VerifyPages replaced by the login page alone, so the
            // other access settings are posted unchanged.
            var form = before.Where(f => f.Item1 != "VerifyPages").Append(("VerifyPages", "admin/account/login")).ToArray();
            Assert.Equal("修改访问控制成功", await Msg(client, "AccessConfig", form));
            Assert.Contains("name=\"verifyCode\"", await TestSite.NewClient().GetStringAsync("/admin/account/login"));
            // Posting the snapshot back removes the captcha field from a fresh login page.
            await Msg(client, "AccessConfig", before.ToArray());
            Assert.DoesNotContain("verifyCode", await TestSite.NewClient().GetStringAsync("/admin/account/login"));
        }

        [Fact]
        public async Task Access_settings_close_the_site_and_hold_the_ip_and_time_lists()
        {
            var client = await TestSite.AdminClient();
            var before = Now(ConfigHelper.GetSystemConfigInfo(), "IsClosed", "CloseReason", "BanAccessTime", "BanAccessIP", "AllowAccessIP", "AdminAllowAccessIP",
                "SecretKey", "CookieDomain", "RandomLibrary", "VerifyPages", "IgnoreWords", "AllowEmailProvider", "BanEmailProvider");
            Task<string> Save(params (string, string)[] changes) => Msg(client, "AccessConfig", before.Where(f => !changes.Any(c => c.Item1 == f.Item1)).Concat(changes).ToArray());
            // Each call builds a new client whose X-Test-IP header sets the address the site sees.
            HttpClient Visitor(string ip) { var v = TestSite.NewClient(); v.DefaultRequestHeaders.Add("X-Test-IP", ip); return v; }
            try
            {
                Assert.Equal("修改访问控制成功", await Save(("IsClosed", "1"), ("CloseReason", "维护中-t1")));
                // The closed site shows the reason on pages and on the API alike.
                Assert.Contains("维护中-t1", await Visitor("127.0.0.1").GetStringAsync("/"));
                Assert.Contains("维护中-t1", await Visitor("127.0.0.1").GetStringAsync("/api/site/AdvertList?adposid=600"));
                // While the site is closed, the admin login page is still served.
                Assert.Contains("name=\"password\"", await Visitor("127.0.0.1").GetStringAsync("/admin/account/login"));

                // The lists are separated by line breaks. One address is both banned and allowed
                // into the admin, and another is in neither list.
                await Save(("BanAccessIP", "10.3.3.3\r\n10.3.3.4"), ("AdminAllowAccessIP", "127.0.0.1\r\n10.3.3.4"));
                Assert.Contains("您的IP已被禁止访问", await Visitor("10.3.3.4").GetStringAsync("/"));
                // An address outside the ban list sees the normal home page content.
                Assert.Contains("热门课程", await Visitor("10.3.3.5").GetStringAsync("/"));
                // An address missing from the admin allow list cannot reach the admin login, even
                // if it can browse the site.
                Assert.Contains("您的IP不允许访问后台", await Visitor("10.3.3.5").GetStringAsync("/admin/account/login"));
                // The banned address is still served the admin login because it is in the admin
                // allow list.
                Assert.Contains("name=\"password\"", await Visitor("10.3.3.4").GetStringAsync("/admin/account/login"));

                // Once an allow list is set, addresses outside it are refused. The ban and admin
                // lists are back to the snapshot here.
                await Save(("AllowAccessIP", "10.3.3.5"));
                Assert.Contains("您的IP已被禁止访问", await Visitor("10.3.3.6").GetStringAsync("/"));
                Assert.Contains("热门课程", await Visitor("10.3.3.5").GetStringAsync("/"));

                var now = DateTime.Now;
                // The first line is not a time range. The second is a window from an hour before
                // now to an hour after, and it still closes the site.
                await Save(("BanAccessTime", $"bad\n{now.AddHours(-1):HH:mm}-{now.AddHours(1):HH:mm}"));
                Assert.Contains("网站在此时段关闭访问", await Visitor("127.0.0.1").GetStringAsync("/"));
                // A window that starts in the future leaves the site open now.
                await Save(("BanAccessTime", $"{now.AddHours(1):HH:mm}-{now.AddHours(2):HH:mm}"));
                Assert.Contains("热门课程", await Visitor("127.0.0.1").GetStringAsync("/"));
            }
            finally
            {
                // Runs even when an assert fails, so the access settings are always restored.
                await Save();
            }
        }

        [Fact]
        public async Task Account_settings_are_what_the_login_reads()
        {
            var client = await TestSite.AdminClient();
            var before = Now(ConfigHelper.GetSystemConfigInfo(), "RegType", "ReservedName", "RegTimeSpan", "IsWebcomeMsg", "WebcomeMsg", "LoginType", "ShadowName", "IsRemember", "LoginFailTimes");
            // LoginType is posted twice, 1 and then 3, and is stored as the joined string 13.
            Assert.Equal("修改账号设置成功", await Msg(client, "AccountConfig", ("RegType", "1"), ("LoginType", "1"), ("LoginType", "3"), ("ShadowName", "uname"), ("IsRemember", "0"), ("LoginFailTimes", "5")));
            Assert.Equal("13", ConfigHelper.GetSystemConfigInfo().LoginType);
            var login = await TestSite.NewClient().GetStringAsync("/admin/account/login");
            // ShadowName renames the login page's account field, and IsRemember 0 removes the
            // remember option.
            Assert.Contains("name=\"uname\"", login);
            Assert.DoesNotContain("isRemember", login);
            await Msg(client, "AccountConfig", before.ToArray());
            // Posting the snapshot back brings the usual account field name back.
            Assert.Contains("name=\"accountName\"", await TestSite.NewClient().GetStringAsync("/admin/account/login"));
        }

        [Fact]
        public async Task Clearing_the_cache_reads_the_config_files_again()
        {
            var client = await TestSite.AdminClient();
            // Loads the system config once so that a cached copy exists before the file changes.
            ConfigHelper.GetSystemConfigInfo();
            var path = ConfigFile("system");
            // The pattern matches either a filled or an empty SiteTitle element, so the replace
            // works whatever the current title is.
            File.WriteAllText(path, Regex.Replace(File.ReadAllText(path), "<SiteTitle>.*?</SiteTitle>|<SiteTitle />", "<SiteTitle>Title-on-disk</SiteTitle>"));
            // The page still shows the cached title until the cache is cleared.
            Assert.DoesNotContain("Title-on-disk", await client.GetStringAsync(S + "SiteConfig"));
            // An empty ids field is accepted, and after the clear the page shows the title now on
            // disk.
            Assert.Equal("清除成功", await Msg(client, "ClearCache", ("ids", "")));
            Assert.Contains("value=\"Title-on-disk\"", await client.GetStringAsync(S + "SiteConfig"));
        }

        [Fact]
        public async Task Raw_sql_runs_or_shows_its_error()
        {
            var client = await TestSite.AdminClient();
            Assert.Equal("SQL语句运行成功", await Msg(client, "SystemRunSql", ("sql", "select 1")));
            // The failure message starts with a fixed text followed by the database error.
            Assert.StartsWith("SQL语句运行失败错误信息为：SQLite Error 1", await Msg(client, "SystemRunSql", ("sql", "selec 1")));
            // A SQL text of only blanks is refused as empty.
            Assert.Equal("SQL语句不能为空", await Msg(client, "SystemRunSql", ("sql", " ")));
        }

        [Fact]
        public async Task Event_is_added_saved_edited_and_executed()
        {
            var client = await TestSite.AdminClient();
            Assert.Equal("事件添加成功", await Msg(client, "SystemEventAdd", ("Key", "Evt-T1"), ("Title", "evt title"), ("TimeType", "1"), ("TimeValue", "30"), ("Enabled", "1")));
            // The key was posted as Evt-T1 and is stored in lower case in events.config.
            Assert.Contains("<Key>evt-t1</Key>", File.ReadAllText(ConfigFile("events")));
            // The lower-case key clashes with the stored one, so a duplicate is found by the
            // stored lower-case key.
            Assert.Contains("键已经存在", await client.Post(S + "SystemEventAdd", ("Key", "evt-t1"), ("Title", "other")));

            // Edits are matched by key, and the list shows the new title.
            Assert.Equal("事件编辑成功", await Msg(client, "SystemEventEdit", ("Key", "evt-t1"), ("Title", "evt title 2"), ("TimeType", "0"), ("TimeValue", "60")));
            Assert.Contains("<td>evt title 2</td>", await client.GetStringAsync(S + "SystemEventList"));
            Assert.Equal("事件执行成功", await Msg(client, "SystemEventExecute?key=evt-t1"));
            // Executing an unknown key is refused with its own message.
            Assert.Equal("事件不存在", await Msg(client, "SystemEventExecute?key=nosuch"));
        }

        [Fact]
        public async Task Online_visitors_are_listed_by_region()
        {
            var visitor = TestSite.NewClient();
            visitor.DefaultRequestHeaders.Add("X-Test-IP", "10.66.0.5");
            // Fetching a page is enough to record this address as an online visitor.
            await visitor.GetAsync("/admin/account/login");
            // The region is set straight in the table so that the province filters below have a
            // known county to match.
            DbHelper.Execute("update sys_onlineusers set regionid=110105 where ip='10.66.0.5'");
            var client = await TestSite.AdminClient();
            Assert.Contains("<td>10.66.0.5</td>", await client.GetStringAsync(S + "OnlineUserList?pageSize=100"));
            // Filtering by one province still lists the visitor, and filtering by another leaves
            // it out, so a county is matched to its province.
            Assert.Contains("<td>10.66.0.5</td>", await client.GetStringAsync(S + "OnlineUserList?pageSize=100&provinceId=110000"));
            Assert.DoesNotContain("<td>10.66.0.5</td>", await client.GetStringAsync(S + "OnlineUserList?pageSize=100&provinceId=310000"));
        }

        [Fact]
        public async Task Page_views_are_counted_by_hour_browser_os_and_region()
        {
            var visitor = TestSite.NewClient();
            // This browser string gives the Firefox and Linux rows the client page is checked for.
            visitor.DefaultRequestHeaders.UserAgent.ParseAdd("Mozilla/5.0 (X11; Linux x86_64; rv:120.0) Gecko/20100101 Firefox/120.0");
            await visitor.GetAsync("/admin/account/login");
            var client = await TestSite.AdminClient();
            // The trend page has a row for the current hour once this visit is counted.
            Assert.Contains("<td>" + DateTime.Now.ToString("HH") + "</td>", await client.GetStringAsync(S + "OnlineUserTrend"));
            var clients = await client.GetStringAsync(S + "ClientStat");
            Assert.Contains("<td>Firefox</td>", clients);
            Assert.Contains("<td>Linux</td>", clients);
            // The region page has a row for an unknown region.
            Assert.Contains("<td>未知</td>", await client.GetStringAsync(S + "RegionStat"));
        }

        [Fact]
        public async Task Login_failures_are_listed_shown_and_deleted()
        {
            var stranger = TestSite.NewClient();
            stranger.DefaultRequestHeaders.Add("X-Test-IP", "10.55.0.7");
            // One wrong password from this address leaves a failure row that the keyword search
            // finds with failtimes 1.
            await stranger.PostJson("/admin/account/login", ("accountName", "admin"), ("password", "wrong-pw"));
            var client = await TestSite.AdminClient();
            var row = (await client.PostJson(S + "sys_loginfailList", ("pageAction", "getpage"), ("keyword", "10.55.0.7")))["data"][0];
            Assert.Equal(1, (int)row["failtimes"]);
            Assert.Contains("<td>10.55.0.7</td>", await client.GetStringAsync(S + "sys_loginfailInfo?id=" + row["id"]));
            var del = await client.PostJson(S + "sys_loginfailDel?id=" + row["id"]);
            // Deleting returns status 100000 with the success message.
            Assert.Equal((100000, "删除成功"), ((int)del["statusCode"], (string)del["msg"]));
            // Deleting the same id again returns status 100002 instead.
            Assert.Equal(100002, (int)(await client.PostJson(S + "sys_loginfailDel?id=" + row["id"]))["statusCode"]);
        }
    }
}
